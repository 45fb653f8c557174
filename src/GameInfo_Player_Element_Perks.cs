/*
 * Keeps four element slots, split into two pairs, each slot holding a stats string, a rarity
 * colour and a UI info string in parallel arrays that share an index. ReceiveElementStats fills
 * the pair chosen by the combos component's element_Set, pushes the older entry down, and hands
 * any entry pushed out to the element_Dropped object by message. RemovePerks empties one slot and
 * sends its stats and colour to that same object. ActivatePerks passes a pair's stats strings to
 * the player stats component after a one-frame wait. Start must run first, since it looks up both
 * components and allocates the arrays.
 */
using UnityEngine;
using System.Collections;

public class GameInfo_Player_Element_Perks : MonoBehaviour {

	private GameInfo_Player_Stats player_Stats;
	private GameInfo_Elements_Combos player_Elements_Combos;

	public string[] element_Stats_Array;
	public Color[] element_Rarity_Array;
	public string[] element_UI_Info_Array;

	public void Start() {

		// Both lookups need a scene object named GameInfo_Scripts_Holder that carries these
		// components.
		player_Stats = GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
		player_Elements_Combos = GameObject.Find ("GameInfo_Scripts_Holder").GetComponent (typeof(GameInfo_Elements_Combos)) as GameInfo_Elements_Combos;
		
		// Fresh arrays of length 4 replace whatever the inspector held, so string slots start as
		// null rather than empty, which is why the checks below test for both.
		element_Stats_Array = new string[4];
		element_Rarity_Array = new Color[4];
		element_UI_Info_Array = new string[4];
		
	}

	/// <summary>
	/// Waits one frame, then applies the two stats strings of a pair: set 2 reads slots 0 and 1,
	/// and set 1 reads slots 2 and 3. Any other value applies nothing.
	/// </summary>
	public IEnumerator ActivatePerks(int element_Set) {
		
		yield return null;
		
		if (element_Set == 2) {
			player_Stats.AddElementPerks(element_Stats_Array[0]);
			player_Stats.AddElementPerks(element_Stats_Array[1]);
		}
		else if (element_Set == 1) {
			player_Stats.AddElementPerks(element_Stats_Array[2]);
			player_Stats.AddElementPerks(element_Stats_Array[3]);
		}

	}

	/// <summary>
	/// array_Number 1 picks the first slot of the pair and 2 the second; set 1 covers slots 0–1 and
	/// set 2 covers slots 2–3. The slot's stats and colour are sent out before clearing, and black
	/// marks a cleared colour. Other values do nothing.
	/// </summary>
	public void RemovePerks(int element_Set, int array_Number) {

		if (element_Set == 1) {
			if (array_Number == 1) {
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[0], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[0], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[0] = string.Empty;
				element_Rarity_Array[0] = Color.black;
				element_UI_Info_Array[0] = string.Empty;
			}
			
			else if (array_Number == 2) {
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[1], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[1], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[1] = string.Empty;
				element_Rarity_Array[1] = Color.black;
				element_UI_Info_Array[1] = string.Empty;
			}
		}
		else if (element_Set == 2) {
			if (array_Number == 1) {
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[2], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[2], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[2] = string.Empty;
				element_Rarity_Array[2] = Color.black;
				element_UI_Info_Array[2] = string.Empty;
			}
			
			else if (array_Number == 2) {
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[3], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[3], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[3] = string.Empty;
				element_Rarity_Array[3] = Color.black;
				element_UI_Info_Array[3] = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// The newest entry always goes in the pair's first slot. Trace with both slots empty:
	/// receiving A gives [A, null]; B gives [B, A]; C finds both full, sends A out as dropped, and
	/// gives [C, B].
	/// </summary>
	public void ReceiveElementStats(string stats, Color rarity_Color, string UI_Info) {
		
		if (player_Elements_Combos.element_Set == 1) {
			
			if (element_Stats_Array[1] == string.Empty || element_Stats_Array[1] == null) {
				
				element_Stats_Array[1] = element_Stats_Array[0];
				element_Stats_Array[0] = stats;
				
				element_Rarity_Array[1] = element_Rarity_Array[0];
				element_Rarity_Array[0] = rarity_Color;
				
				element_UI_Info_Array[1] = element_UI_Info_Array[0];
				element_UI_Info_Array[0] = UI_Info;
			}
			
			else if (element_Stats_Array[0] == string.Empty || element_Stats_Array[0] == null) {
				
				// Reached when the second slot is filled but the first was emptied, for example by
				// RemovePerks; the new entry fills the gap without shifting.
				element_Stats_Array[0] = stats;
				element_Rarity_Array[0] = rarity_Color;
				element_UI_Info_Array[0] = UI_Info;
			}
			
			else if (element_Stats_Array[1] != string.Empty) {
				// Only reached with both slots filled, so this test is always true. The outgoing
				// entry's UI info is overwritten without being sent.
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[1], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[1], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[1] = element_Stats_Array[0];
				element_Stats_Array[0] = stats;
				
				element_Rarity_Array[1] = element_Rarity_Array[0];
				element_Rarity_Array[0] = rarity_Color;
				
				element_UI_Info_Array[1] = element_UI_Info_Array[0];
				element_UI_Info_Array[0] = UI_Info;
				
			}
			
		}
		
		else if (player_Elements_Combos.element_Set == 2) {
			
			// Same rules as set 1, applied to slots 2 and 3.
			if (element_Stats_Array[3] == string.Empty || element_Stats_Array[3] == null) {
				
				element_Stats_Array[3] = element_Stats_Array[2];
				element_Stats_Array[2] = stats;
				
				element_Rarity_Array[3] = element_Rarity_Array[2];
				element_Rarity_Array[2] = rarity_Color;
				
				element_UI_Info_Array[3] = element_UI_Info_Array[2];
				element_UI_Info_Array[2] = UI_Info;
			}
			
			else if (element_Stats_Array[2] == string.Empty || element_Stats_Array[2] == null) {
				
				element_Stats_Array[2] = stats;
				element_Rarity_Array[2] = rarity_Color;
				element_UI_Info_Array[2] = UI_Info;
			}
			
			else if (element_Stats_Array[3] != string.Empty) {
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveStats", element_Stats_Array[3], SendMessageOptions.DontRequireReceiver);
				player_Elements_Combos.element_Dropped.SendMessage("ReceiveRarityColor", element_Rarity_Array[3], SendMessageOptions.DontRequireReceiver);
				
				element_Stats_Array[3] = element_Stats_Array[2];
				element_Stats_Array[2] = stats;
				
				element_Rarity_Array[3] = element_Rarity_Array[2];
				element_Rarity_Array[2] = rarity_Color;
				
				element_UI_Info_Array[3] = element_UI_Info_Array[2];
				element_UI_Info_Array[2] = UI_Info;
				
			}
			
		}
		
		
	}
	
}
