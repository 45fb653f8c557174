using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// A pickup element that rolls or receives a rarity tier and one stat bonus, shows them on a child
/// info panel, and hovers and spins in place.
/// </summary>
[System.Serializable]
public class Element_Fire : MonoBehaviour
{
	private GameInfo_Elements_Combos player_Elements_Combos;
	private GameInfo_Player_Element_Perks player_Perks;
	private Transform sprite_Rarity;
	private Transform ui_Canvas;
	private Text ui_Text_Info;

	public string element_Stats;
	public Color element_Rarity;
	public string element_Name;
	public string element_Stat_Type;
	public string element_Stat_Amount;
	public string[] element_Stats_Array = new string[7]{
		"Max Health",
		"Heal Rate",
		"Max Mana",
		"Mana Regen Rate",
		"Damage",
		"Status Effect Damage",
		"Status Effect Length"
	};
	private bool movement_Toggle;
	private Vector3 element_Velocity;
	private float element_Smooth_Time;
	private Vector3 element_Target_Position;
	
	public void Start()
	{
		player_Elements_Combos = ((GameInfo_Elements_Combos)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Elements_Combos))));
		player_Perks = ((GameInfo_Player_Element_Perks)(GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Element_Perks))));
		ui_Canvas = transform.FindChild("UI_Canvas");
		ui_Text_Info = ((Text)(transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text))));
		sprite_Rarity = transform.FindChild("Sprite_Rarity");
		
		// Instantiate appends "(Clone)". It is stripped because SendStats passes the object name
		// to UpdateElements.
		if (gameObject.name.Contains("(Clone)"))
		{
			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
		}
		
		element_Smooth_Time = 2;
		element_Velocity = Vector3.zero;
		// The hover anchor is the spawn x and y with z pinned to 0.
		element_Target_Position = new Vector3(transform.position.x, transform.position.y, 0);
		ui_Text_Info.enabled = false;
	}
	
	public void Update()
	{
		// This cancels the spin applied below, so the info canvas keeps a fixed world orientation
		// while the object turns 50 degrees per second about Y.
		ui_Canvas.localRotation = Quaternion.Inverse(transform.rotation);
		transform.Rotate(new Vector3(0, 50, 0) * Time.deltaTime);
		StartCoroutine(HoverMovement());
	}
	
	/// <summary>
	/// This is started anew every frame from Update. Each run takes one SmoothDamp step toward the
	/// point 0.5 above the anchor or toward the anchor itself, then flips movement_Toggle after
	/// element_Smooth_Time + 1 = 3 seconds. element_Velocity carries SmoothDamp's state across
	/// steps in both directions.
	/// </summary>
	public IEnumerator HoverMovement()
	{
		if (!movement_Toggle)
		{
			transform.position = Vector3.SmoothDamp(transform.position, element_Target_Position+new Vector3(0, 0.5f, 0), ref element_Velocity, element_Smooth_Time);
			yield return new WaitForSeconds(element_Smooth_Time+1);
			movement_Toggle = true;
		}
		else if (movement_Toggle == true)
		{
			transform.position = Vector3.SmoothDamp(transform.position, element_Target_Position, ref element_Velocity, element_Smooth_Time);
			yield return new WaitForSeconds(element_Smooth_Time+1);
			movement_Toggle = false;
		}
	}
	
	public void SendStats()
	{
		player_Elements_Combos.UpdateElements(gameObject.name);
		// The text is sent after its placeholders were filled, so it carries the displayed stats.
		player_Perks.ReceiveElementStats(element_Stats, element_Rarity, ui_Text_Info.text);
	}
	
	public void GenerateStats()
	{
		// The child lookups are repeated so this works even when it runs before Start has assigned
		// these fields, such as right after instantiation.
		sprite_Rarity = transform.FindChild("Sprite_Rarity");
		ui_Text_Info = ((Text)(transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text))));
		
		// Each tier roll equals 1 only when the value lands in about [0.5, 1.5), so a roll over
		// 0..5 hits about 1 time in 5. Tiers are tried in order, so the real odds are roughly
		// Flickering 20%, Steady 11.4%, Scorching 5.7%, Fierce 3.1%, Inferno 2.0% and No Bonus
		// 57.7%.
		if (Mathf.Round(Random.Range(0f, 5f)) == 1)
		{
			// element_Stats always has the form "name | stat | amount", and everything below
			// slices it at the bars. Flickering amounts are whole numbers from -3 to 3.
			element_Stats = "<color=white>Flickering</color> | " + element_Stats_Array[Random.Range(0, element_Stats_Array.Length)] + " | " + Mathf.Round(Random.Range(-3f, 3f));
			
			// Max Health and Max Mana get a fresh roll times ten, so for Flickering they range
			// from -30 to 30.
			if (element_Stats.Contains("Max Health") || element_Stats.Contains("Max Mana"))
			{
				element_Stats = element_Stats.Remove(element_Stats.LastIndexOf("|")-1); //removes both previously set stat amount and the | before it
				element_Stats = element_Stats + " | " + (Mathf.Round(Random.Range(-3f, 3f)) * 10); //sets new stat amount with the amount multiply 10
			}
			
			// Example: "<color=green>Steady</color> | Damage | 2" gives name
			// "<color=green>Steady</color>", stat "Damage" and amount "2", later shown as "+2".
			// Cutting at IndexOf("|") - 1 also drops the space before the bar.
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			element_Rarity = Color.white;
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		else if (Mathf.Round(Random.Range(0f, 7f)) == 1)
		{
			element_Stats = "<color=green>Steady</color> | " + element_Stats_Array[Random.Range(0, element_Stats_Array.Length)] + " | " + Mathf.Round(Random.Range(1f, 3f));
			
			if (element_Stats.Contains("Max Health") || element_Stats.Contains("Max Mana"))
			{
				element_Stats = element_Stats.Remove(element_Stats.LastIndexOf("|")-1); //removes both previously set stat amount and the | before it
				element_Stats = element_Stats + " | " + (Mathf.Round(Random.Range(1f, 3f)) * 10); //sets new stat amount with the amount multiplied by 10
			}
			
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			element_Rarity = Color.green;
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		else if (Mathf.Round(Random.Range(0f, 12f)) == 1)
		{
			element_Stats = "<color=blue>Scorching</color> | " + element_Stats_Array[Random.Range(0, element_Stats_Array.Length)] + " | " + Mathf.Round(Random.Range(4f, 6f));
			
			if (element_Stats.Contains("Max Health") || element_Stats.Contains("Max Mana"))
			{
				element_Stats = element_Stats.Remove(element_Stats.LastIndexOf("|")-1); //removes both previously set stat amount and the | before it
				element_Stats = element_Stats + " | " + (Mathf.Round(Random.Range(4f, 6f)) * 10); //sets new stat amount with the amount multiplied by 10
			}
			
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			element_Rarity = Color.blue;
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		else if (Mathf.Round(Random.Range(0f, 20f)) == 1)
		{
			element_Stats = "<color=purple>Fierce</color> | " + element_Stats_Array[Random.Range(0, element_Stats_Array.Length)] + " | " + Mathf.Round(Random.Range(6f, 10f));
			
			if (element_Stats.Contains("Max Health") || element_Stats.Contains("Max Mana"))
			{
				element_Stats = element_Stats.Remove(element_Stats.LastIndexOf("|")-1); //removes both previously set stat amount and the | before it
				element_Stats = element_Stats + " | " + (Mathf.Round(Random.Range(6f, 10f)) * 10); //sets new stat amount with the amount multiplied by 10
			}
			
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			element_Rarity = Color.magenta;
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		else if (Mathf.Round(Random.Range(0f, 30f)) == 1)
		{
			element_Stats = "<color=orange>Inferno</color> | " + element_Stats_Array[Random.Range(0, element_Stats_Array.Length)] + " | " + Mathf.Round(Random.Range(10f, 20f));
			
			if (element_Stats.Contains("Max Health") || element_Stats.Contains("Max Mana"))
			{
				element_Stats = element_Stats.Remove(element_Stats.LastIndexOf("|")-1); //removes both previously set stat amount and the | before it
				element_Stats = element_Stats + " | " + (Mathf.Round(Random.Range(10f, 20f)) * 10); //sets new stat amount with the amount multiplied by 10
			}
			
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			element_Rarity = new Color(1, 0.5f, 0);
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		else
		{
			// The leading space keeps IndexOf("|") - 1 at 0 rather than -1, so element_Name comes
			// out empty. The stat becomes "No Bonus" and the amount is empty, which is why this
			// branch has no int.Parse step.
			element_Stats = " | " + "No Bonus" + " | " + string.Empty;
			element_Name = element_Stats.Remove(element_Stats.IndexOf("|")-1);
			element_Stat_Type = element_Stats.Remove(0, element_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = element_Stats.Remove(0, element_Stats.LastIndexOf("|")+2);
			
			element_Rarity = Color.grey;
			sprite_Rarity.GetComponent<Renderer>().material.color = element_Rarity;
		}
		
		// The template's NAME, STAT and AMT placeholders are used up here, so a second call on the
		// same text changes nothing.
		ui_Text_Info.text = ui_Text_Info.text.Replace("NAME", element_Name);
		ui_Text_Info.text = ui_Text_Info.text.Replace("STAT", element_Stat_Type);
		ui_Text_Info.text = ui_Text_Info.text.Replace("AMT", element_Stat_Amount);
	}
	
	public void ReceiveStats(string received_Stats)
	{
		// Looked up again so this works even if called before Start.
		ui_Text_Info = ((Text)(transform.FindChild("UI_Canvas/Panel_Mouse_Over/Text_Element_Info").GetComponent(typeof(Text))));
		
		// This is checked first because the No Bonus form has an empty amount that int.Parse would
		// reject. The "STAT AMT" replace only takes effect when those two placeholders sit one
		// space apart in the text.
		if (received_Stats.Contains("No Bonus"))
		{
			element_Stats = " | " + "No Bonus" + " | " + string.Empty;
			ui_Text_Info.text = ui_Text_Info.text.Replace("NAME", string.Empty);
			ui_Text_Info.text = ui_Text_Info.text.Replace("STAT AMT", "No Bonus");
		}
		else
		{
			// received_Stats must use the same "name | stat | amount" form with an integer amount,
			// as GenerateStats builds it.
			element_Stats = received_Stats;
			element_Name = received_Stats.Remove(received_Stats.IndexOf("|")-1);
			element_Stat_Type = received_Stats.Remove(0, received_Stats.IndexOf("|")+2);
			element_Stat_Type = element_Stat_Type.Remove(element_Stat_Type.IndexOf("|")-1);
			element_Stat_Amount = received_Stats.Remove(0, received_Stats.LastIndexOf("|")+2);
			
			if (int.Parse(element_Stat_Amount) >= 0) element_Stat_Amount = "+" + element_Stat_Amount; //if the int of the stat amount is greater or equal to 0 add a positive sign to the front of it
			
			ui_Text_Info.text = ui_Text_Info.text.Replace("NAME", element_Name);
			ui_Text_Info.text = ui_Text_Info.text.Replace("STAT", element_Stat_Type);
			ui_Text_Info.text = ui_Text_Info.text.Replace("AMT", element_Stat_Amount);
		}
	}
	
	public void ReceiveRarityColor(Color received_Color)
	{
		sprite_Rarity = transform.FindChild("Sprite_Rarity");
		element_Rarity = received_Color;
		sprite_Rarity.GetComponent<Renderer>().material.color = received_Color;
	}
}
