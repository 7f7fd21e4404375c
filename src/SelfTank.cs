/*
 * A tank that fires while rejoining its path, turns toward the target when TankDetect reports 1,
 * fires in place for other results below 20, and otherwise returns its previous result.
 */
using UnityEngine;

public class SelfTank : Tank {

	private bool is_dis_ok;

	public override bool Attack(GameObject target)
	{
		int distect_result = TankDetect.GetInstance ().Dectect (gameObject.tag, target.tag);
		if (is_keepmoving) {
			is_dis_ok = Fire(target);
		}
		else if(distect_result == 1)
		{
			is_dis_ok = RotateAndFire(target);
		}
		else if(distect_result < 20)
		{
			is_dis_ok = Fire(target);
		}

		return is_dis_ok;
	}

	public override void TargetLeaveAttackScope()
	{
		if (is_keepmoving) {
			return;
		}
		
		base.TargetLeaveAttackScope ();
	}

	public override void MoveForward ()
	{
		base.MoveForward ();
	}
}
