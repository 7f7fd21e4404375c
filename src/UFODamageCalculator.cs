/*
 * Holds a UFO's hp, set by UFO.SetData. CalculateHp subtracts each hit, and at 0 or below it calls
 * Recycle on the UFO component of the same GameObject, which pools it and drops money.
 */
using UnityEngine;

public class UFODamageCalculator : MonoBehaviour
{
    public int id;
    public float hp;
    Transform m_transform;

    void Start()
    {
        m_transform = transform;
    }

    public void CalculateHp(float damage, int id)
    {
        hp -= damage;
        if (hp <= 0)
        {
            Recycle();  
        }

    }

    void Recycle()
    {
        UFO script = m_transform.GetComponent<UFO>();
        script.Recycle();
    }
}
