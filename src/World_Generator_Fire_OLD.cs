using UnityEngine;

/// <summary>
/// Lays the fire world's chunks along x, 30 units apart, a batch for each press of R. The digits of
/// a seed taken from the clock set each run's length.
/// </summary>
[System.Serializable]
public class World_Generator_Fire_OLD : MonoBehaviour{
	
	GameInfo_Player_Stats player_Stats;
	public Object[] world_Chunks;
	int world_Chunks_Index;
	
	public GameObject world_Chunk_Last_Loaded;
	int world_Chunks_Max;
	
	/// <summary>
	/// One run length for each loaded chunk, from 1 to 5, read from the seed in Start.
	/// </summary>
	public int[] world_Chunks_Max_Array;
	
	int world_Height;
	int world_Height_Max;
	int world_Height_Min;
	
	int seed_Integer;
	public string seed_String;
	public int seed_Index;
	/// <summary>
	/// Stays within 0 to Length - 2 of seed_String, since it wraps once it reaches Length - 1.
	/// </summary>
	public int seed_Index_Random;
	
	int player_Position;
	int player_Position_Last;
	
	public virtual void Start(){ //World_Generator_Fire_OLD
		world_Chunks = Resources.LoadAll("Prefabs/Worlds/World_Fire/Chunks");
		// Needs an active object of this name that carries GameInfo_Player_Stats when Start runs.
		// Update uses the result without a null test.
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		world_Chunks_Max_Array = new int[world_Chunks.Length];
		
		seed_Integer = (int)System.DateTime.Now.ToBinary();
		if (seed_Integer <= 0){ seed_Integer *= -1; } //Convert the integer into a positive number if the number is negative.
		// The int.Parse calls below read this string one character at a time, so each character
		// must be a digit.
		seed_String = seed_Integer.ToString();
		seed_Index = 0;
		
		// Needs at least two chunks. Chunk 1 sits at the origin and also follows each Up or Down
		// chunk.
		world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[1], new Vector3(0,0,0), Quaternion.identity);
		// Relies on world_Chunks_Index starting at 0. Example: seed "30719" with five chunks gives
		// run lengths 3, 5, 5, 1, 5.
		for(; world_Chunks_Index <= world_Chunks.Length-1; seed_Index++, world_Chunks_Index++){ //for(; skips the initialization portion of the for loop.
			if (seed_Index >= seed_String.Length){ //If the seed integer index is equal or greater than the maximum length...
				seed_Index = 0; //Reset the seed integer index to zero.
			}
			
			if (int.Parse(seed_String[seed_Index].ToString()) > 0 && int.Parse(seed_String[seed_Index].ToString()) <= 5){ //If the seed integer index is greater than zero and does not exceed five...
				world_Chunks_Max_Array[world_Chunks_Index] = int.Parse(seed_String[seed_Index].ToString()); //Set the max length chunk index to seed integer index instead.
			}else{
				world_Chunks_Max_Array[world_Chunks_Index] = 5; //Otherwise, set the max length chunk index to a maximum value of five (5).
			}
		}
		world_Chunks_Index = 0; //Clear the index for generating chunks.
		seed_Index = 0; //Since we already assigned the array with information, we are going to reset the seed integer index so that we can use it again for the chunk generation.
		// Starting at 1, the first chunk placed from Update lands at x = 1 + 30 - 1 = 30, one step
		// past the origin chunk.
		player_Position_Last = 1;
		world_Height = 0;
		world_Height_Max = 0;
		world_Height_Min = 0;
	}
	
	public virtual void Update(){ //World_Generator_Fire_OLD
		if (Input.GetKeyDown(KeyCode.R)){
			// Each press reads one digit d. A d of 4 to 9 moves on to the next chunk and places a
			// run of it; 0 to 3 places one copy of the current chunk.
			if (seed_Index < seed_String.Length){ //If the seed integer index is less than the seed's length...
				if (int.Parse(seed_String[seed_Index].ToString()) >= 4){ //If the seed integer index is greater than or equal to four...
					
					if (world_Chunks_Index < world_Chunks.Length-1){ world_Chunks_Index++; //Advance to the next world chunk while one remains.
					}else{ world_Chunks_Index = 0; } //Otherwise, reset the world chunk index back to zero.
					while(world_Chunks_Max < world_Chunks_Max_Array[world_Chunks_Index]){ //Determine if the maximum chunk count is less than  the world_Chunks_Max_Array[chunk_Index] integer...
						world_Chunks_Max++; //Increment the maximum chunk count.
						player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
						
						world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[world_Chunks_Index], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
						// Needs a Renderer on the chunk's root. In Unity, .material gives this
						// copy its own material, so the colour stays on this chunk.
						world_Chunk_Last_Loaded.GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
						seed_Index_Random++; //Increment the random seed index.
						
						if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
							seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
						}
						
						world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver); //Get a random value from seed string and dictate the next possible chunk to generate to the player.
						// The copy's name is the prefab's name plus "(Clone)". Contains matches
						// "Up" anywhere in it and is case-sensitive.
						if (world_Chunk_Last_Loaded.name.Contains("Up")){ //Determine if the last loaded chunk has the string "Up" in their name...
							world_Height += 15; //Increment the chunk height by fifteen (15) since we need to create a hilly terrain.
							// Adds every rise and never falls: after Up, Down, Up it is 30 while
							// world_Height is 15.
							world_Height_Max += 15;
							player_Stats.world_Height_Max = world_Height_Max;
						}else if (world_Chunk_Last_Loaded.name.Contains("Down")){ //Determine if the last loaded chunk has the string "Down" in their name...
							world_Height -= 15; //Decrement the chunk height by fifteen (15) since we need to create a hilly terrain.
							world_Height_Min -= 15;
							player_Stats.world_Height_Min = world_Height_Min;
						}
					}
					// After a slope, one copy of chunk 1 follows at the new height. Its name is
					// not tested, so it moves no height.
					if (world_Chunk_Last_Loaded.name.Contains("Up")){ //Determine if the last loaded chunk has the string "Up" in their name...
						player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
						world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[1], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
						
						seed_Index_Random++; //Increment the random seed index.
						
						if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
							seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
						}
						world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver); //Get a random value from seed string and dictate the next possible chunk to generate to the player.
					}else if(world_Chunk_Last_Loaded.name.Contains("Down")){ //Determine if the last loaded chunk has the string "Down" in their name...
						player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
						world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[1], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
						
						seed_Index_Random++; //Increment the random seed index.
						
						if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
							seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
						}
						world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver);
					}
					world_Chunks_Max = 0; //Reset the chunk maximum count back to zero.
				}else if (int.Parse(seed_String[seed_Index].ToString()) <= 4){ //Determine if the seed integer index is less than or equal to four (4)...
					player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
					world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[world_Chunks_Index], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
					world_Chunk_Last_Loaded.GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1.0f);
					seed_Index_Random++; //Increment the random seed index.
						
					if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
						seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
					}
					world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver);
					
					if (world_Chunk_Last_Loaded.name.Contains("Up")){ //Determine if the last loaded chunk has the string "Up" in their name...
							world_Height += 15; //Increment the chunk height by fifteen (15) since we need to create a hilly terrain.
							world_Height_Max += 15;
							player_Stats.world_Height_Max = world_Height_Max;
							
							player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
							world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[1], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
							
							seed_Index_Random++; //Increment the random seed index.
							
							if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
								seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
							}
							
							world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver); //Get a random value from seed string and dictate the next possible chunk to generate to the player.
						}else if (world_Chunk_Last_Loaded.name.Contains("Down")){ //Determine if the last loaded chunk has the string "Down" in their name...
							world_Height -= 15; //Decrement the chunk height by fifteen (15) since we need to create a hilly terrain.
							world_Height_Min -= 15;
							player_Stats.world_Height_Min = world_Height_Min;
							
							player_Position_Last += 30; //Enable the next chunk position by increasing the last known player position.
							world_Chunk_Last_Loaded = (GameObject)Instantiate (world_Chunks[1], new Vector3(player_Position_Last-1,world_Height,0), Quaternion.identity);
							
							seed_Index_Random++; //Increment the random seed index.
							
							if(seed_Index_Random >= seed_String.Length-1){ //If the random value is greater than the seed integer range...
								seed_Index_Random = 0; //Set the random value to zero to stay within the seed string.
							}
							
							world_Chunk_Last_Loaded.SendMessage("GetRandomValue", seed_Index_Random, SendMessageOptions.DontRequireReceiver); //Get a random value from seed string and dictate the next possible chunk to generate to the player.
						}
				}
				// Once this reaches the seed's length, the next press only rewinds it to 0 and
				// places nothing.
				seed_Index++; //Increment the seed integer index.
			}else if (seed_Index >= seed_String.Length){ //Otherwise, determine if the seed index is greater than the length of the seed string...
				seed_Index = 0; //Reset the seed integer index to zero.
			}
		}
		if (player_Stats.gameObject_Player != null){ //Determine if the player character exists...
			player_Position = (int)player_Stats.gameObject_Player.transform.position.x; //Update the player integer position of the X axis.
		}
	}
}
