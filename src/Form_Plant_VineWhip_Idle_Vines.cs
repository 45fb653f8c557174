/*
 * Spins its object by a fresh random amount every frame, 0 to 44 degrees per axis scaled by 20 and
 * frame time, so at most 880 degrees a second.
 */
using UnityEngine;

[System.Serializable]
public class Form_Plant_VineWhip_Idle_Vines : MonoBehaviour
{
    private bool is_Rotating;

    public virtual void Update()
    {
        if (!is_Rotating)
        {
            Rotate();
        }
    }

    public virtual void Rotate()
    {
        is_Rotating = true;
        transform.Rotate(new Vector3(UnityEngine.Random.Range(0, 45), UnityEngine.Random.Range(0, 45), UnityEngine.Random.Range(0, 45)) * Time.deltaTime * 20);
        is_Rotating = false;
    }
}
