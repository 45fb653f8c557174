/*
 * Applies incoming damage strings to the player, either as a single hit or as a status effect that
 * lasts for a number of one-second ticks. DamageSolver reads the string. A plain "Type|Amount"
 * string starts TakeDamage once. A string containing "Status" runs one effect branch, which each
 * second applies damage, a speed override or immobility to the shared GameInfo_Player_Stats, and
 * drives particles, the UI and a sound on the main camera's AudioSource. TakeDamage scales the
 * amount by comparing the attack type with player_Stats.damage_Type, subtracts it from health, and
 * clears receiving_Damage a frame later. Start must run first, because both coroutines use the
 * references it finds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameInfo_Player_Dmg_Calc : MonoBehaviour
{
    /// <summary>
    /// Stats component found on the object named "GameInfo_Scripts_Holder"; every health, speed and
    /// movement flag this class changes lives here.
    /// </summary>
    private GameInfo_Player_Stats player_Stats;
    /// <summary>
    /// Object tagged MainCamera; its AudioSource plays the status sounds, and it receives the
    /// CameraShake and CameraEffect messages.
    /// </summary>
    private GameObject          camera_Main;
    /// <summary>
    /// Working copy of a status string, cut down step by step until only the amount digits remain.
    /// </summary>
    private string              damage_Info_String;
    private string              damage_Info_Type;
    /// <summary>
    /// Kept apart from damage_Info_Amount, so a plain hit arriving during a status effect does not
    /// overwrite the amount the running status loop reads on every tick.
    /// </summary>
    private int                 damage_Info_Amount_Single;
    private int                 damage_Info_Amount;
    private int                 damage_Info_Time;
    /// <summary>
    /// True while a status coroutine is running; a second status string is ignored until the
    /// current branch sets it back to false.
    /// </summary>
    public  bool                is_Affected;
    /// <summary>
    /// Player speed captured before a slowing or freezing effect and written back, cast to int,
    /// when the effect ends.
    /// </summary>
    private float               speed_Original;
    private AudioClip           sound_Burning;
    private AudioClip           sound_Poisoned;
    private AudioClip           sound_Ice_Growing;
    private AudioClip           sound_Ice_Shatter;
    private AudioClip           sound_Electricity;

    /// <summary>
    /// Clips load from Resources folder paths. GameObject.Find returns null when no object has that
    /// name, so the holder object must exist when Start runs.
    /// </summary>
    public virtual void Start()
    {
        sound_Burning     = (AudioClip) Resources.Load("Sounds/Status_Effects/Effect_Burning");
        sound_Poisoned    = (AudioClip) Resources.Load("Sounds/Status_Effects/Effect_Poisoned");
        sound_Ice_Growing = (AudioClip) Resources.Load("Sounds/Status_Effects/Effect_Ice_Growing");
        sound_Ice_Shatter = (AudioClip) Resources.Load("Sounds/Status_Effects/Effect_Ice_Break");
        sound_Electricity = (AudioClip) Resources.Load("Sounds/Status_Effects/Effect_Electricity");
        player_Stats      =
            (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder")
                .GetComponent(typeof(GameInfo_Player_Stats));
        camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Example status string "StatusFire5Time3": the duration is the text after "Time", so 3.
    /// Removing "Status", then "Fire", then everything from "Time" on leaves "5", so the amount is
    /// 5. The effect then ticks three times, one second apart.
    /// </summary>
    public virtual IEnumerator DamageSolver(string damage_Info)
    {
        // While the player is attacking, every incoming string is dropped, not queued. Status
        // strings that arrive while is_Affected is true, or while the player's type contains
        // Arcane, are also dropped, because the plain-hit branch below excludes them.
        if (!player_Stats.is_Attacking)
            if (damage_Info.Contains("Status") && !is_Affected && !player_Stats.damage_Type.Contains("Arcane"))
            {
                is_Affected          = true;
                damage_Info_String   =   damage_Info.Replace("Status", string.Empty);
                // Reads from the unmodified damage_Info, so the text after "Time" must be an
                // integer with nothing after it.
                damage_Info_Time     =   int.Parse(damage_Info.Remove(0, damage_Info.IndexOf("Time") + 4));

                // A Fire status on a player whose type contains Fire or Water skips this branch
                // and is tested against the remaining types, usually ending in the final else.
                if (damage_Info.Contains("Fire") && !player_Stats.damage_Type.Contains("Fire") &&
                    !player_Stats.damage_Type.Contains("Water"))
                {
                    damage_Info_String = damage_Info_String.Replace("Fire",     string.Empty);
                    // Remove(IndexOf("Time")) drops "Time" and the duration, leaving only the
                    // amount digits.
                    damage_Info_String = damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    damage_Info_Amount = int.Parse(damage_Info_String);
                    player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Burned",       SendMessageOptions.RequireReceiver);
                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Fire True",    SendMessageOptions.RequireReceiver);
                    // Looping keeps the burning sound playing across all ticks; it is stopped
                    // after the loop.
                    camera_Main.GetComponent<AudioSource>().loop = true;
                    camera_Main.GetComponent<AudioSource>().clip = sound_Burning;
                    camera_Main.GetComponent<AudioSource>().Play();
                    int burn = 0;

                    while (burn < damage_Info_Time)
                    {
                        // Each tick starts its own TakeDamage, so elemental scaling applies per
                        // tick. For example, Fire 5 against a Plant player deals 10 each second,
                        // 30 over three ticks.
                        StartCoroutine(TakeDamage(damage_Info_Amount, "Fire"));
                        yield return new WaitForSeconds(1);
                        burn++;
                    }

                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Fire False",
                        SendMessageOptions.RequireReceiver);
                    camera_Main.GetComponent<AudioSource>().loop = false;
                    camera_Main.GetComponent<AudioSource>().Stop();
                    is_Affected                        = false;
                    // Cleared here as well as in TakeDamage, so the flag ends false once the
                    // effect is over.
                    player_Stats.receiving_Damage = false;
                }
                else if (damage_Info.Contains("Poison") && !player_Stats.damage_Type.Contains("Poison"))
                {
                    damage_Info_String = damage_Info_String.Replace("Poison", string.Empty);
                    damage_Info_String = damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    damage_Info_Amount = int.Parse(damage_Info_String);
                    player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Poisoned",       SendMessageOptions.RequireReceiver);
                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Poison True",    SendMessageOptions.RequireReceiver);
                    camera_Main.GetComponent<AudioSource>().loop = true;
                    camera_Main.GetComponent<AudioSource>().clip = sound_Poisoned;
                    camera_Main.GetComponent<AudioSource>().Play();
                    int poison = 0;

                    while (poison < damage_Info_Time)
                    {
                        // TakeDamage has no Poison case, so poison ticks always take the unscaled
                        // branch and deal the full amount.
                        StartCoroutine(TakeDamage(damage_Info_Amount, "Poison"));
                        yield return new WaitForSeconds(1);
                        poison++;
                    }

                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Poison False",
                        SendMessageOptions.RequireReceiver);
                    camera_Main.GetComponent<AudioSource>().loop = false;
                    camera_Main.GetComponent<AudioSource>().Stop();
                    is_Affected                        = false;
                    player_Stats.receiving_Damage = false;
                }
                else if (damage_Info.Contains("Sticky") && !player_Stats.damage_Type.Contains("Sticky"))
                {
                    // Sticky deals no damage; the parsed amount becomes the player's speed for the
                    // whole duration.
                    damage_Info_String = damage_Info_String.Replace("Sticky", string.Empty);
                    damage_Info_String = damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    damage_Info_Amount = int.Parse(damage_Info_String);
                    player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Slowed",        SendMessageOptions.RequireReceiver);
                    speed_Original                     = player_Stats.speed;
                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Sticky True", SendMessageOptions.RequireReceiver);
                    int sticky = 0;

                    while (sticky < damage_Info_Time)
                    {
                        // Written again every tick, so any other change to speed is overwritten
                        // until the effect ends.
                        player_Stats.speed = damage_Info_Amount;
                        yield return new WaitForSeconds(1);
                        sticky++;
                    }

                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Sticky False",
                        SendMessageOptions.RequireReceiver);
                    // Restores the speed captured before the effect, cast back to int.
                    player_Stats.speed = (int) speed_Original;
                    is_Affected        = false;
                }
                else if (damage_Info.Contains("Ice") && !player_Stats.damage_Type.Contains("Ice"))
                {
                    damage_Info_String = damage_Info_String.Replace("Ice", string.Empty);
                    damage_Info_String = damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    damage_Info_Amount = int.Parse(damage_Info_String);
                    player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Frozen",      SendMessageOptions.RequireReceiver);
                    speed_Original = player_Stats.speed;
                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Ice True", SendMessageOptions.RequireReceiver);
                    // Loop is not set here; the growing sound is started once and replaced by the
                    // shatter sound when the effect ends.
                    camera_Main.GetComponent<AudioSource>().clip = sound_Ice_Growing;
                    camera_Main.GetComponent<AudioSource>().Play();
                    int ice = 0;

                    while (ice < damage_Info_Time)
                    {
                        player_Stats.speed = damage_Info_Amount;
                        // Jumping and movement stay locked on every tick, not only the first,
                        // until the effect ends.
                        player_Stats.jump_Toggle = true;
                        player_Stats.immobile = true;
                        yield return new WaitForSeconds(1);
                        ice++;
                    }

                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Ice False", SendMessageOptions.RequireReceiver);
                    // The shatter sound plays on the way out, after the freeze is released.
                    camera_Main.GetComponent<AudioSource>().clip = sound_Ice_Shatter;
                    camera_Main.GetComponent<AudioSource>().Play();
                    player_Stats.speed         = (int) speed_Original;
                    player_Stats.jump_Toggle   = false;
                    player_Stats.immobile      = false;
                    is_Affected                = false;
                }
                else if (damage_Info.Contains("Electricity") && !player_Stats.damage_Type.Contains("Electricity"))
                {
                    damage_Info_String = damage_Info_String.Replace("Electricity", string.Empty);
                    damage_Info_String = damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    // The same number serves as both the damage per tick and the forced speed. For
                    // example, "StatusElectricity3Time2" deals 3 damage twice and holds speed at
                    // 3; TakeDamage has no Electricity case, so the damage is unscaled.
                    damage_Info_Amount = int.Parse(damage_Info_String);
                    player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Paralyzed",       SendMessageOptions.RequireReceiver);
                    speed_Original                     = player_Stats.speed;
                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Electricity True", SendMessageOptions.RequireReceiver);
                    camera_Main.GetComponent<AudioSource>().loop = true;
                    camera_Main.GetComponent<AudioSource>().clip = sound_Electricity;
                    camera_Main.GetComponent<AudioSource>().Play();
                    int electricity = 0;

                    while (electricity < damage_Info_Time)
                    {
                        StartCoroutine(TakeDamage(damage_Info_Amount, "Electricity"));
                        player_Stats.speed = damage_Info_Amount;
                        player_Stats.jump_Toggle = true;
                        player_Stats.immobile = true;
                        yield return new WaitForSeconds(1);
                        electricity++;
                    }

                    player_Stats.gameObject_Player.SendMessage("StatusParticles", "Electricity False",
                        SendMessageOptions.RequireReceiver);
                    camera_Main.GetComponent<AudioSource>().loop = false;
                    camera_Main.GetComponent<AudioSource>().Stop();
                    player_Stats.speed         = (int) speed_Original;
                    player_Stats.jump_Toggle   = false;
                    player_Stats.immobile      = false;
                    is_Affected                = false;
                }
                else if (damage_Info.Contains("Movement"))
                {
                    damage_Info_String =   damage_Info_String.Replace("Movement", string.Empty);
                    damage_Info_String =   damage_Info_String.Remove(damage_Info_String.IndexOf("Time"));
                    damage_Info_Amount =   int.Parse(damage_Info_String);

                    // A positive amount shows "Slowed" and zero shows "Paralyzed"; a negative
                    // amount still sets speed but sends no UI message.
                    if (damage_Info_Amount > 0)
                        player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Slowed",
                            SendMessageOptions.RequireReceiver);
                    else if (damage_Info_Amount == 0)
                        player_Stats.gameObject_Player.SendMessage("GetUIStatusInfo", "Paralyzed",
                            SendMessageOptions.RequireReceiver);

                    speed_Original = player_Stats.speed;
                    int movement = 0;

                    while (movement < damage_Info_Time)
                    {
                        player_Stats.speed = damage_Info_Amount;
                        // Only a zero amount locks movement, but immobile is cleared
                        // unconditionally when the effect ends.
                        if (damage_Info_Amount == 0) player_Stats.immobile = true;
                        yield return new WaitForSeconds(1);
                        movement++;
                    }

                    player_Stats.speed    = (int) speed_Original;
                    player_Stats.immobile = false;
                    is_Affected           = false;
                }
                else
                {
                    // Reached for unknown status types and exempted player types; clearing the
                    // flag lets later statuses apply.
                    is_Affected = false;
                }
            }
            else if (!damage_Info.Contains("Status"))
            {
                // Plain hits need a "|" separator. For example, "Water|12" gives type "Water" and
                // amount 12. Without the separator, IndexOf returns -1 and Remove throws.
                damage_Info_Type          = damage_Info.Remove(damage_Info.IndexOf("|"));
                damage_Info_Amount_Single = int.Parse(damage_Info.Remove(0, damage_Info.IndexOf("|") + 1));
                StartCoroutine(TakeDamage(damage_Info_Amount_Single, damage_Info_Type));
            }
    }

    /// <summary>
    /// The first matching attack type is chosen in this order: Fire, Water, Plant, Arcane. Within
    /// it, the player-type checks also run in order, so a player type containing several element
    /// names gets the first listed multiplier. Halving uses integer division: 5 becomes 2, and 1
    /// becomes 0.
    /// </summary>
    public virtual IEnumerator TakeDamage(int damage_Amount, string damage_Type)
    {
        player_Stats.receiving_Damage = true;
        // Every hit shakes the camera, including hits scaled down to zero.
        camera_Main.SendMessage("CameraShake", 0.25f);

        // Compares health before this hit is subtracted, using integer division. For example, with
        // a maximum of 90 the threshold is 22.
        if (player_Stats.health_Current <= player_Stats.health_Max / 4)
            camera_Main.SendMessage("CameraEffect", "Hurt", SendMessageOptions.RequireReceiver);

        // Fire is halved against Water or Rock and doubled against Plant, Ice or Air. For example,
        // Fire 5 against Water sends "Fire | 2" to the UI and subtracts 2.
        if (damage_Type.Contains("Fire"))
            if (player_Stats.damage_Type.Contains("Fire"))
            {
                // The UI string repeats the scaled amount, in the form "Type | Amount".
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
            else if (player_Stats.damage_Type.Contains("Water") || player_Stats.damage_Type.Contains("Rock"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount / 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount / 2;
            }
            else if (player_Stats.damage_Type.Contains("Plant") || player_Stats.damage_Type.Contains("Ice") ||
                     player_Stats.damage_Type.Contains("Air"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount * 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount * 2;
            }
            else
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
        else if (damage_Type.Contains("Water"))
            if (player_Stats.damage_Type.Contains("Water"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
            else if (player_Stats.damage_Type.Contains("Plant") || player_Stats.damage_Type.Contains("Ice") ||
                     player_Stats.damage_Type.Contains("Electricity"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount / 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount / 2;
            }
            else if (player_Stats.damage_Type.Contains("Fire") || player_Stats.damage_Type.Contains("Sticky") ||
                     player_Stats.damage_Type.Contains("Poison"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount * 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount * 2;
            }
            else
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
        else if (damage_Type.Contains("Plant"))
            if (player_Stats.damage_Type.Contains("Plant"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
            else if (player_Stats.damage_Type.Contains("Fire") || player_Stats.damage_Type.Contains("Poison") ||
                     player_Stats.damage_Type.Contains("Ice") || player_Stats.damage_Type.Contains("Air"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount / 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount / 2;
            }
            else if (player_Stats.damage_Type.Contains("Water") || player_Stats.damage_Type.Contains("Rock"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo",
                    damage_Type + " | " + damage_Amount * 2, SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount * 2;
            }
            else
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
        else if (damage_Type.Contains("Arcane"))
            if (player_Stats.damage_Type.Contains("Arcane"))
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount * 2,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount * 2;
            }
            else
            {
                player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                    SendMessageOptions.RequireReceiver);
                player_Stats.health_Current -= damage_Amount;
            }
        else
        {
            player_Stats.gameObject_Player.SendMessage("GetUIDamageInfo", damage_Type + " | " + damage_Amount,
                SendMessageOptions.RequireReceiver);
            player_Stats.health_Current -= damage_Amount;
        }

        // Waiting one frame keeps receiving_Damage true for at least one frame before it is
        // cleared.
        yield return null;
        player_Stats.receiving_Damage = false;
    }
}
