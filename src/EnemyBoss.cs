/*
 * Boss enemy that stops and turns in place to face a target before firing, and otherwise turns
 * while moving; its health bar follows at a fixed offset and is hidden on recycle.
 */
using UnityEngine;

/// <summary>
/// Enemy Boss 脚本
/// </summary>
public class EnemyBoss : Enemy {
	// 飘血头部背景
	public GameObject blood_obj;

	void Start () {
		m_transform = transform;
		init_direction = m_transform.up;
	}
	
	void Update () {
		MoveForward();
		if (is_moveforward) {
			RotateToUpdate();
		} else {
			TurnToUpdate();
		}
		// The timer grows only to about one frame past the interval, which is all Fire checks.
		if (fire_timer <= fire_time_interval) {
			fire_timer += Time.deltaTime;
		}
	}

	public override void MoveForward() {
		base.MoveForward();
		blood_obj.transform.localPosition = m_transform.localPosition + new Vector3(-30f, 75f, 0f);
	}

	public override void SetData(int id) {
		base.SetData(id);
		m_transform.GetComponent<DamageCalculator>().ShowBlood();
		blood_obj.SetActive(true);
	}

	public override void Attack(GameObject tank) {
		TurnTo(tank.transform.localPosition);
		StopMoveForward();
		Fire(tank);
	}

	public override void TargetLeaveAttackScope(GameObject target) {
		StartMoveForward();
		TurnTo(main_base.transform.localPosition);
	}

	public override void Recycle() {
		base.Recycle();

		blood_obj.SetActive(false);
	}
}
