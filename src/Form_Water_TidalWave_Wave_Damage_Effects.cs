/*
 * Applies the wave's damage to what it passes through and spawns hit effects where it sweeps into
 * something. The damage is copied from the shared player stats on enable, and each hit sends a
 * "Water Water|damage" message; enemies and element spawners are also pushed along +x.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;



[System.Serializable]
public class Form_Water_TidalWave_Wave_Damage_Effects : MonoBehaviour
{
	GameInfo_Player_Stats player_Stats;
	int wave_Damage;
	GameObject last_Hit;
	
	Rigidbody rigidbody_Wave;
	RaycastHit hit_Info;
	bool spawn_Delay;
	GameObject effect_Spawned;
	
	
	
	public void OnEnable()
	{
		player_Stats		= (GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent( typeof( GameInfo_Player_Stats ) );
		
		// Read once on enable, so later changes to damage_Amount do not reach this wave.
		wave_Damage			= player_Stats.damage_Amount;
	}
	
	
	
	public void Start()
	{
		rigidbody_Wave		= this.GetComponent<Rigidbody>();
	}
	

    public void OnTriggerEnter( Collider other )
    {
        // last_Hit remembers only the most recent enemy parent.
        if ( other.tag == "Enemy" && other.isTrigger == false && other.transform.parent.gameObject != last_Hit )
		{	
			last_Hit = other.transform.parent.gameObject;
			other.transform.gameObject.SendMessage("HazardDamage", "Water Water" + "|" + wave_Damage, SendMessageOptions.DontRequireReceiver);
			other.GetComponent<Rigidbody>().AddForce( new Vector3( 8.0f, 0.0f, 0.0f ), ForceMode.Impulse );
		}
		// HANDLE ELEMENT SPAWNERS
		else if ( other.tag == "Element_Spawner" )
		{
			other.transform.gameObject.SendMessage("HazardDamage", "Water Water" + "|" + wave_Damage, SendMessageOptions.DontRequireReceiver);
			other.GetComponent<Rigidbody>().AddForce( new Vector3( 8.0f, 0.0f, 0.0f ), ForceMode.Impulse );
		}
		// HANDLE "OTHER"
		else if ( other.isTrigger == false )
		{
			other.transform.gameObject.SendMessage("HazardDamage", "Water Water" + "|" + wave_Damage, SendMessageOptions.DontRequireReceiver);
		}
    }
	
	
	
	public void FixedUpdate()
	{
		// spawn_Delay allows one hit effect every 2 s, and each effect is destroyed after the same
		// 2 s.
		if ( rigidbody_Wave.SweepTest( new Vector3( 1,0,0 ), out hit_Info, 0.1f ) == true && spawn_Delay == false )
		{
			SpawnEffect( hit_Info.point );
		}
	}
	
	
	
	public void SpawnEffect( Vector3 position )
	{
		spawn_Delay		= true;
		effect_Spawned	= (GameObject) Instantiate( Resources.Load("Prefabs/Forms/Water/ParticleSystem_TidalWave_Hit"), position, Quaternion.identity );
		Destroy( effect_Spawned, 2.0f );
		Invoke( "EndSpawnDelay", 2.0f );
	}
	
	
	
	public void EndSpawnDelay()
	{
		spawn_Delay		= false;
	}
}
