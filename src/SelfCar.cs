/*
 * Tank subclass whose attack chooses between firing straight away and turning first, based on
 * TankDetect's result for the two tags.
 */
using UnityEngine;

public class SelfCar : Tank
{
    bool is_dis_ok;

    public override bool Attack(GameObject target)
    {
        int detect_result = TankDetect.GetInstance().Dectect(gameObject.tag, target.tag);
        // A tank that keeps moving fires without looking at the result. Otherwise 1 means rotate
        // then fire, and any other value below int.MaxValue fires directly. int.MaxValue leaves
        // is_dis_ok at its previous value, so that value is returned.
        if (is_keepmoving)
        {
            is_dis_ok = Fire(target);
        }
        else if (detect_result == 1)
        {
            is_dis_ok = RotateAndFire(target);
        }
        else if (detect_result < int.MaxValue)
        {
            is_dis_ok = Fire(target);
        }
        return is_dis_ok;
    }

    public override void EnterAttackScope(GameObject target)
    {
    }

    public override void TargetLeaveAttackScope()
    {
        // A tank that keeps moving ignores a target leaving range; otherwise the base Tank
        // handling runs.
        if (is_keepmoving)
            return;
        base.TargetLeaveAttackScope();
    }
}
