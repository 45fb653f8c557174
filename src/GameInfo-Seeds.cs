using UnityEngine;

//**************************************************************
//***Purpose: Have seeds for random generation.	           ****
//**************************************************************

[System.Serializable]
public class WorldSeeds 
{
    //Types of seeds currently used
    public string[] world_Fire_Seeds_Array;

	//Set defaults for player
	public WorldSeeds () 
	{
        
	}
}
