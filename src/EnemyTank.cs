/*
 * Enemy tank behaviour. Each frame it moves forward, and it steers along its path while moving or
 * turns in place when stopped. It advances its fire timer until the timer passes the interval.
 */
using UnityEngine;

public class EnemyTank : Enemy {

    private void Start()
    {
        m_transform = transform;
        init_direction = m_transform.up;
    }


    void Update()
    {
        MoveForward();
        if (is_moveforward)
            RotateToUpdate();
        else
            TurnToUpdate();
        if (fire_timer <= fire_time_interval)
            fire_timer += Time.deltaTime;
    }

    public override void Attack(GameObject tank)
    {
        // Bases make the tank turn, stop and fire. The player's own units make it move again and
        // fire while rotating. Other tags are ignored.
        if (tank.CompareTag("MainBase") || tank.CompareTag("NormalBase"))
        {
            TurnTo(tank.transform.localPosition);
            StopMoveForward();
            Fire(tank);
        }
        else if (tank.CompareTag("SelfMine")
            || tank.CompareTag("SelfCar")
            || tank.CompareTag("SelfTank")
            || tank.CompareTag("SelfPlane")
            )
        {
            StartMoveForward();
            RotateAndFire(tank);
        }
    }
}
