/*
 * Displays a floating damage number. GetDamageStats takes a damage string and shows only the part
 * after the first " | ". It tints the text using the element names the string contains. Then it
 * launches the object's Rigidbody with a random mostly-upward velocity and destroys the object two
 * seconds later.
 */
using UnityEngine;
using System.Collections.Generic;


using UnityEngine.UI;

public class UI_Damage_Number : MonoBehaviour {
	private Text ui_Text;

	/// <summary>
	/// Parallel to colors_Array: the color at each index belongs to the element name at the same
	/// index, so both arrays must keep equal length and matching order.
	/// </summary>
	public string[] element_Type_Array = new string[] {	"Fire",
														"Water",
														"Plant",
														"Rock",
														"Air",
														"Arcane",
														"Pure Light",
														"Vile Darkness",
														"Ice",
														"Electricity",
														"Explosive",
														"Sticky",
														"Mechanical",
														"Poison"};
	public Color[] colors_Array = new Color[] {	new Color(1, 0, 0),
												new Color(0, 0, 1),
												new Color(0, 1, 0),
												new Color(0.5f, 0.2f, 0.1f),
												new Color(1, 1, 1, 0.5f),
												new Color(1, 0.8f, 1),
												new Color(0, 0.6f, 1),
												new Color(0, 0, 0),
												new Color(0.5f, 0.8f, 1),
												new Color(1, 1, 0),
												new Color(1, 0.5f, 0),
												new Color(1, 1, 0.8f),
												new Color(0.7f, 0.6f, 0.5f),
												new Color(0.5f, 0, 1)};

	public virtual void GetDamageStats(string stats_Damage) {
		ui_Text = (Text)transform.GetComponent(typeof(Text));
		// Removes everything up to and including the first " | ", e.g. "Fire Normal | 12" shows
		// "12". If the separator is missing, IndexOf returns -1 and only the first two characters
		// are removed.
		ui_Text.text = stats_Damage.Remove(0, stats_Damage.IndexOf(" | ") + 3);

		// Each match overwrites the color, so the last matching name in array order wins.
		for(int eta = 0;eta < element_Type_Array.Length;eta++)
			if(stats_Damage.Contains(element_Type_Array[eta]))
				ui_Text.color = colors_Array[eta];

		// Checked after the loop, so "Normal Normal" overrides any element color with grey.
		if(stats_Damage.Contains("Normal Normal")) ui_Text.color = new Color(0.5f, 0.5f, 0.5f);

		transform.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-10f, 10f), Random.Range(10f, 15f), Random.Range(-5f, 5f)), ForceMode.VelocityChange);
		Destroy(gameObject, 2f);
	}
}
