using UnityEngine;

//**************************************************************
//***Purpose: Contains rarity, element type(s), and status  ****
//***information for objects and enemies	                 ****
//**************************************************************

[System.Serializable]
public class Elements 
{
	//Element 1, 2, 3, 4
	public string element_1, element_2, element_3, element_4;

	//Used for checking what element set is equipped by object
	public int element_Set;

	//Stat information, and used for activating the element effects
	public string[] element_Stats_Array;

    //Rarity
    public string[] element_Rarity_Array_1, element_Rarity_Array_2, element_Rarity_Array_3, element_Rarity_Array_4;

    //UI Information
    //Slot 1: Element Symbol
    public string[] element_UI_Info_Array;

	//Set defaults for player
	public Elements () 
	{
        // All four rarity arrays start as four empty strings rather than null. Slot 0 of each
        // holds the unlock state, so reading it before anything sets it gives an empty string.
        element_Rarity_Array_1 = new string[] {"","","",""}; //first slot: unlock state
        element_Rarity_Array_2 = new string[] {"","","",""}; //first slot: unlock state
        element_Rarity_Array_3 = new string[] {"","","",""}; //first slot: unlock state
        element_Rarity_Array_4 = new string[] {"","","",""}; //first slot: unlock state
    }
}
