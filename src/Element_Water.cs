/*
 * Shows a collectible water element that spins and bobs in place, and rolls a random rarity tier
 * with one stat bonus or takes one from outside. GenerateStats and ReceiveStats build
 * element_Stats as "name | stat type | amount". They split it into name, type and amount and swap
 * these into the NAME, STAT and AMT placeholders of the mouse-over text. The roll and
 * ReceiveRarityColor tint the rarity sprite. SendStats then hands the name, the stats string, the
 * colour and the filled text to the shared combo and perk components cached in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class Element_Water : MonoBehaviour
{
    private GameInfo_Elements_Combos player_Elements_Combos;

    private GameInfo_Player_Element_Perks player_Perks;

    private Transform sprite_Rarity;

    private Transform ui_Canvas;

    private Text ui_Text_Info;

    /// <summary>
    /// Stat line in the form "name | stat type | amount" with single spaces around each pipe; its
    /// last part must parse as an integer unless it is the No Bonus line.
    /// </summary>
    public string element_Stats;

    public Color element_Rarity;

    public string element_Name;

    public string element_Stat_Type;

    public string element_Stat_Amount;

    /// <summary>
    /// Stat names picked by random index; the Max Health and Max Mana entries get their rolled
    /// amount multiplied by ten.
    /// </summary>
    public string[] element_Stats_Array;

    /// <summary>
    /// Picks the hover leg: false moves up toward the raised target, true moves back down;
    /// HoverMovement flips it after each wait.
    /// </summary>
    private bool movement_Toggle;

    private Vector3 element_Velocity;

    /// <summary>
    /// Approximate time in seconds SmoothDamp takes to reach the target; set to 2 in Start.
    /// </summary>
    private float element_Smooth_Time;

    private Vector3 element_Target_Position;

    public Element_Water()
    {
        this.element_Stats_Array = new string[] { "Max Health", "Heal Rate", "Max Mana", "Mana Regen Rate", "Damage", "Status Effect Damage", "Status Effect Length" };
    }

    public virtual void Start()
    {
        this.player_Elements_Combos = (GameInfo_Elements_Combos) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos));
        this.player_Perks = (GameInfo_Player_Element_Perks) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Element_Perks));
        // Children are looked up by path, so the prefab must keep UI_Canvas, Sprite_Rarity and
        // UI_Canvas/Panel_Mouse_Over/Text_Element_Info under this transform.
        this.ui_Canvas = this.transform.FindChild("UI_Canvas");
        this.ui_Text_Info = (Text) this.transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text));
        this.sprite_Rarity = this.transform.FindChild("Sprite_Rarity");
        // Unity appends "(Clone)" to instantiated copies; stripping it makes the name that
        // SendStats passes to UpdateElements match the prefab name.
        if (this.gameObject.name.Contains("(Clone)"))
        {
            this.gameObject.name = this.gameObject.name.Replace("(Clone)", string.Empty);
        }

        this.element_Smooth_Time = 2;
        this.element_Velocity = Vector3.zero;
        // Base of the hover path is the starting x and y with z forced to 0; the upward leg aims
        // 0.5 units above it.
        this.element_Target_Position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
        // The info text starts hidden; nothing in this class turns it back on.
        this.ui_Text_Info.enabled = false;
    }

    public virtual void Update()
    {
        // Setting the canvas's local rotation to the inverse of the element's rotation cancels it
        // out, so the child canvas keeps a fixed world orientation while the element turns.
        this.ui_Canvas.localRotation = Quaternion.Inverse(this.transform.rotation);
        // 50 degrees per second around the local Y axis, scaled by frame time so the speed does
        // not depend on frame rate.
        this.transform.Rotate((new Vector3(0, 50, 0) * Time.deltaTime));
        // Every frame starts another HoverMovement run; each run applies one SmoothDamp step at
        // once, so the element creeps toward whichever target movement_Toggle selects, and each
        // run flips the toggle 3 seconds later (smooth time 2 plus 1).
        StartCoroutine_Auto(HoverMovement());
    }

    public virtual IEnumerator HoverMovement()
    {
        if (!this.movement_Toggle)
        {
            // One SmoothDamp step toward 0.5 units above the base; the shared element_Velocity
            // carries speed across steps so that successive steps join into one smooth motion.
            this.transform.position = Vector3.SmoothDamp(this.transform.position, (this.element_Target_Position + new Vector3(0, 0.5F, 0)), ref this.element_Velocity, this.element_Smooth_Time);
            yield return new WaitForSeconds((this.element_Smooth_Time + 1));
            this.movement_Toggle = true;
        }
        else
        {
            this.transform.position = Vector3.SmoothDamp(this.transform.position, this.element_Target_Position, ref this.element_Velocity, this.element_Smooth_Time);
            yield return new WaitForSeconds((this.element_Smooth_Time + 1));
            this.movement_Toggle = false;
        }
    }

    public virtual void SendStats()
    {
        // The info text passed on holds the filled-in values only after GenerateStats or
        // ReceiveStats has run; before that it is the raw template.
        this.player_Elements_Combos.UpdateElements(this.gameObject.name);
        this.player_Perks.ReceiveElementStats(this.element_Stats, this.element_Rarity, this.ui_Text_Info.text);
    }

    public virtual void GenerateStats()
    {
        // References are found again here because a caller can run this before Start has cached
        // them.
        this.sprite_Rarity = this.transform.FindChild("Sprite_Rarity");
        this.ui_Text_Info = (Text) this.transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text));
        // Rarity is rolled as a cascade. Round(Range(0, 5)) equals 1 only for draws between 0.5
        // and 1.5, a 1 in 5 chance. Later tiers are tried only after every earlier one fails, at 1
        // in 7, 1 in 12, 1 in 20 and 1 in 30. Grey No Bonus is the fallback.
        if ((Mathf.Round(UnityEngine.Random.Range(0f, 5f)) == 1))
        {
            // The amount is a whole number from -3 to 3, so this tier can give a penalty. The int
            // overload of Random.Range excludes its upper bound, so every array index is
            // reachable.
            this.element_Stats = "<color=white>Parched</color> | " + this.element_Stats_Array[UnityEngine.Random.Range(0, this.element_Stats_Array.Length)] + " | " + Mathf.Round(UnityEngine.Random.Range(-3f, 3f));
            if (this.element_Stats.Contains("Max Health") || this.element_Stats.Contains("Max Mana"))
            {
                // Cuts from the space before the last pipe, which drops " | amount", then appends
                // a fresh roll times ten; a roll of -2 gives " | -20".
                this.element_Stats = this.element_Stats.Remove(this.element_Stats.LastIndexOf("|") - 1);
                this.element_Stats = this.element_Stats + " | " + (Mathf.Round(UnityEngine.Random.Range(-3f, 3f)) * 10);
            }
            // Worked example for "<color=white>Parched</color> | Damage | -2": the name is
            // everything before " |", the type lies between the first "| " and the next " |",
            // giving "Damage", and the amount after the last "| " is "-2".
            this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
            this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
            this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
            this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
            // Non-negative amounts get a leading "+", so 2 shows as "+2". Parse succeeds because
            // each amount is a rounded whole number.
            if ((Int32.Parse(this.element_Stat_Amount) >= 0))
            {
                this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
            }
            this.element_Rarity = Color.white;
            (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
        }
        else
        {
            if ((Mathf.Round(UnityEngine.Random.Range(0f, 7f)) == 1))
            {
                // Soggy amounts run from 1 to 3, or 10 to 30 for Max Health and Max Mana.
                this.element_Stats = "<color=green>Soggy</color> | " + this.element_Stats_Array[UnityEngine.Random.Range(0, this.element_Stats_Array.Length)] + " | " + Mathf.Round(UnityEngine.Random.Range(1f, 3f));
                if (this.element_Stats.Contains("Max Health") || this.element_Stats.Contains("Max Mana"))
                {
                    this.element_Stats = this.element_Stats.Remove(this.element_Stats.LastIndexOf("|") - 1);
                    this.element_Stats = this.element_Stats + " | " + (Mathf.Round(UnityEngine.Random.Range(1f, 3f)) * 10);
                }
                this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
                this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
                this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
                this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
                if ((Int32.Parse(this.element_Stat_Amount) >= 0))
                {
                    this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
                }
                this.element_Rarity = Color.green;
                (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
            }
            else
            {
                if ((Mathf.Round(UnityEngine.Random.Range(0f, 12f)) == 1))
                {
                    // Soaked amounts run from 4 to 6, or 40 to 60 for Max Health and Max Mana.
                    this.element_Stats = "<color=blue>Soaked</color> | " + this.element_Stats_Array[UnityEngine.Random.Range(0, this.element_Stats_Array.Length)] + " | " + Mathf.Round(UnityEngine.Random.Range(4f, 6f));
                    if (this.element_Stats.Contains("Max Health") || this.element_Stats.Contains("Max Mana"))
                    {
                        this.element_Stats = this.element_Stats.Remove(this.element_Stats.LastIndexOf("|") - 1);
                        this.element_Stats = this.element_Stats + " | " + (Mathf.Round(UnityEngine.Random.Range(4f, 6f)) * 10);
                    }
                    this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
                    this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
                    this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
                    this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
                    if ((Int32.Parse(this.element_Stat_Amount) >= 0))
                    {
                        this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
                    }
                    this.element_Rarity = Color.blue;
                    (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
                }
                else
                {
                    if ((Mathf.Round(UnityEngine.Random.Range(0f, 20f)) == 1))
                    {
                        // Drenched amounts run from 6 to 10, or 60 to 100 for Max Health and Max
                        // Mana; the sprite is tinted Color.magenta.
                        this.element_Stats = "<color=purple>Drenched</color> | " + this.element_Stats_Array[UnityEngine.Random.Range(0, this.element_Stats_Array.Length)] + " | " + Mathf.Round(UnityEngine.Random.Range(6f, 10f));
                        if (this.element_Stats.Contains("Max Health") || this.element_Stats.Contains("Max Mana"))
                        {
                            this.element_Stats = this.element_Stats.Remove(this.element_Stats.LastIndexOf("|") - 1);
                            this.element_Stats = this.element_Stats + " | " + (Mathf.Round(UnityEngine.Random.Range(6f, 10f)) * 10);
                        }
                        this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
                        this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
                        this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
                        this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
                        if ((Int32.Parse(this.element_Stat_Amount) >= 0))
                        {
                            this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
                        }
                        this.element_Rarity = Color.magenta;
                        (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
                    }
                    else
                    {
                        if ((Mathf.Round(UnityEngine.Random.Range(0f, 30f)) == 1))
                        {
                            // Tidal amounts run from 10 to 20, or 100 to 200 for Max Health and
                            // Max Mana; the sprite gets the RGB colour (1, 0.5, 0).
                            this.element_Stats = "<color=orange>Tidal</color> | " + this.element_Stats_Array[UnityEngine.Random.Range(0, this.element_Stats_Array.Length)] + " | " + Mathf.Round(UnityEngine.Random.Range(10f, 20f));
                            if (this.element_Stats.Contains("Max Health") || this.element_Stats.Contains("Max Mana"))
                            {
                                this.element_Stats = this.element_Stats.Remove(this.element_Stats.LastIndexOf("|") - 1);
                                this.element_Stats = this.element_Stats + " | " + (Mathf.Round(UnityEngine.Random.Range(10f, 20f)) * 10);
                            }
                            this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
                            this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
                            this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
                            this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
                            if ((Int32.Parse(this.element_Stat_Amount) >= 0))
                            {
                                this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
                            }
                            this.element_Rarity = new Color(1, 0.5F, 0);
                            (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
                        }
                        else
                        {
                            // For the fallback line " | No Bonus | ", the name splits to an empty
                            // string, the type to "No Bonus" and the amount to an empty string,
                            // which is why this branch has no Int32.Parse.
                            this.element_Stats = " | " + "No Bonus" + " | " + string.Empty;
                            this.element_Name = this.element_Stats.Remove(this.element_Stats.IndexOf("|") - 1);
                            this.element_Stat_Type = this.element_Stats.Remove(0, this.element_Stats.IndexOf("|") + 2);
                            this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
                            this.element_Stat_Amount = this.element_Stats.Remove(0, this.element_Stats.LastIndexOf("|") + 2);
                            this.element_Rarity = Color.grey;
                            (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = this.element_Rarity;
                        }
                    }
                }
            }
        }
        // Replace works on the current text, so the placeholders are filled only while the
        // template still holds NAME, STAT and AMT; a second call leaves the text as it is.
        this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("NAME", this.element_Name);
        this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("STAT", this.element_Stat_Type);
        this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("AMT", this.element_Stat_Amount);
    }

    public virtual void ReceiveStats(string received_Stats)
    {
        // Only the text reference is found again here, because this can run before Start.
        this.ui_Text_Info = (Text) this.transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text));
        // No Bonus lines are not parsed, since their amount part is empty. Instead, NAME is
        // cleared and the "STAT AMT" pair becomes "No Bonus". element_Name, element_Stat_Type and
        // element_Stat_Amount keep their earlier values.
        if (received_Stats.Contains("No Bonus"))
        {
            this.element_Stats = " | " + "No Bonus" + " | " + string.Empty;
            this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("NAME", string.Empty);
            this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("STAT AMT", "No Bonus");
        }
        else
        {
            // Other input must follow "name | type | integer"; a non-integer amount makes
            // Int32.Parse throw before the text is touched.
            this.element_Stats = received_Stats;
            this.element_Name = received_Stats.Remove(received_Stats.IndexOf("|") - 1);
            this.element_Stat_Type = received_Stats.Remove(0, received_Stats.IndexOf("|") + 2);
            this.element_Stat_Type = this.element_Stat_Type.Remove(this.element_Stat_Type.IndexOf("|") - 1);
            this.element_Stat_Amount = received_Stats.Remove(0, received_Stats.LastIndexOf("|") + 2);
            if ((Int32.Parse(this.element_Stat_Amount) >= 0))
            {
                this.element_Stat_Amount = string.Concat("+", this.element_Stat_Amount);
            }
            this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("NAME", this.element_Name);
            this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("STAT", this.element_Stat_Type);
            this.ui_Text_Info.text = this.ui_Text_Info.text.Replace("AMT", this.element_Stat_Amount);
        }
    }

    public virtual void ReceiveRarityColor(Color received_Color)
    {
        // The sprite is found again so the tint works even when this runs before Start.
        this.sprite_Rarity = this.transform.FindChild("Sprite_Rarity");
        this.element_Rarity = received_Color;
        (this.sprite_Rarity.GetComponent(typeof(Renderer)) as Renderer).material.color = received_Color;
    }

}
