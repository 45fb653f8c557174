/*
 * A trap laid by the thorn-trap form lasts seven seconds, slows bodies inside it and damages them
 * at most once per second, using the damage the form had when the trap appeared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Form_Plant_ThornTrap_Attack : MonoBehaviour
{
    private GameInfo_Player_Stats player_Stats;
    private int trap_Damage;
    private bool is_Attacking;
    private int player_Speed_Original;
    private AudioSource sound_Source;

    public virtual void OnEnable()
    {
        player_Stats = ((GameInfo_Player_Stats) GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats)));
        // OnEnable runs before Start, so the damage is copied from the shared stats at spawn and
        // later form changes do not alter it.
        trap_Damage = player_Stats.damage_Amount;
    }

    public virtual void Start()
    {
        Destroy(gameObject, 7);
        sound_Source = GetComponent<AudioSource>();
        sound_Source.pitch = Random.Range(0.6f, 1.2f);
        sound_Source.Play();
        player_Speed_Original = player_Stats.speed;
        transform.Rotate(new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f)));
    }

    public virtual void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs each physics step, so velocity shrinks 10% per step, 10 → 9 → 8.1;
        // bodies named with Boss are not slowed but are still damaged.
        if (!other.isTrigger && other.GetComponent(typeof(Rigidbody)) && (other.tag) != "Player" && (!(other.name.Contains("Boss"))))
        {
            ((Rigidbody) other.GetComponent(typeof(Rigidbody))).velocity = ((Rigidbody) other.GetComponent(typeof(Rigidbody))).velocity * 0.9f;
        }
        // is_Attacking is shared across all colliders, so during the one-second wait no other body
        // is hit either.
        if (!is_Attacking && !other.isTrigger && other.GetComponent(typeof(Rigidbody)) && (other.tag) != "Player")
        {
            StartCoroutine_Auto(Attack(other.gameObject));
        }
    }

    public virtual IEnumerator Attack(GameObject target)
    {
        is_Attacking = true;
        // With the thorn-trap form's damage this sends "Plant Plant|2".
        target.SendMessage("HazardDamage", ("Plant Plant" + "|") + trap_Damage, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1);
        is_Attacking = false;
    }
}
