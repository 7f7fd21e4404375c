/*
 * Base component for a tank. It holds speed, hp, damage and id, plus the factory that handed it
 * out, and Recycle returns its GameObject to that factory, so SetFactory must run first. The
 * static skill flags and percentages belong to the class, so every tank shares them.
 */
using UnityEngine;

public class ITank : MonoBehaviour
{
    public float speed;
    public float hp;
    public float damage;
    public int id;
    public bool is_speedup;
    public ITankFactory factroy;
    protected string orig_sprite_name;
    protected string[] explosion_sprite_name = { "explosion_tank_21", "explosion_tank_22", "explosion_tank_23", "explosion_tank_24", "explosion_tank_25" };

    public bool is_dead;
    public static bool[] skill = new bool[5];
    public static float damage_percent = 1.25f;
    public static float speedup_percent = 1.5f;

    //  With id,transform's parameter can be fixed
    public virtual void SetData(int id)
    {
    }

    public void SetFactory(ITankFactory factory)
    {
        factroy = factory;
    }

    /// <summary>
    /// The is_speedup flag stops boosts from stacking. Two calls still take speed 20 only to 60,
    /// and DownSpeed divides back to 20 just once.
    /// </summary>
    public void UpSpeed()
    {
        if (!is_speedup)
        {
            is_speedup = true;
            speed = speed * 3;
        }
    }

    public void DownSpeed()
    {
        if (is_speedup)
        {
            is_speedup = false;
            speed = speed / 3;
        }
    }

    public virtual void Recycle()
    {
        factroy.Recycle(gameObject);
    }
}
