/*
 * Keeps a destructible spawner that starts at 50 health and loses the player's current damage
 * amount on each accepted hit. When health reaches zero it leaves an Element_Fire pickup one unit
 * above, plus a destruction particle effect and a sound effect, then destroys itself.
 */
using UnityEngine;

[System.Serializable] public class Element_Spawner_Fire : MonoBehaviour {
    private GameObject gameinfo_Scripts_Holder;
    private GameInfo_Player_Stats player_Stats;
    private GameInfo_Player_Dmg_Calc player_Dmg_Calc;

    public float health;
    private GameObject element;
    private GameObject element_Spawned;
    private bool is_Taking_Damage;
    private string collision_Last_Touched;
    private GameObject effect_Destroyed;
    private GameObject effect_Sound;

    public virtual void Start() {
        gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
        player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        player_Dmg_Calc = (GameInfo_Player_Dmg_Calc)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Dmg_Calc));
        // The prefab is loaded by path from Resources and must sit under
        // Resources/Prefabs/Elements.
        element = (GameObject)Resources.Load ("Prefabs/Elements/Element_Fire");
        health = 50;
    }

    public virtual void Update() {
        // Health is checked each frame, so the spawner is removed on the Update after the hit that
        // takes it to zero or below.
        if(health <= 0) {
            element_Spawned = (GameObject)Instantiate(element, transform.position + new Vector3(0, 1, 0), Quaternion.identity);
            // GenerateStats is sent before the new element's Start runs; without a receiver
            // option, Unity reports an error if nothing handles it.
            element_Spawned.SendMessage("GenerateStats");
            effect_Destroyed = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/Particle_System_Enemy_Destroyed"), transform.position, Quaternion.identity);
            effect_Destroyed.SendMessage("ParticleSystemLoop", element_Spawned.name, SendMessageOptions.DontRequireReceiver);
            effect_Sound = (GameObject)Instantiate(Resources.Load("Prefabs/Effects/Effect_Sound_Spawner"), transform.position, Quaternion.identity);
            effect_Sound.SendMessage("PlaySound", "Element Spawner", SendMessageOptions.DontRequireReceiver);
            Destroy(gameObject);
        }
    }

    public virtual void HazardDamage ( string damage_Info  ){
        // Only tags containing "Status" are ignored; any other tag, with or without "Player",
        // subtracts player_Stats.damage_Amount. The tint is health / 100 in each channel: 50
        // health gives mid grey, 20 gives 0.2.
        if(damage_Info.Contains("Status") == false && damage_Info.Contains("Player") == false)  {
            health -= player_Stats.damage_Amount;
            gameObject.GetComponent<Renderer>().material.color = new Color(health / 100, health / 100, health / 100);
        }
        else if(damage_Info.Contains("Player") == true)  {
            if(damage_Info.Contains("Status") == true) {
                return;
            }
            health -= player_Stats.damage_Amount;
            gameObject.GetComponent<Renderer>().material.color = new Color(health / 100, health / 100, health / 100);
        }
    }
}
