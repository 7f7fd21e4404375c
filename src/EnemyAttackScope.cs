/*
 * Collects attackable targets for one Enemy, ranked by TankDetect.Dectect, where a lower level is
 * preferred and int.MaxValue means not attackable. While any target is listed, DealTank runs every
 * 0.1 s and passes the current target to Attack; once the list is empty it calls CanNotSeeTank and
 * stops. Enemy.LastFrame calls ClearTarget when the enemy dies.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Enemy 攻击范围脚本
/// </summary>
public class EnemyAttackScope : MonoBehaviour {
	// tank
	public GameObject Tank;
	private Enemy tank_body;
	private string mytag;

	// 一个优先级最高的目标
	private GameObject target;
	// 目标列表
	private List<GameObject> target_list = new List<GameObject>();
	// 目标的优先级
	public int target_level = int.MaxValue;
	// 目标的优先级 临时变量
	private int attack_level;
	// 目标的优先级 临时变量
	private int best_level;
	private int best_index;
	private int level;
	private GameObject target_obj_temp;


	// Use this for initialization
	void Start () {
		if (null == Tank) {
			Debug.LogError("Error null Tank Enemy");
		}
		//get tag
		mytag = Tank.tag;
		tank_body = Tank.GetComponent<Enemy>();
		// Registers this scope so the enemy's death can clear it.
		tank_body.SetAttackScrope(this);
	}

	void OnTriggerEnter (Collider other) {
		if (null == other.gameObject) {
			return;
		}
		attack_level = TankDetect.GetInstance().Dectect(mytag, other.tag);
		// 如果是可以攻击的目标
		if (attack_level < int.MaxValue) {
			target_list.Add(other.gameObject);
			// A newcomer replaces the target only when its level is strictly better than
			// target_level.
			if (attack_level < target_level) {
				target_level = attack_level;
				target = other.gameObject;
			}
			if (!IsInvoking("DealTank")) {
				InvokeRepeating("DealTank", 0, 0.1f);
			}
		}
	}

	void OnTriggerExit (Collider other) {
		// 如果在列表中存在
		if (target_list.Contains(other.gameObject)) {
			target_list.Remove(other.gameObject);
			// 如果攻击范围内没有其他角色，则清空目标
			if (target_list.Count == 0) {
				target = null;
				target_level = int.MaxValue;
				tank_body.CanNotSeeTank();
				CancelInvoke("DealTank");
				return;
			} else {
				SetTargetInList();
			}
		}
	}

	// 处理坦克进入的方法
	void DealTank () {
		// 开始攻击
		if (null == target || !target.activeSelf || !target.collider.enabled) {
			if (target_list.Count == 0) {
				target_level = int.MaxValue;
				tank_body.CanNotSeeTank();
				CancelInvoke("DealTank");
				return;
			} else {
				// After reselection the recursion either attacks the new live target or, if every
				// entry was stale, reaches the empty branch and stops.
				SetTargetInList();
				DealTank();
			}
		} else {
			tank_body.Attack(target);
		}
	}

	// 当invisible时，也清空
	public void ClearTarget() {
		target = null;
		target_list.Clear();
		target_level = int.MaxValue;
		CancelInvoke("DealTank");
	}

	// 重新设置目标
	private void SetTargetInList() {
		best_level = int.MaxValue;
		target = null;
		//get the target with max level
		int i = 0;
		while (i < target_list.Count) {
			target_obj_temp = target_list[i];
			// Stale entries are removed without advancing i, because the list shifts down.
			if (null == target_obj_temp || !target_obj_temp.activeSelf || !target_obj_temp.collider.enabled) {
				//remove 
				target_list.Remove(target_obj_temp);
				continue;
			}
			level = TankDetect.GetInstance().Dectect(mytag, target_obj_temp.tag);
			if (level < best_level) {
				best_level = level;
				best_index = i;
			}
			i++;
		}
		// best_index is only read when a live item remains, and that item set best_index during this pass.
		if (target_list.Count > 0) {
			target = target_list[best_index];
		}
	}
}
