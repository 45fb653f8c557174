using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class World_Generator_Fire : MonoBehaviour
{
	private GameInfo_Player_Stats player_Stats;
	private int game_Difficulty;
	public string world_Seed;
	private int world_Seed_Index;
	private int index_Increment;
	private int index_Increment_Element;
	private GameObject world_Chunk_Loaded_Last;
	private int world_Chunk_Height;
	private int world_Chunk_Position;
	private object[] world_Chunks_Prefabs;
	public int[] world_Chunks_Max;
	private int world_Chunks_Max_Index;
	private object[] world_Chunks_Bosses_Prefabs;
	private int world_Length_Max;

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
		if (File.Exists(RuntimeServices.op_Addition(Application.persistentDataPath, "/tempData.dat")))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new TempDataBinder();
			using FileStream fileStream = File.Open(RuntimeServices.op_Addition(Application.persistentDataPath, "/tempData.dat"), FileMode.Open);
			object obj = binaryFormatter.Deserialize(fileStream);
			if (!(obj is TempData))
			{
				obj = RuntimeServices.Coerce(obj, typeof(TempData));
			}
			TempData tempData = (TempData)obj;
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
		world_Seed_Index = 3;
		world_Chunks_Prefabs = Resources.LoadAll("Prefabs/Worlds/World_Fire/Chunks");
		world_Chunks_Max = new int[world_Chunks_Prefabs.Length];
		World_Generator_Fire world_Generator_Fire = this;
		object obj = world_Chunks_Prefabs[1];
		if (!(obj is UnityEngine.Object))
		{
			obj = RuntimeServices.Coerce(obj, typeof(UnityEngine.Object));
		}
		object obj2 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj, new Vector3(0, 0, 0), Quaternion.identity);
		if (!(obj2 is GameObject))
		{
			obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
		}
		world_Generator_Fire.world_Chunk_Loaded_Last = (GameObject)obj2;
		world_Chunk_Loaded_Last.SendMessage("StartingChunk", string.Empty, SendMessageOptions.DontRequireReceiver);
		world_Chunk_Loaded_Last.SendMessage("ManualStart", int.Parse(world_Seed[world_Seed_Index].ToString()), SendMessageOptions.DontRequireReceiver);
		world_Chunks_Bosses_Prefabs = Resources.LoadAll("Prefabs/Worlds/World_Fire/Chunks_Bosses");
		int num=default(int);
		for (num = 0; num <= world_Chunks_Max.Length - 1; num++)
		{
			if (world_Seed_Index >= world_Seed.Length)
			{
				world_Seed_Index = 0;
			}
			if (int.Parse(world_Seed[world_Seed_Index].ToString()) > 0 && int.Parse(world_Seed[world_Seed_Index].ToString()) <= 3)
			{
				world_Chunks_Max[num] = int.Parse(world_Seed[world_Seed_Index].ToString());
				world_Seed_Index++;
			}
			else
			{
				world_Chunks_Max[num] = 1;
				world_Seed_Index++;
			}
		}
		world_Seed_Index = 3;
		world_Chunks_Max_Index = int.Parse(world_Seed[world_Seed_Index].ToString());
		player_Stats.save_World_Seed_Temp = RuntimeServices.op_Addition("[Fire]<>", world_Seed);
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
			if (int.Parse(world_Seed[world_Seed_Index].ToString()) > 4)
			{
				world_Chunks_Max_Index++;
				if (world_Chunks_Max_Index > world_Chunks_Max.Length - 1)
				{
					world_Chunks_Max_Index = 0;
				}
				int num=default(int);
				for (num = 0; num < world_Chunks_Max[world_Chunks_Max_Index]; num++)
				{
					index_Increment++;
					world_Chunk_Position += 30;
					World_Generator_Fire world_Generator_Fire = this;
					object obj = world_Chunks_Prefabs[world_Chunks_Max_Index];
					if (!(obj is UnityEngine.Object))
					{
						obj = RuntimeServices.Coerce(obj, typeof(UnityEngine.Object));
					}
					object obj2 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj2 is GameObject))
					{
						obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
					}
					world_Generator_Fire.world_Chunk_Loaded_Last = (GameObject)obj2;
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
					World_Generator_Fire world_Generator_Fire2 = this;
					object obj3 = world_Chunks_Prefabs[1];
					if (!(obj3 is UnityEngine.Object))
					{
						obj3 = RuntimeServices.Coerce(obj3, typeof(UnityEngine.Object));
					}
					object obj4 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj3, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj4 is GameObject))
					{
						obj4 = RuntimeServices.Coerce(obj4, typeof(GameObject));
					}
					world_Generator_Fire2.world_Chunk_Loaded_Last = (GameObject)obj4;
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
				else if (world_Chunk_Loaded_Last.name.Contains("Down"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					World_Generator_Fire world_Generator_Fire3 = this;
					object obj5 = world_Chunks_Prefabs[1];
					if (!(obj5 is UnityEngine.Object))
					{
						obj5 = RuntimeServices.Coerce(obj5, typeof(UnityEngine.Object));
					}
					object obj6 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj5, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj6 is GameObject))
					{
						obj6 = RuntimeServices.Coerce(obj6, typeof(GameObject));
					}
					world_Generator_Fire3.world_Chunk_Loaded_Last = (GameObject)obj6;
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (int.Parse(world_Seed[world_Seed_Index].ToString()) <= 4)
			{
				if (world_Chunks_Max_Index > world_Chunks_Max.Length - 1)
				{
					world_Chunks_Max_Index = 0;
				}
				int num2=default(int);
				for (num2 = 0; num2 < world_Chunks_Max[world_Chunks_Max_Index]; num2++)
				{
					index_Increment++;
					world_Chunk_Position += 30;
					World_Generator_Fire world_Generator_Fire4 = this;
					object obj7 = world_Chunks_Prefabs[world_Chunks_Max_Index];
					if (!(obj7 is UnityEngine.Object))
					{
						obj7 = RuntimeServices.Coerce(obj7, typeof(UnityEngine.Object));
					}
					object obj8 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj7, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj8 is GameObject))
					{
						obj8 = RuntimeServices.Coerce(obj8, typeof(GameObject));
					}
					world_Generator_Fire4.world_Chunk_Loaded_Last = (GameObject)obj8;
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
					World_Generator_Fire world_Generator_Fire5 = this;
					object obj9 = world_Chunks_Prefabs[1];
					if (!(obj9 is UnityEngine.Object))
					{
						obj9 = RuntimeServices.Coerce(obj9, typeof(UnityEngine.Object));
					}
					object obj10 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj9, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj10 is GameObject))
					{
						obj10 = RuntimeServices.Coerce(obj10, typeof(GameObject));
					}
					world_Generator_Fire5.world_Chunk_Loaded_Last = (GameObject)obj10;
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
				else if (world_Chunk_Loaded_Last.name.Contains("Down"))
				{
					index_Increment++;
					world_Chunk_Position += 30;
					World_Generator_Fire world_Generator_Fire6 = this;
					object obj11 = world_Chunks_Prefabs[1];
					if (!(obj11 is UnityEngine.Object))
					{
						obj11 = RuntimeServices.Coerce(obj11, typeof(UnityEngine.Object));
					}
					object obj12 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj11, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
					if (!(obj12 is GameObject))
					{
						obj12 = RuntimeServices.Coerce(obj12, typeof(GameObject));
					}
					world_Generator_Fire6.world_Chunk_Loaded_Last = (GameObject)obj12;
					world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
				}
			}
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
			if (int.Parse(world_Seed[5].ToString()) > world_Chunks_Bosses_Prefabs.Length - 1)
			{
				World_Generator_Fire world_Generator_Fire7 = this;
				object obj13 = world_Chunks_Bosses_Prefabs[0];
				if (!(obj13 is UnityEngine.Object))
				{
					obj13 = RuntimeServices.Coerce(obj13, typeof(UnityEngine.Object));
				}
				object obj14 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj13, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
				if (!(obj14 is GameObject))
				{
					obj14 = RuntimeServices.Coerce(obj14, typeof(GameObject));
				}
				world_Generator_Fire7.world_Chunk_Loaded_Last = (GameObject)obj14;
			}
			else
			{
				World_Generator_Fire world_Generator_Fire8 = this;
				object obj15 = world_Chunks_Bosses_Prefabs[int.Parse(world_Seed[5].ToString())];
				if (!(obj15 is UnityEngine.Object))
				{
					obj15 = RuntimeServices.Coerce(obj15, typeof(UnityEngine.Object));
				}
				object obj16 = UnityEngine.Object.Instantiate((UnityEngine.Object)obj15, new Vector3(world_Chunk_Position, world_Chunk_Height, 0), Quaternion.identity);
				if (!(obj16 is GameObject))
				{
					obj16 = RuntimeServices.Coerce(obj16, typeof(GameObject));
				}
				world_Generator_Fire8.world_Chunk_Loaded_Last = (GameObject)obj16;
			}
			world_Chunk_Loaded_Last.SendMessage("ManualStart", world_Seed_Index + index_Increment, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Main()
	{
	}
}
