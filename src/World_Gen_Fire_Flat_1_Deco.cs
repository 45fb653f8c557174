/*
 * Decorates a flat chunk with prefabs from the Flat_1 deco folder, stepping through consecutive
 * prefabs from a seed-derived start and wrapping to 0 at the end of the list. ManualStart picks
 * the start index the same way the other deco spawners do, then generates the foreground and
 * background pieces.
 */
using UnityEngine;

[System.Serializable]
public class World_Gen_Fire_Flat_1_Deco : MonoBehaviour {
	
	private World_Generator_Fire world_Gen_Fire;
	
	private UnityEngine.Object[] deco_Prefabs;
	private int deco_Prefabs_Index;
	
	public float index_Multiplier;

	public virtual  void ManualStart (int random_Index){
		world_Gen_Fire = (World_Generator_Fire)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(World_Generator_Fire));

		deco_Prefabs_Index = random_Index;
		deco_Prefabs = Resources.LoadAll ("Prefabs/Worlds/World_Fire/Deco/Flat_1");
		// Scaling uses count / 9 with a floor of 1, so with 27 prefabs an index of 2 becomes 6.
		index_Multiplier = deco_Prefabs.Length * 1.0f / 9;
		if (index_Multiplier < 1) index_Multiplier = 1;
		deco_Prefabs_Index = (int)(deco_Prefabs_Index * index_Multiplier);
		if (deco_Prefabs_Index >= deco_Prefabs.Length) deco_Prefabs_Index = 0;

		GenerateForegroundDeco ();
	}

	public virtual void GenerateForegroundDeco(){
		// Chunks whose object name contains "Boss" get no foreground piece, only the three
		// background ones.
		if (this.gameObject.name.Contains("Boss") == true) {
			GenerateBackgroundDeco();
		}
		else {
			Instantiate (deco_Prefabs [deco_Prefabs_Index], transform.localPosition + new Vector3 (0, 0.75f, -5), Quaternion.identity);
			deco_Prefabs_Index++;
			if (deco_Prefabs_Index >= deco_Prefabs.Length) deco_Prefabs_Index = 0;
			GenerateBackgroundDeco ();
		}
	}
	
	/// <summary>
	/// Places three consecutive prefabs at depths 5, 15 and 25, each one advancing and wrapping the
	/// shared index, so a foreground piece placed first shifts which prefabs appear here.
	/// </summary>
	public virtual  void GenerateBackgroundDeco(){			
		Instantiate (deco_Prefabs [deco_Prefabs_Index], transform.localPosition + new Vector3 (0, 1, 5), Quaternion.identity);
		deco_Prefabs_Index++;
		if (deco_Prefabs_Index >= deco_Prefabs.Length) deco_Prefabs_Index = 0;
		
		Instantiate (deco_Prefabs [deco_Prefabs_Index], transform.localPosition + new Vector3 (0, 1, 15), Quaternion.identity);
		deco_Prefabs_Index++;
		if (deco_Prefabs_Index >= deco_Prefabs.Length) deco_Prefabs_Index = 0;
		
		Instantiate (deco_Prefabs [deco_Prefabs_Index], transform.localPosition + new Vector3 (0, 1, 25), Quaternion.identity);
		deco_Prefabs_Index++;
		if (deco_Prefabs_Index >= deco_Prefabs.Length) deco_Prefabs_Index = 0;
	}

}
