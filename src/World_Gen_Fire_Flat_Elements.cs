/*
 * Spawns one element spawner prefab on a flat chunk, chosen by a random index scaled by prefab
 * count / 9 (at least 1) and reset to 0 if out of range.
 */
using UnityEngine;

[System.Serializable]
public class World_Gen_Fire_Flat_Elements : MonoBehaviour {

	private World_Generator_Fire world_Gen_Fire;

	public string world_Seed;

	private UnityEngine.Object[] element_Prefabs;
	private int element_Prefabs_Index;
	public float index_Multiplier;

	public virtual  void ManualStart (int random_Index){		
		world_Gen_Fire = (World_Generator_Fire)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(World_Generator_Fire));

		element_Prefabs_Index = random_Index;
		element_Prefabs = Resources.LoadAll ("Prefabs/Elements/Element_Spawners");
		index_Multiplier = element_Prefabs.Length * 1.0f / 9;
		if (index_Multiplier < 1) index_Multiplier = 1;
		element_Prefabs_Index = (int)(element_Prefabs_Index * index_Multiplier);
		if (element_Prefabs_Index >= element_Prefabs.Length) element_Prefabs_Index = 0;

		// The horizontal offset grows with the chosen index: index 3 lands at x = -15 + 6 = -9
		// relative to the chunk, 6 units up.
		Instantiate (element_Prefabs [element_Prefabs_Index], transform.localPosition + new Vector3 (-15 + (element_Prefabs_Index * 2), 6, 0), Quaternion.identity);
	}

}
