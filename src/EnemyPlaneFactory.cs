/*
 * Pool factory for enemy planes. GetTank reuses the last inactive plane in tank_list, or
 * instantiates one under EnemyPanel, and reinitialises it with the current tank_id. It then gives
 * the plane the route for the pos_index stored by LanuchEnemy. Start loads the prefab and panel.
 * If CreateTank runs before Start, it loads them itself through InitTheData.
 */
using UnityEngine;

public class EnemyPlaneFactory : EnemyFactory {

    /// <summary>
    /// True once Start has loaded the prefab; CreateTank checks it.
    /// </summary>
    private bool isInit = false;

    EnemyPlane tank_script;

    GameObject tank_obj_temp;

    Vector3 orig_scale = new Vector3(1.0f, 1.0f, 1.0f);

    private void Start()
    {
        if (!init_flag)
        {
            game_panel = GameObject.Find("EnemyPanel");
            base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
        }
        enemy_prefab = Resources.Load("GameScene/Enemy/EnemyPlane");
        isInit = true;
    }

    private void InitTheData() {

        if (!init_flag)
        {
            game_panel = GameObject.Find("EnemyPanel");
            base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
        }
        enemy_prefab = Resources.Load("GameScene/Enemy/EnemyPlane");
    }

    /// <summary>
    /// Each spawn point 1 to 8 has its own route with the listed number of waypoints. Any other
    /// pos_index adds none.
    /// </summary>
    private void InitPlanePath()
    {
        switch (pos_index)
        {
            case 1:
                for (int i = 0; i < 14; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path1[i]);
                }
                break;
            case 2:
                for (int i = 0; i < 10; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path2[i]);
                }
                break;
            case 3:
                for (int i = 0; i < 6; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path3[i]);
                }
                break;
            case 4:
                for (int i = 0; i < 10; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path4[i]);
                }
                break;
            case 5:
                for (int i = 0; i < 14; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path5[i]);
                }
                break;

            case 6:
                for (int i = 0; i < 10; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path6[i]);
                }
                break;
            case 7:
                for (int i = 0; i < 6; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path7[i]);
                }
                break;

            case 8:
                for (int i = 0; i < 10; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.plane_path8[i]);
                }
                break;
        }
    }

    /// <summary>
    /// Takes the last list entry first. ClearPath runs before InitPlanePath so a reused plane drops
    /// its previous route.
    /// </summary>
    public override GameObject GetTank()
    {
        if (tank_list.Count > 0)
        {
            tank_obj = tank_list[tank_list.Count - 1];
            tank_list.RemoveAt(tank_list.Count - 1);
            tank_obj.SetActive(true);
        }
        else
        {
            tank_obj = CreateTank();
        }
        tank_script = tank_obj.GetComponent<EnemyPlane>();
        tank_script.SetFactory(this);
        tank_script.Init();
        tank_script.SetData(tank_id);
        tank_script.ClearPath();
        InitPlanePath();
        return tank_obj;
    }

    public override GameObject CreateTank()
    {
        if (!isInit) {
            InitTheData();
        }
        // Unlike EnemyTankFactory, new planes are not added to ITankFactory.AllTankList.
        tank_obj_temp = (GameObject)Instantiate(enemy_prefab);
        tank_obj_temp.transform.parent = game_panel.transform;
        tank_obj_temp.transform.localScale = orig_scale;
        return tank_obj_temp;
    }
}
