/*
 * Runs a steam jet on a repeating cycle: Update starts Attack whenever no cycle is running. Each
 * cycle is 1 second of active steam followed by 1 to 2 seconds of rest. While the jet is active,
 * non-trigger colliders inside its trigger take water damage at most once per half second.
 */
using System.Collections;
using UnityEngine;

public class Hazard_Steam_Jet : MonoBehaviour
{
    private GameObject gameinfo_Scripts_Holder;
    private GameInfo_Player_Stats player_Stats;

    private Transform particle_System;

    private bool can_Attack;
    private bool is_Attacking;
    private bool cooldown_Running;

    void Start()
    {
        gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");

        // Without the holder, player_Stats stays null and the jet never deals damage.
        if (gameinfo_Scripts_Holder != null)
            player_Stats = gameinfo_Scripts_Holder.GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;
        
        particle_System = transform.FindChild("Particle_System_Steam");
    }

    void Update()
    {
        if (cooldown_Running == false)
            StartCoroutine(Attack());
    }

    IEnumerator Attack()
    {
        cooldown_Running = true;
        can_Attack = true;

        particle_System.GetComponent<ParticleSystem>().Play();

        GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.3f);
        GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1f);

        can_Attack = false;

        yield return new WaitForSeconds(Random.Range(1f, 2f));

        cooldown_Running = false;
    }

    IEnumerator OnTriggerStay(Collider other)
    {
        // is_Attacking is shared by all colliders, so only one hit lands per 0.5 s window across
        // everything inside the trigger.
        if (other.isTrigger == false && can_Attack == true && is_Attacking == false && player_Stats != null)
        {
            is_Attacking = true;

            // Damage is 10 × difficulty, e.g. "Water|20" at difficulty 2.
            other.gameObject.SendMessage("HazardDamage", "Water|" + (10 * player_Stats.game_Difficulty), SendMessageOptions.DontRequireReceiver);

            if (other.gameObject.tag == "Player")
                gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Water | " + (10 * player_Stats.game_Difficulty).ToString(), SendMessageOptions.DontRequireReceiver);

            yield return new WaitForSeconds(0.5f);

            is_Attacking = false;
        }
    }
}
