using UnityEngine;

//**************************************************************
//***Purpose: Track achievements                            ****
//**************************************************************
//***Use: Attach the script to the GameInfo Scripts holder  ****
//***Holder.	                                  		   ****
//**************************************************************

[System.Serializable]
public class GameInfo_Achievements : MonoBehaviour 
{
	//GameInfo script
	GameInfo_Player_Stats player_Stats;

    //Achievements are stored here
    public string[] world_Fire_Achievements;

	//Set defaults for player
	public virtual void Start () 
	{
		//Used for retreiving world and player stats
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        // new string[3] leaves all three slots null, and TriggerAchievement treats a null slot 0
        // as still locked.
        world_Fire_Achievements = new string [3]; //first slot: unlock state
	}
    
    //Called when an achievement is triggered
    public virtual void TriggerAchievement(string Achievement)
    {
        if(Achievement == "Physics Playground")
        {
            // Only a null slot unlocks, so repeat triggers neither print again nor overwrite the
            // stored text.
            if(world_Fire_Achievements[0] == null)
            {
                print ("Achievement Unlocked: Physics Playground");
                world_Fire_Achievements[0] = "Physics Playground Unlocked";
            }
        }
    }
}

//Used for loading achievement data
[System.Serializable]
public class Achievements
    {
        public string[] world_Fire_Achievements;

        //Set default values
        public Achievements()
        {
            // The trailing comma adds no element, so this makes three slots, the same count as the
            // array built in Start.
            world_Fire_Achievements = new string[] {"","","",};
        }
    }
