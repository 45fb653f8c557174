/*
 * Represents one selectable perk object in the perk scene. The first Click makes the main camera
 * track it and brightens its light. A Click while the camera already tracks it spends points
 * through UI_Perks_Main, using the object's name as the perk, and flashes the light. Update keeps
 * the attached canvas upright and deselects the perk once the camera tracks something else. The
 * light effects are coroutines that each stop when selected flips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;

public class UI_Perks_Perk : MonoBehaviour {
	private UI_Perks_Main script_Perks_Main;

	private Camera_Main script_Camera_Main;
	private GameObject camera_Main;															// Main Camera
	private Transform ui_Canvas;															// UI
	private GameObject perks_UI;															// Ingame UI
	private Text ui_Text_Info;																// UI text

	private bool selected;																	// Element selected?

	private Light component_Light;															// Light component
	private AudioClip sound_Select;															// Sound effect on select

	void Start() {
		camera_Main = GameObject.FindGameObjectWithTag("MainCamera");
		script_Perks_Main = (UI_Perks_Main)GameObject.Find("UI_Canvas_Perks").GetComponent(typeof(UI_Perks_Main));
		script_Camera_Main = (Camera_Main)camera_Main.GetComponent(typeof(Camera_Main));
		sound_Select = (AudioClip)Resources.Load("Sounds/Menus/UI_PianoHit");
		gameObject.GetComponent<AudioSource>().clip = sound_Select;
		ui_Canvas = transform.Find("Canvas_Perk");
		perks_UI = GameObject.Find("UI_Canvas_Perks");
		ui_Text_Info = (Text)transform.FindChild("Canvas_Perk/Text_Perk_Info").GetComponent(typeof(Text));
		component_Light = (Light)transform.GetComponent(typeof(Light));
	}

	void Update() {
		// Resets the label canvas every frame so it stays unrotated whatever its parent does.
		ui_Canvas.rotation = Quaternion.identity;

		// selected is cleared first, so this fires only once per loss of camera focus.
		if(selected == true && script_Camera_Main.gameObject_Tracking != gameObject) { selected = false; SelectionEffects("Deselected"); }
	}

	// Clicking
	public virtual void Click() {
		// A click acts in two steps: the first selects the perk, the second buys it.
		if(script_Camera_Main.gameObject_Tracking == gameObject) UsePerkPoints();
		else if(script_Camera_Main.gameObject_Tracking != gameObject) CameraTracking();
	}

	// Sends text for UI player image mouse over on player UI
	public virtual void ShowInfo() {
		perks_UI.SendMessage("SetTextMouseOver", ui_Text_Info.text, SendMessageOptions.DontRequireReceiver);
	}

	// change camera tracking to this gameobject
	public virtual void CameraTracking() {
		selected = true;
		camera_Main.SendMessage("ChangeTrackingTarget", gameObject.name, SendMessageOptions.DontRequireReceiver);
		SelectionEffects("Selected");
	}

	// Use perk points
	public virtual void UsePerkPoints() {
		// The object's name must contain a perk key such as "Fire_Spec" for UsePerkPoints to match
		// it.
		script_Perks_Main.UsePerkPoints(gameObject.name);
		SelectionEffects("Clicked");
	}

	// Effects after selection like scaling up, light increase
	public virtual void SelectionEffects(string effect) {
		// selected is set before the loop starts, and each loop checks it every frame, so a
		// running loop of the opposite kind stops.
		if(effect == "Selected") { selected = true; StartCoroutine(EffectLoop(effect)); }
		else if(effect == "Deselected") { selected = false; StartCoroutine(EffectLoop(effect)); }
		else if(effect == "Clicked") { selected = true; StartCoroutine(EffectLoop(effect)); }
	}

	// Effects loop
	public virtual IEnumerator EffectLoop(string loop_Type) {
		if(loop_Type == "Selected") {								// Increase light range over time
			// Steps 0.1 per frame, so 0 to 2 takes 20 frames.
			while(!Mathf.Approximately(component_Light.range, 2f) && selected == true) {
				component_Light.range = Mathf.MoveTowards(component_Light.range, 2f, 0.1f);
				yield return null;
			}
			// The sound plays only if the range got above 1.5. A loop cut short by deselection
			// near the start stays silent.
			if(component_Light.range > 1.5f) gameObject.GetComponent<AudioSource>().Play();
		}else if(loop_Type == "Deselected") {						// Descrease light range over time
			while(!Mathf.Approximately(component_Light.range, 0) && selected == false) {
				component_Light.range = Mathf.MoveTowards(component_Light.range, 0, 0.1f);
				yield return null;
			}
		}else if(loop_Type == "Clicked") {							// Light flash
			// Rises to 3 and then falls back to 2 at 0.25 per frame, e.g. 4 frames up and 4 frames
			// down when starting from 2.
			while(!Mathf.Approximately(component_Light.range, 3f) && selected == true) {
				component_Light.range = Mathf.MoveTowards(component_Light.range, 3f, 0.25f);
				yield return null;
			}
			while(!Mathf.Approximately(component_Light.range, 2f) && selected == true) {
				component_Light.range = Mathf.MoveTowards(component_Light.range, 2f, 0.25f);
				yield return null;
			}
		}
	}
}
