/*
 * Enemy plane behaviour. Each frame it moves forward, steers along its path and advances the fire
 * timer until the timer passes fire_time_interval. SetData resizes shielded planes by their enemy
 * group. Attack turns toward the player's own units before firing and fires directly at other
 * targets.
 */
using UnityEngine;

public class EnemyPlane : Enemy {


    private int group_id;

    private void Start()
    {
        m_transform = transform;
        init_direction = m_transform.up;
    }

    void Update()
    {
        MoveForward();
        RotateToUpdate();
        // The timer stops growing once it passes the interval.
        if (fire_timer <= fire_time_interval)
            fire_timer += Time.deltaTime;
    }


    public override void SetData(int id)
    {
        base.SetData(id);
        // Group resizing applies only when protect_percent is non-zero. Groups 30 and 31 scale the
        // sprite and shield radius by 0.65 and 0.8, while group 32 resets the sprite scale to 1.
        if (protect_percent != 0.0f)
        {
            group_id = EnemyData.Instance.GetGroupByID(id);

            switch (group_id)
            {
                case 30:
                    obj.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
                    shield_collider.radius = shield_collider.radius * 0.65f;
                    break;
                case 31:
                    obj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
                    shield_collider.radius = shield_collider.radius * 0.8f;
                    break;
                case 32:
                    obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    break;
            }
        }
    }

    public override void Attack(GameObject tank)
    {
        if (tank.CompareTag("SelfCar") 
            || tank.CompareTag("SelfMine")
            || tank.CompareTag("SelfTank")
            || tank.CompareTag("SelfPlane")
            )
            RotateAndFire(tank);
        else
            Fire(tank);
    }
}
