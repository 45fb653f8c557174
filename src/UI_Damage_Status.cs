/*
 * Displays a floating status label. GetDamageStats shows the string and picks its color from the
 * parallel status and color arrays. It then throws the Rigidbody with a random velocity and
 * destroys the object after two seconds.
 */
using UnityEngine;


using UnityEngine.UI;

public class UI_Damage_Status : MonoBehaviour {
	private Text ui_Text;

	public string[] status_Type_Array = new string[] {	"Burned",
														"Frozen",
														"Paralyzed",
														"Slowed",
														"Poisoned",
														"Generic"};
	public Color[] colors_Array = new Color[] {	new Color(1, 0, 0),
												new Color(0.5f, 0.8f, 1),
												new Color(1, 1, 0),
												new Color(1, 1, 0.8f),
												new Color(0.5f, 0, 1),
												new Color(0.5f, 0.5f, 0.5f)};

	public virtual void GetDamageStats(string stats_Damage) {
		ui_Text = (Text)transform.GetComponent(typeof(Text));
		ui_Text.text = stats_Damage;
		// Only the shown text loses "Generic ". The color loop still tests the original string, so
		// a generic status stays grey.
		if(stats_Damage.Contains("Generic")) ui_Text.text = stats_Damage.Replace("Generic ", string.Empty);

		for(int ste = 0;ste < status_Type_Array.Length;ste++)
			if(stats_Damage.Contains(status_Type_Array[ste])) ui_Text.color = colors_Array[ste];

		transform.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-10f, 10f), Random.Range(10f, 15f), Random.Range(-5f, 5f)), ForceMode.VelocityChange);
		Destroy(gameObject, 2f);
	}
}
