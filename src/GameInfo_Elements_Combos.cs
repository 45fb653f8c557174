/*
 * Tracks the player's two active element slots and a stored second pair, spawns element pickups
 * when slots are emptied, and picks the current form. Elements enter through UpdateElements and
 * leave through DropElement, which is called from the slot buttons or PlayerDefeated. SwitchForm
 * and FakeSwitchForm swap the active pair with the stored one. Each path that changes slots
 * rebuilds the slot UI and ends in CheckCombo, and all of them rely on the references found in
 * Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class GameInfo_Elements_Combos : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;
    private GameInfo_Player_Element_Perks player_Element_Perks;
    private GameInfo_Player_Lvls_Perks player_Lvls_Perks;
    private UI_Player_Element_Slots player_UI_Element_Slots;
    private GameInfo_Element_Combos_Fire element_Combos_Fire;
    private GameInfo_Element_Combos_Water element_Combos_Water;
    private GameInfo_Element_Combos_Plant element_Combos_Plant;
    private GameInfo_Element_Combos_Arcane element_Combos_Arcane;

    /// <summary>
    /// element_1 and element_2 are the active pair used for combos. element_3 and element_4 hold
    /// the inactive pair that the switch methods swap in. An empty string marks an empty slot.
    /// </summary>
    public string element_1;
    public string element_2;
    public string element_3;
    public string element_4;
    private string element_Placeholder_1;
    private string element_Placeholder_2;
    /// <summary>
    /// Shows which pair is active, 1 or 2, and is passed to the perk component so perks are removed
    /// for the right set.
    /// </summary>
    public int element_Set;

    /// <summary>
    /// Holds the prefab loaded from Resources before each spawn. element_Dropped keeps the most
    /// recently spawned pickup.
    /// </summary>
    private Object element_Dropped_Name;
    public GameObject element_Dropped;

    /// <summary>
    /// CheckCombo sets this to the normal form when both active slots are empty.
    /// </summary>
    public Object combo;

    public IEnumerator Start ()
    {
        player_Stats = (GameInfo_Player_Stats)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Player_Stats));
        player_Element_Perks = (GameInfo_Player_Element_Perks)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Player_Element_Perks));
        player_Lvls_Perks = (GameInfo_Player_Lvls_Perks)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Player_Lvls_Perks));
        player_UI_Element_Slots = (UI_Player_Element_Slots)GameObject.Find ("UI_Canvas_Player").GetComponent (typeof (UI_Player_Element_Slots));
        element_Combos_Fire = (GameInfo_Element_Combos_Fire)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Element_Combos_Fire));
        element_Combos_Water = (GameInfo_Element_Combos_Water)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Element_Combos_Water));
        element_Combos_Plant = (GameInfo_Element_Combos_Plant)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Element_Combos_Plant));
        element_Combos_Arcane = (GameInfo_Element_Combos_Arcane)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof (GameInfo_Element_Combos_Arcane));

        combo = Resources.Load ("Prefabs/Forms/Normal/Form_Normal");

        element_1 = string.Empty;
        element_2 = string.Empty;
        element_3 = string.Empty;
        element_4 = string.Empty;
        element_Placeholder_1 = string.Empty;
        element_Placeholder_2 = string.Empty;
        element_Set = 1;

        // Waits one frame, then evaluates the empty pair, which resolves to the normal form.
        yield return null;

        CheckCombo (element_1, element_2);
    }

    public void Update ()
    {
        // A slot button drops only when that slot holds something.
        if (Input.GetButtonDown ("Element_Slot_1") == true && element_1 != string.Empty)
            DropElement (1);

        if (Input.GetButtonDown ("Element_Slot_2") == true && element_2 != string.Empty)
            DropElement (2);
    }

    /// <summary>
    /// Drops the active pair, switches sets (starting their perks), then drops the newly active
    /// pair. For example, with Fire/Water active and Plant/Arcane stored, four pickups spawn and
    /// every slot ends empty.
    /// </summary>
    public void PlayerDefeated ()
    {
        if (element_1 != string.Empty)
            DropElement (1);

        if (element_2 != string.Empty)
            DropElement (2);

        SwitchForm ();

        if (element_1 != string.Empty)
            DropElement (1);

        if (element_2 != string.Empty)
            DropElement (2);
    }

    /// <summary>
    /// Any number other than 1 or 2 spawns nothing but still refreshes the UI and the combo.
    /// </summary>
    public void DropElement (int element_Slot)
    {
        if (element_Slot == 1)
        {
            element_Dropped_Name = Resources.Load ("Prefabs/Elements/" + element_1);
            element_Dropped = (GameObject)Instantiate (element_Dropped_Name, player_Stats.gameObject_Player.transform.position, Quaternion.identity);
            player_Element_Perks.RemovePerks (element_Set, 1);
            element_1 = string.Empty;
        }

        else if (element_Slot == 2)
        {
            element_Dropped_Name = Resources.Load ("Prefabs/Elements/" + element_2);
            element_Dropped = (GameObject)Instantiate (element_Dropped_Name, player_Stats.gameObject_Player.transform.position, Quaternion.identity);
            player_Element_Perks.RemovePerks (element_Set, 2);
            element_2 = string.Empty;
        }

        player_UI_Element_Slots.RemoveUIElementModels ();
        player_UI_Element_Slots.UpdateUIElementModels ();
        CheckCombo (element_1, element_2);
    }

    /// <summary>
    /// A new element always enters slot 1, and the old slot 1 moves to slot 2. When both slots are
    /// full, the slot 2 element first spawns as a pickup: Fire/Water picking up Plant becomes
    /// Plant/Fire and drops Water. When only slot 1 is empty, slot 2 is kept.
    /// </summary>
    public void UpdateElements (string element_Name)
    {
        if (element_2 == string.Empty)
        {
            element_2 = element_1;
            element_1 = element_Name;
        }

        else if (element_1 == string.Empty)
            element_1 = element_Name;

        else if (element_2 != string.Empty)
        {
            element_Dropped_Name = Resources.Load ("Prefabs/Elements/" + element_2);
            element_Dropped = (GameObject)Instantiate (element_Dropped_Name, player_Stats.gameObject_Player.transform.position, Quaternion.identity);
            element_2 = element_1;
            element_1 = element_Name;
        }

        player_UI_Element_Slots.RemoveUIElementModels ();
        player_UI_Element_Slots.UpdateUIElementModels ();
        CheckCombo (element_1, element_2);
    }

    /// <summary>
    /// Swaps the pairs through the placeholders, toggles element_Set and starts the perk coroutines
    /// for the newly active set. Any other element_Set value swaps nothing but still refreshes the
    /// UI and the combo.
    /// </summary>
    public void SwitchForm ()
    {
        if (element_Set == 1)
        {
            element_Placeholder_1 = element_1;
            element_Placeholder_2 = element_2;

            element_1 = element_3;
            element_2 = element_4;

            element_3 = element_Placeholder_1;
            element_4 = element_Placeholder_2;

            element_Set = 2;

            StartCoroutine (player_Element_Perks.ActivatePerks (2));
            StartCoroutine (player_Lvls_Perks.ActivatePerks ());
        }

        else if (element_Set == 2)
        {
            element_Placeholder_1 = element_1;
            element_Placeholder_2 = element_2;

            element_1 = element_3;
            element_2 = element_4;

            element_3 = element_Placeholder_1;
            element_4 = element_Placeholder_2;

            element_Set = 1;

            StartCoroutine (player_Element_Perks.ActivatePerks (1));
            StartCoroutine (player_Lvls_Perks.ActivatePerks ());
        }

        player_UI_Element_Slots.RemoveUIElementModels ();
        player_UI_Element_Slots.UpdateUIElementModels ();
        CheckCombo (element_1, element_2);
    }
    
    /// <summary>
    /// Does the same swap and toggle as SwitchForm without starting perk coroutines.
    /// </summary>
    public void FakeSwitchForm ()
    {
        if (element_Set == 1)
        {
            element_Placeholder_1 = element_1;
            element_Placeholder_2 = element_2;
            
            element_1 = element_3;
            element_2 = element_4;
            
            element_3 = element_Placeholder_1;
            element_4 = element_Placeholder_2;

            element_Set = 2;
        }

        else if (element_Set == 2)
        {
            element_Placeholder_1 = element_1;
            element_Placeholder_2 = element_2;
            
            element_1 = element_3;
            element_2 = element_4;
            
            element_3 = element_Placeholder_1;
            element_4 = element_Placeholder_2;

            element_Set = 1;
        }

        player_UI_Element_Slots.RemoveUIElementModels ();
        player_UI_Element_Slots.UpdateUIElementModels ();
        CheckCombo (element_1, element_2); 
    }

    /// <summary>
    /// Routes on a substring of the first argument, testing Fire, Water, Plant, then Arcane, so
    /// that order decides precedence. When the first argument matches none, it retries with the
    /// arguments swapped: an empty slot 1 with Plant in slot 2 becomes CheckCombo(Plant, empty) and
    /// goes to the plant component.
    /// </summary>
    public void CheckCombo (string check_Element_1, string check_Element_2)
    {
        if (check_Element_1 == string.Empty && check_Element_2 == string.Empty)
            combo = Resources.Load ("Prefabs/Forms/Normal/Form_Normal");

        else if (check_Element_1.Contains ("Fire"))
            element_Combos_Fire.CheckCombo (check_Element_1, check_Element_2);

        else if (check_Element_1.Contains ("Water"))
            element_Combos_Water.CheckCombo (check_Element_1, check_Element_2);

        else if (check_Element_1.Contains ("Plant"))
            element_Combos_Plant.CheckCombo (check_Element_1, check_Element_2);

        else if (check_Element_1.Contains ("Arcane"))
            element_Combos_Arcane.CheckCombo (check_Element_1, check_Element_2);

        else
            CheckCombo (check_Element_2, check_Element_1);
    }
}
