/*
 * Places a newly spawned form by lifting gameObject_To_Move by spawn_Height, then, if
 * spawn_Check_Position is set, sweeps upward from it to check for room. Any hit whose tag contains
 * neither "Enemy" nor "Player" aborts the spawn: a failure text is shown and this object is
 * replaced by the Normal form. The given colliders are enabled afterwards in either case.
 */
using UnityEngine;

[System.Serializable]

public class Form_SpawnCheck : MonoBehaviour {
	Transform ui_Canvas;

	public float spawn_Height;
	public Collider collider_To_Enable;
	public Collider collider_To_Enable_2;
	public GameObject gameObject_To_Move;
	
	public GameObject spawn_Check_Position;
	public float check_Distance;
	RaycastHit[] raycast_Hit_Array;

	// Use this for initialization
	public virtual void Start () {
		ui_Canvas = transform.FindChild("UI_Canvas");

		gameObject_To_Move.transform.position += new Vector3(0, spawn_Height, 0);

		if(!(spawn_Check_Position == null)) {
			// Sweeps a sphere of radius 0.25 straight up for check_Distance units.
			raycast_Hit_Array = Physics.SphereCastAll(spawn_Check_Position.transform.position, 0.25f, new Vector3(0, 1, 0), check_Distance);

			foreach(RaycastHit raycast_Hit in raycast_Hit_Array) {
				if(!raycast_Hit.collider.tag.Contains("Enemy") && !raycast_Hit.collider.tag.Contains("Player")) {
					CannotSpawn();
					Instantiate(Resources.Load("Prefabs/Forms/Normal/Form_Normal"), transform.position, Quaternion.identity);
					Destroy(gameObject);
					break;
				}
			}

			if(!(collider_To_Enable == null))
				collider_To_Enable.enabled = true;
			
			if(!(collider_To_Enable_2 == null))
				collider_To_Enable_2.enabled = true;
		}
		else {
			if(!(collider_To_Enable == null))
				collider_To_Enable.enabled = true;
			
			if(!(collider_To_Enable_2 == null))
				collider_To_Enable_2.enabled = true;
		}
	}

	public virtual void CannotSpawn () {
		GameObject ui_Spawn_Fail = null;

		// The failure message is removed after 2 seconds.
		ui_Spawn_Fail = (GameObject)Instantiate(Resources.Load("Prefabs/UI/Text_Spawn_Fail"), transform.position, Quaternion.identity);
		Destroy(ui_Spawn_Fail, 2);
	}
}
