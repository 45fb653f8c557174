/*
 * Deals this form's damage once per target per attack. OnTriggerEnter sends "HazardDamage" with
 * "type|amount" from the shared stats, pushes the target with a force of 500 in the parent form's
 * facing direction, and spawns a hit effect that is destroyed after 3 s. Hit targets are kept in
 * last_Hit, and Update empties that list once is_Attacking turns false, so the next attack can hit
 * them again.
 */
using UnityEngine;

[System.Serializable]
public class Form_WaterArcane_SeaElemental_Attack : MonoBehaviour
{
    //Script var's:
    private GameInfo_Player_Stats player_Stats;
    private Form_WaterArcane_SeaElemental seaElemental;

    //Array var's:
    private UnityScript.Lang.Array last_Hit = new UnityScript.Lang.Array();
    private bool cleared_Array;

    //Effect var's:
    private GameObject effect_Hit;
    private GameObject effect_Created;

    void Start()
    {
        player_Stats = (GameInfo_Player_Stats)GameObject.Find("GameInfo_Scripts_Holder").GetComponent(typeof(GameInfo_Player_Stats));
        seaElemental = (Form_WaterArcane_SeaElemental)transform.GetComponentInParent(typeof(Form_WaterArcane_SeaElemental));

        effect_Hit = Resources.Load("Prefabs/Forms/Water/ParticleSystem_TidalWave_Hit") as GameObject;
        cleared_Array = false;
    }

    void Update()
    {
        // cleared_Array limits the clear to once per idle stretch, and every trigger entry sets it
        // back to false.
        if (!player_Stats.is_Attacking && !cleared_Array)
        {
            last_Hit.Clear();
            cleared_Array = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only non-trigger colliders with a Rigidbody that were not already hit this attack take
        // damage. With Start's values the message is "Arcane|40".
        if (!other.isTrigger && other.GetComponent<Rigidbody>() && !last_Hit.Contains(other.gameObject))
        {
            last_Hit.Add(other.gameObject);
            other.transform.gameObject.SendMessage("HazardDamage", player_Stats.damage_Type + "|" + player_Stats.damage_Amount, SendMessageOptions.DontRequireReceiver);

            if (seaElemental.direction_Toggle == 0) //FACING RIGHT
            {
                ((Rigidbody)other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(1, 0, 0) * 500);
            }

            else if (seaElemental.direction_Toggle == 1) //FACING LEFT
            {
                ((Rigidbody)other.GetComponent(typeof(Rigidbody))).AddForce(new Vector3(1, 0, 0) * -500);
            }

            effect_Created = Instantiate(effect_Hit, other.GetComponent(typeof(Collider)).transform.position, Quaternion.identity) as GameObject;
            Destroy(effect_Created, 3);
        }

        cleared_Array = false;
    }
}
