/*
 * Drives a rock hazard that deals damage scaled by its size and the game difficulty when it hits a
 * solid collider. Hits also play a ground-hit effect and shake the camera, at most once per
 * second. Hitting the player or a player projectile, receiving HazardDamage, or living 10 seconds
 * destroys the rock. OnDestroy then detaches the break effect so it can play out after the rock is
 * gone.
 */
using System.Collections;
using UnityEngine;

public class Hazard_Rock : MonoBehaviour
{
    private GameObject gameinfo_Scripts_Holder;
    private GameInfo_Player_Stats player_Stats;

    private GameObject camera_Main;

    private Transform particle_System;
    private Transform particle_System_Destroyed;

    private bool cooldown_Camera_Shake;

    void Start()
    {
        gameinfo_Scripts_Holder = GameObject.Find("GameInfo_Scripts_Holder");
        player_Stats = gameinfo_Scripts_Holder.GetComponent(typeof(GameInfo_Player_Stats)) as GameInfo_Player_Stats;

        camera_Main = GameObject.FindGameObjectWithTag("MainCamera");

        particle_System = transform.FindChild("Particle_System_Ground_Hit");
        particle_System_Destroyed = transform.FindChild("Particle_System_Break");

        // Break particles scale with the rock, e.g. an x scale of 3 gives a start size of 2.
        particle_System_Destroyed.GetComponent<ParticleSystem>().startSize = transform.localScale.x / 1.5f;

        Destroy(gameObject, 10);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.collider.isTrigger == false)
        {
            // Damage is 10 × x scale × difficulty, e.g. scale 1.5 at difficulty 2 gives "Rock|30".
            // Any object with a HazardDamage receiver gets it, so another rock hit this way is
            // destroyed too.
            other.gameObject.SendMessage("HazardDamage", "Rock|" + (10 * transform.localScale.x * player_Stats.game_Difficulty), SendMessageOptions.DontRequireReceiver);

            if (other.gameObject.tag == "Player")
            {
                // A player hit is also reported to GameInfo_Scripts_Holder, in a string whose
                // separator has spaces around the bar.
                gameinfo_Scripts_Holder.SendMessage("DamageSolver", "Rock | " + (10 * transform.localScale.x * player_Stats.game_Difficulty).ToString(), SendMessageOptions.DontRequireReceiver);

                Destroy(gameObject);
            }

            else if (other.gameObject.tag == "Projectile_Player")
                Destroy(gameObject);
        }

        // This runs for trigger hits as well, and only while no shake is cooling down.
        if (cooldown_Camera_Shake == false)
        {
            particle_System.transform.position = other.contacts[0].point;

            StartCoroutine(CameraShake());
        }
    }

    public void HazardDamage(string damage_Info)
    {
        Destroy(gameObject);
    }

    IEnumerator CameraShake()
    {
        cooldown_Camera_Shake = true;

        GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.0f);
        GetComponent<AudioSource>().Play();

        particle_System.GetComponent<ParticleSystem>().Play();

        camera_Main.SendMessage("CameraShake", 0.5f);

        yield return new WaitForSeconds(1f);

        cooldown_Camera_Shake = false;
    }

    void OnDestroy()
    {
        // Unparenting keeps the break effect alive after this object is removed, and it is cleaned
        // up two seconds later.
        particle_System_Destroyed.parent = null;

        particle_System_Destroyed.GetComponent<AudioSource>().enabled = true;

        particle_System_Destroyed.GetComponent<AudioSource>().pitch = Random.Range(0.7f, 1.2f);
        particle_System_Destroyed.GetComponent<AudioSource>().Play();

        particle_System_Destroyed.GetComponent<ParticleSystem>().Play();

        Destroy(particle_System_Destroyed.gameObject, 2);
    }
}
