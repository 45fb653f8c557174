using UnityEngine;

using System.Collections;

/// <summary>
/// Spawns a model under each element button for the elements held in the two slots.
/// </summary>
public class UI_Player_Element_Slots : MonoBehaviour {
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Element_Perks;

	private Transform UI_Button_Element_1;
	private Transform UI_Button_Element_2;

	private string[] element_Model_Array;

	private GameObject element_1_Last_Spawned;
	private GameObject element_2_Last_Spawned;

	/*UI_Player_Element_Slots Constructor:
		Override in a sub-class to initialize member variables at startup.
		Sub-class constructors are called before Start, Awake, and OnEnable functions are invoked.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			n/a
	*/
	public UI_Player_Element_Slots() {
		// Each name is matched against the slot strings and also builds the prefab path
		// "Prefabs/UI/Element_<name>_UI", so both must agree.
		element_Model_Array = new string[] {"Fire", "Water", "Plant", "Rock", "Air", "Arcane", "Pure Light", "Vile Darkness", "Ice", "Electricity", "Explosive", "Sticky", "Mechanical", "Poison"};
	}

	/*Start function:
		Tutorial: http://unity3d.com/learn/tutorials/modules/beginner/scripting/start-function
		
		Called before the first frame update only if the script instance is enabled.

		Parameters:
			none

		Return:
			none

		Additional Notes:
			When placed on asset(s), make sure the asset(s) are either an active or in an active GameObject! If it
			is not, start will not be run until it is active. Good way to think of it is that the asset is asleep
			and start is the "morning routine", so it won't perform its start function until it is "awake"
	*/
	public virtual IEnumerator Start() {
		player_Elements_Combos = (GameInfo_Elements_Combos) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos));
		player_Element_Perks = (GameInfo_Player_Element_Perks) GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Element_Perks));

		UI_Button_Element_1 = this.transform.FindChild ("Button_Element_1");
		UI_Button_Element_2 = this.transform.FindChild ("Button_Element_2");

		// This defers the spawn by one frame, so the slot values are read after this frame's other
		// Start calls.
		yield return null;

		UpdateUIElementModels ();
	}// END of Start function

	/*UpdateUIElementModels functions:
		
		Parameters:
			none

		Return:
			none
		
		Additional Notes:
			Add each element that is storable in a string[] created in the UI_Player_Element_Slots Constructor
	*/
	public virtual void UpdateUIElementModels() {
		for(int arr = 0; arr < element_Model_Array.Length; arr++) {
			// Contains matches substrings, so one slot can match several names. Each match spawns
			// a model, and the field keeps only the last one.
			if(player_Elements_Combos.element_1.Contains(element_Model_Array[arr])) {
				element_1_Last_Spawned = (GameObject) Instantiate(Resources.Load("Prefabs/UI/Element_"+element_Model_Array[arr]+"_UI"), UI_Button_Element_1.transform.position, Quaternion.identity);
				element_1_Last_Spawned.transform.SetParent(UI_Button_Element_1.transform);
				// This runs after SetParent, so the (20, 0, -20) offset is in the button's local
				// space.
				element_1_Last_Spawned.transform.localPosition = element_1_Last_Spawned.transform.localPosition + new Vector3(20f, 0f, -20f);

			}

			if(player_Elements_Combos.element_2.Contains(element_Model_Array[arr])) {
				element_2_Last_Spawned = (GameObject) Instantiate(Resources.Load("Prefabs/UI/Element_"+element_Model_Array[arr]+"_UI"), UI_Button_Element_2.transform.position, Quaternion.identity);
				element_2_Last_Spawned.transform.SetParent(UI_Button_Element_2.transform);
				element_2_Last_Spawned.transform.localPosition = element_2_Last_Spawned.transform.localPosition + new Vector3(20f, 0f, -20f);
			}
		}
	}// END of UpdateUIElementModels function

	/// <summary>
	/// This destroys only the last model spawned for each slot.
	/// </summary>
	public virtual void RemoveUIElementModels() {
		Destroy(element_1_Last_Spawned);
		Destroy(element_2_Last_Spawned);
	}// END of RemoveUIElementModels function
}// END of UI_Player_Element_Slots class
