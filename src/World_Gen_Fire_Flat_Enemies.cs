/*
 * Fills a flat chunk with fire-world enemies whose counts and sizes come from successive digits of
 * the world seed, read in a circle starting at random_Index. ManualStart loads the enemy prefabs,
 * records one count per prefab, then calls GenerateEnemies unless StartingChunk has marked this as
 * the first chunk; StartingChunk also destroys the component.
 */
using UnityEngine;

[System.Serializable]
public class World_Gen_Fire_Flat_Enemies : MonoBehaviour {

	private World_Generator_Fire world_Gen_Fire;

	private bool first_Chunk;
	
	private UnityEngine.Object[] enemy_Prefabs;
	public int[] enemy_Max;
	private int enemy_Max_Index;
	private int enemies_Spawned;
	private GameObject enemy_Spawned_Last;

	private bool spawn_Direction_Toggle;
	private int position_Positive;
	private int position_Negative;

	public string world_Seed;
	private int world_Seed_Index;

	public virtual void StartingChunk () {
		first_Chunk = true;
		Destroy (this);
	}
	
	public virtual  void ManualStart (int random_Index){	
		world_Gen_Fire = (World_Generator_Fire)GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(World_Generator_Fire));
		world_Seed = world_Gen_Fire.world_Seed;
		world_Seed_Index = random_Index;

		enemy_Prefabs = Resources.LoadAll ("Prefabs/Worlds/World_Fire/Enemies");
		enemy_Max = new int [enemy_Prefabs.Length];
		for (int i = 0; i < enemy_Prefabs.Length; i++){
			if (world_Seed_Index > (world_Seed.Length-1)){
			world_Seed_Index = 0;
			}
			// Digits above 4 cap the count at 2, and digits 0 to 4 are used as they are, so a seed
			// starting "73" gives counts of 2 and 3.
			if (int.Parse(world_Seed[world_Seed_Index].ToString()) > 4){
				enemy_Max [i] = 2;
			}
			else if (int.Parse(world_Seed[world_Seed_Index].ToString()) <= 4){
				enemy_Max [i] = (int.Parse(world_Seed[world_Seed_Index].ToString()));
			}
			world_Seed_Index++;
		}

		position_Positive = 3;
		position_Negative = -3;
		spawn_Direction_Toggle = true;

		if (!first_Chunk) GenerateEnemies ();
	}

	/// <summary>
	/// Recurses once per prefab type through enemy_Max_Index, and continues reading seed digits
	/// from where ManualStart stopped.
	/// </summary>
	public virtual  void GenerateEnemies (){
		if (enemy_Max_Index <= (enemy_Max.Length - 1)) {
			for (int i = 0; i < enemy_Max[enemy_Max_Index]; i++){	
				if (world_Seed_Index > (world_Seed.Length-1)){
					world_Seed_Index = 0;
				}
				
				// Enemies alternate right and left of the chunk, each side stepping 3 units
				// further out: +3, -3, +6, -6.
				if (spawn_Direction_Toggle == true) {
					enemy_Spawned_Last = (GameObject)Instantiate (enemy_Prefabs [enemy_Max_Index], transform.localPosition + new Vector3 (position_Positive, 4, 0), Quaternion.identity);
					position_Positive += 3;
					spawn_Direction_Toggle = false;
				} else if (!spawn_Direction_Toggle) {
					enemy_Spawned_Last = (GameObject)Instantiate (enemy_Prefabs [enemy_Max_Index], transform.localPosition + new Vector3 (position_Negative, 4, 0), Quaternion.identity);
					position_Negative -= 3;
					spawn_Direction_Toggle = true;
				}
				// Each enemy is enlarged by digit/10 of its own scale, so a digit of 5 makes it
				// 1.5 times its prefab size.
				enemy_Spawned_Last.transform.localScale = enemy_Spawned_Last.transform.localScale + enemy_Spawned_Last.transform.localScale * 
				float.Parse(world_Seed[world_Seed_Index].ToString())/10;
				world_Seed_Index++;
			}
			enemy_Max_Index++;
			GenerateEnemies ();
		}
	}

}
