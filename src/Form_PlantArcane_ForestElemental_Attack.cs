/*
 * Hitbox for the form's attack: when a non-trigger collider with a Rigidbody enters, it sends
 * HazardDamage with the shared damage type and amount, pushes that body along the form's facing
 * and spawns a hit effect. Through last_Hit each object is hit at most once per attack, and Update
 * empties the list once is_Attacking goes false.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Form_PlantArcane_ForestElemental_Attack : MonoBehaviour
{
	private GameInfo_Player_Stats player_Stats;

	private Form_PlantArcane_ForestElemental forestElemental;

	/// <summary>
	/// Objects already hit during the current attack.
	/// </summary>
	private Array last_Hit;

	/// <summary>
	/// Set false on every trigger entry, so the next frame without an attack running clears the
	/// list exactly once.
	/// </summary>
	private bool cleared_Array;

	private GameObject effect_Hit;

	private GameObject effect_Created;

	public Form_PlantArcane_ForestElemental_Attack()
	{
		last_Hit = new Array();
	}

	public virtual void Start()
	{
		player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
		forestElemental = (Form_PlantArcane_ForestElemental)transform.GetComponentInParent(typeof(Form_PlantArcane_ForestElemental));
		effect_Hit = (GameObject)Resources.Load("Prefabs/Effects/Effect_Plant_Hit");
		cleared_Array = false;
	}

	public virtual void Update()
	{
		if (!player_Stats.is_Attacking)
		{
			if (!cleared_Array)
			{
				last_Hit.Clear();
				cleared_Array = true;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!other.isTrigger && other.GetComponent<Rigidbody>() && !last_Hit.Contains(other.gameObject))
		{
			last_Hit.Add(other.gameObject);
			// The payload joins type and amount with a bar, for example "Arcane|35" from the
			// values the form's Start writes.
			other.transform.gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);
			// Facing 0 pushes toward +x and facing 1 toward -x, with 700 applied in
			// ForceMode.Force.
			if (forestElemental.direction_Toggle == 0)
			{
				((Rigidbody)other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(1, 0, 0) * 700, ForceMode.Force);
			}
			else
			{
				if (forestElemental.direction_Toggle == 1)
				{
					((Rigidbody)other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(1, 0, 0) * -700, ForceMode.Force);
				}
			}
			effect_Created = (GameObject)Instantiate(effect_Hit, other.GetComponent(typeof(Collider)).transform.position, Quaternion.identity);
			// The hit effect is removed after 3 seconds.
			Destroy(effect_Created, 3);
		}
		cleared_Array = false;
	}
}
