/*
 * Builds a Fire world level from a six-digit seed string by placing chunk prefabs left to right,
 * 30 units apart. Awake restores a seed and difficulty from a saved file. Otherwise Start derives
 * a seed from the clock, then loads the chunk and boss prefabs, places the starting chunk and
 * turns seed digits into a run length for each chunk prefab. GenerateWorld then calls itself once
 * per segment, reading one seed digit each time. After seven segments it places a single boss
 * chunk chosen by the seed's sixth digit, and slope chunks widen the height range kept in the
 * shared player stats.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class World_Generator_Fire : MonoBehaviour
{
	private GameInfo_Player_Stats player_Stats;
	private int game_Difficulty;
	public string world_Seed;
	private int world_Seed_Index;
	private int index_Increment;
	/// <summary>
	/// Cycles 0 to 4, advancing once per segment, and is sent only to each segment's last chunk.
	/// </summary>
	private int index_Increment_Element;
	private GameObject world_Chunk_Loaded_Last;
	private int world_Chunk_Height;
	private int world_Chunk_Position;
	private UnityEngine.Object[] world_Chunks_Prefabs;
	/// <summary>
	/// Run length for each chunk prefab, indexed like world_Chunks_Prefabs and filled from seed
	/// digits in Start; every value is 1, 2 or 3.
	/// </summary>
	public int[] world_Chunks_Max;
	private int world_Chunks_Max_Index;
	private UnityEngine.Object[] world_Chunks_Bosses_Prefabs;
	/// <summary>
	/// Counts generated segments; at 7 GenerateWorld stops recursing and places the boss chunk.
	/// </summary>
	private int world_Length_Max;

	/// <summary>
	/// Limits what BinaryFormatter may build from the save file to TempData, primitives, strings
	/// and arrays of primitives or strings; any other type name throws SerializationException,
	/// which makes Deserialize fail.
	/// </summary>
	private sealed class TempDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(TempData).FullName)
			{
				return typeof(TempData);
			}
			Type type = Type.GetType(typeName);
			if (type != null && (type.IsPrimitive || type == typeof(string) || (type.IsArray && (type.GetElementType().IsPrimitive || type.GetElementType() == typeof(string)))))
			{
				return type;
			}
			throw new SerializationException("Unexpected type in saved data.");
		}
	}

	public virtual void Awake()
	{
		// Awake runs before Start, so a seed restored here makes Start skip creating one; without
		// the file world_Seed keeps whatever value it already has.
		if (File.Exists(Application.persistentDataPath + "/tempData.dat"))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new TempDataBinder();
			using FileStream fileStream = File.Open(Application.persistentDataPath + "/tempData.dat", FileMode.Open);
			TempData tempData = (TempData)binaryFormatter.Deserialize(fileStream);
			fileStream.Close();
			world_Seed = tempData.save_World_Seed_Temp;
			game_Difficulty = tempData.game_Difficulty;
			MonoBehaviour.print("Loaded world seed...");
		}
	}

	public virtual void Start()
	{
		GameObject.Find("Music").SendMessage("ChangeMusic", "Sounds/Music/World/Fire/Music_World_Fire_MainTheme", SendMessageOptions.DontRequireReceiver);
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		player_Stats.game_Difficulty = game_Difficulty;
		// Takes the absolute value of the clock's binary form and keeps its last six digits, e.g.
		// 9876543210 becomes 543210.
		if (world_Seed == null || world_Seed == string.Empty)
		{
			if (DateTime.Now.ToBinary() < 0)
			{
				world_Seed = (DateTime.Now.ToBinary() * -1).ToString();
			}
			else
			{
				world_Seed = DateTime.Now.ToBinary().ToString();
			}
			world_Seed = world_Seed.Remove(0, world_Seed.Length - 6);
		}
		// Index 3 is the seed's fourth digit; it is sent to the starting chunk and later becomes
		// the first prefab index.
		world_Seed_Index = 3;
		world_Chunks_Prefabs = Resources.LoadAll("Prefabs/Worlds/World_Fire/Chunks");
		world_Chunks_Max = new int[world_Chunks_Prefabs.Length];
		// Prefab 1 serves both as the starting chunk at the origin and as the chunk appended after
		// a segment that ends on a slope.
		world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[1], new Vector3(0, 0, 0), Quaternion.identity);
		world_Chunk_Loaded_Last.SendMessage("StartingChunk", string.Empty, SendMessageOptions.DontRequireReceiver);
		world_Chunk_Loaded_Last.SendMessage("ManualStart", int.Parse(world_Seed[world_Seed_Index].ToString()), SendMessageOptions.DontRequireReceiver);
		world_Chunks_Bosses_Prefabs = Resources.LoadAll("Prefabs/Worlds/World_Fire/Chunks_Bosses");
		// Reads successive digits from index 3, wrapping to 0 at the end; a digit of 1 to 3 is the
		// run length and 0 or 4 to 9 gives 1. With seed 120312 and four prefabs the runs are 3, 1,
		// 2, 1.
		for (int i = 0; i <= world_Chunks_Max.Length - 1; i++)
		{
			if (world_Seed_Index >= world_Seed.Length)
			{
				world_Seed_Index = 0;
			}
			if (int.Parse(world_Seed[world_Seed_Index].ToString()) > 0 && int.Parse(world_Seed[world_Seed_Index].ToString()) <= 3)
			{
				world_Chunks_Max[i] = int.Parse(world_Seed[world_Seed_Index].ToString());
				world_Seed_Index++;
			}
			else
			{
				world_Chunks_Max[i] = 1;
				world_Seed_Index++;
			}
		}
		// GenerateWorld starts reading at the fourth digit again, and that digit is also the
		// starting prefab index; a digit past the last prefab is wrapped to 0 there.
		world_Seed_Index = 3;
		world_Chunks_Max_Index = int.Parse(world_Seed[world_Seed_Index].ToString());
		player_Stats.save_World_Seed_Temp = "[Fire]<>" + world_Seed;
		GenerateWorld();
	}

	public virtual void GenerateWorld()
	{
		if (world_Length_Max < 7)
		{
			if (world_Seed_Index >= world_Seed.Length)
			{
				world_Seed_Index = 0;
			}
			if (index_Increment_Element > 4)
			{
				index_Increment_Element = 0;
			}
			// A digit above 4 advances to the next prefab, wrapping to 0, before placing; a digit
			// of 4 or below repeats the current prefab and wraps only when the index is out of
			// range.
			if (int.Parse(world_Seed[world_Seed_Index].ToString()) > 4)
			{
				world_Chunks_Max_Index++;
				if (world_Chunks_Max_Index > world_Chunks_Max.Length - 1)
				{
					world_Chunks_Max_Index = 0;
				}
				// Places run-length copies of the prefab, each 30 units further right; ManualStart
				// gets the digit cursor plus the chunk's count within this segment, e.g. 5, 6, 7
				// for cursor 4 and a run of 3.
				for (int i = 0; i < world_Chunks_Max[world_Chunks_Max_Index]; i++)
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[world_Chunks_Max_Index], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
					if (world_Chunk_Loaded_Last.name.Contains("Up"))
					{
						world_Chunk_Height += 15;
						player_Stats.world_Height_Max += 15;
					}
					else if (world_Chunk_Loaded_Last.name.Contains("Down"))
					{
						world_Chunk_Height -= 15;
						player_Stats.world_Height_Min -= 15;
					}
				}
				// When the segment's last chunk is a slope, a prefab 1 chunk is appended at the
				// new height, which it does not change.
				if (world_Chunk_Loaded_Last.name.Contains("Up"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[1], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
				else if (world_Chunk_Loaded_Last.name.Contains("Down"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[1], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (int.Parse(world_Seed[world_Seed_Index].ToString()) <= 4)
			{
				if (world_Chunks_Max_Index > world_Chunks_Max.Length - 1)
				{
					world_Chunks_Max_Index = 0;
				}
				for (int i = 0; i < world_Chunks_Max[world_Chunks_Max_Index]; i++)
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[world_Chunks_Max_Index], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
					if (world_Chunk_Loaded_Last.name.Contains("Up"))
					{
						world_Chunk_Height += 15;
						player_Stats.world_Height_Max += 15;
					}
					else if (world_Chunk_Loaded_Last.name.Contains("Down"))
					{
						world_Chunk_Height -= 15;
						player_Stats.world_Height_Min -= 15;
					}
				}
				if (world_Chunk_Loaded_Last.name.Contains("Up"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[1], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
				else if (world_Chunk_Loaded_Last.name.Contains("Down"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Prefabs[1], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
			}
			// After the last chunk receives IncrementalManualStart, the counters advance and
			// index_Increment resets so the next segment numbers its chunks from 1.
			world_Chunk_Loaded_Last.SendMessage("IncrementalManualStart", index_Increment_Element, SendMessageOptions.DontRequireReceiver);
			world_Seed_Index++;
			world_Length_Max++;
			index_Increment_Element++;
			index_Increment = 0;
			GenerateWorld();
		}
		else
		{
			world_Chunk_Position += 30;
			// The sixth seed digit picks the boss prefab, falling back to index 0 when the digit
			// is larger than the last boss index.
			if (int.Parse(world_Seed[5].ToString()) > world_Chunks_Bosses_Prefabs.Length - 1)
			{
				world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Bosses_Prefabs[0], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
			}
			else
			{
				world_Chunk_Loaded_Last = (GameObject)UnityEngine.Object.Instantiate(world_Chunks_Bosses_Prefabs[int.Parse(world_Seed[5].ToString())], new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
			}
			world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
		}
	}
}
