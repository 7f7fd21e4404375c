/*
 * Base class for the enemy pools. Subclasses supply CreateTank and GetTank. LanuchEnemy places a
 * pooled enemy at a jittered point around an EnemyRoad spawn position, faces it toward the main
 * base and starts it moving. Init fills tank_list with max_count inactive instances. Recycle
 * deactivates an enemy and puts it back on the list for reuse.
 */
using UnityEngine;
using System;

public class EnemyFactory : ITankFactory{

    /// <summary>
    /// Shared by all factory subclasses. Their Start and InitTheData look up the panel and base
    /// position only while it is false.
    /// </summary>
    public static bool init_flag = false;

    public GameObject game_panel;
    public Vector3 base_pos;

    public GameObject tank_obj;
    public UnityEngine.Object enemy_prefab;

    public int pos_index;
    /// <summary>
    /// Static, so every factory shares one path cursor. EnemyTankFactory advances it for each tank.
    /// </summary>
    public static int path_index = 0;

    public Vector3 GetLocalPosition(Vector3 v) {
        return game_panel.transform.InverseTransformPoint(v);
    }

    /// <summary>
    /// The jitter depends on pos_index. Odd points get -100 to 99 on both axes, points 2 and 6 get
    /// -100 to 99 on x and -50 to 49 on y, and other even points get -50 to 49 on x and -100 to 99
    /// on y. Integer Random.Range excludes its maximum.
    /// </summary>
    public Vector3 GetInitPoint(Vector3 v) {
        Vector3 pos = v;
        int rand_x, rand_y;
        if (pos_index % 2 != 0) {
            rand_x = UnityEngine.Random.Range(-100, 100);
            rand_y = UnityEngine.Random.Range(-100, 100);
        } else if (pos_index == 2 || pos_index == 6) {
            rand_x = UnityEngine.Random.Range(-100, 100);
            rand_y = UnityEngine.Random.Range(-50, 50);
        } else {
            rand_x = UnityEngine.Random.Range(-50, 50);
            rand_y = UnityEngine.Random.Range(-100, 100);
        }
        pos.x += rand_x;
        pos.y += rand_y;
        return pos;
    }

    /// <summary>
    /// The direction toward base_pos is flattened to z = 0 and normalised, then used as the enemy's
    /// up vector.
    /// </summary>
    public Vector3 GetInitDirection(Vector3 pos) {
        Vector3 direction = base_pos - pos;
        direction.z = 0;
        direction = direction.normalized;
        return direction;
    }

    //刷新出敌人
    //pos_index 起始节点
    //force_full_route true 强制一次性走完整个路线
    public void LanuchEnemy(int pos_index, bool force_full_route = false) {
        // pos_index is stored before GetTank so the subclass path setup reads this launch's point.
        // Points 1 to 8 map to spawn entries 0 to 7, and a forced full route uses entry 8.
        this.pos_index = pos_index;
        int spawn_index;
        if (force_full_route)
        {
            spawn_index = 8;
        }
        else
        {
            spawn_index = pos_index - 1;
        }
        Vector3 NewPosition = GetInitPoint(EnemyRoad.enemy_factory_pos[spawn_index]);

        Vector3 NewDirection = GetInitDirection(NewPosition);
        GameObject temp_go = GetTank();
        //设置敌人程序直接走完路线
        if (force_full_route)
        {
            // A forced full route replaces the path the subclass assigned with the first 8 points
            // of car_path0.
            Enemy enemy_script = temp_go.GetComponent<Enemy>();
            enemy_script.ClearPath();
            for (int i = 0; i < 8; i++)
            {
                enemy_script.AddPathPoint(EnemyRoad.car_path0[i]);
            }
        }
        // The position is applied after GetTank, so an enemy reused from the list is moved here as
        // well.
        temp_go.transform.localPosition = NewPosition;
        temp_go.transform.up = NewDirection;
        // Boss health bars are placed at the same point as the boss.
        if (temp_go.tag == "EnemyBoss") {
            temp_go.GetComponent<EnemyBoss>().blood_obj.transform.localPosition = NewPosition;
        }
        temp_go.GetComponent<Enemy>().StartMoveByGuidPoint();
    }

    public override void Init()
    {
        for (int i = 0; i < max_count; i++)
        {
            GameObject temp_go = CreateTank();
            temp_go.SetActive(false);
            tank_list.Add(temp_go);
        }
    }

    /// <summary>
    /// Deactivating before adding lets CalEnemyLeft stop counting this enemy and GetTank reactivate
    /// it later.
    /// </summary>
    public override void Recycle(GameObject tank_obj_temp)
    {
        tank_obj_temp.SetActive(false);
        tank_list.Add(tank_obj_temp);
    }

    public override void SetFactory(int id) {
        tank_id = id;
    }

    public override GameObject GetTank()
    {
        return null;
    }

    public virtual GameObject CreateTank()
    {
        return null;
    }
}
