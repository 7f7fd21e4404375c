/*
 * Car enemy that moves and steers every frame; against own cars, tanks or planes it turns toward
 * the target as it fires, and against other targets it fires without turning.
 */
using UnityEngine;

/// <summary>
/// Enemy Car 脚本
/// </summary>
public class EnemyCar : Enemy {
	void Start () {
		m_transform = transform;
		init_direction = m_transform.up;
	}	

	void Update () {
		MoveForward();
		RotateToUpdate();
		if (fire_timer <= fire_time_interval) {
			fire_timer += Time.deltaTime;
		}
	}

	public override void Attack(GameObject tank) {
		// 如果是己方车辆、坦克或飞机，直接旋转并开火
		if (tank.CompareTag("SelfCar") 
			|| tank.CompareTag("SelfTank") 
			|| tank.CompareTag("SelfPlane")) {
			RotateAndFire(tank);
		} else {
			Fire(tank);
		}
	}
}
