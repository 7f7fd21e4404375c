/*
 * Pool factory for enemy tanks. GetTank reuses the last inactive tank in tank_list, or
 * instantiates one under EnemyPanel and adds it to ITankFactory.AllTankList, then reinitialises it
 * with the current tank_id. InitTankPath then picks a two-waypoint route from the spawn point and
 * the shared path_index. Start loads the prefab and panel. If CreateTank runs before Start, it
 * loads them itself through InitTheData.
 */
using UnityEngine;

public class EnemyTankFactory : EnemyFactory {

    private bool isInit = false;

    EnemyTank tank_script;

    GameObject tank_obj_temp;

    Vector3 orig_scale = new Vector3(1.0f, 1.0f, 1.0f);

    private void Start()
    {
        if (!init_flag)
        {
            game_panel = GameObject.Find("EnemyPanel");
            base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
        }
        enemy_prefab = Resources.Load("GameScene/Enemy/EnemyTank");
        isInit = true;
        
    }

    private void InitTheData() {
        if (!init_flag)
        {
            game_panel = GameObject.Find("EnemyPanel");
            base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
        }

        enemy_prefab = Resources.Load("GameScene/Enemy/EnemyTank");

    }

    private void InitTankPath()
    {
        // The shared cursor cycles 1, 2, 3, 0 with each tank: at 3 it resets to 0, otherwise it
        // increments. So successive tanks take different route rows; starting from 0, the next
        // four tanks use rows 1, 2, 3 and 0.
        if (path_index >= 3)
        {
            path_index = 0;
        }
        else
        {
            path_index++;
        }

        // Each spawn point 1 to 8 reads two waypoints from row path_index of its own
        // two-dimensional table. Any other pos_index adds none.
        switch (pos_index)
        {
            case 1:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path1[path_index,i]);
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path2[path_index, i]);
                }
                break;
            case 3:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path3[path_index, i]);
                }
                break;
            case 4:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path4[path_index, i]);
                }
                break;

            case 5:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path5[path_index, i]);
                }
                break;

            case 6:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path6[path_index, i]);
                }
                break;

            case 7:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path7[path_index, i]);
                }
                break;

            case 8:
                for (int i = 0; i < 2; i++)
                {
                    tank_script.AddPathPoint(EnemyRoad.tank_path8[path_index, i]);
                }
                break;
        }
    }


    /// <summary>
    /// Takes the last list entry first. ClearPath runs before InitTankPath so a reused tank drops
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
        tank_script = tank_obj.GetComponent<EnemyTank>();
        tank_script.SetFactory(this);
        tank_script.Init();
        tank_script.SetData(tank_id);
        tank_script.ClearPath();
        InitTankPath();
        return tank_obj;
    }

    public override GameObject CreateTank()
    {
        if (!isInit) {
            InitTheData();
        }
        tank_obj_temp=(GameObject)Instantiate(enemy_prefab);
        // Tanks join AllTankList only when first instantiated. Reuse through GetTank does not add
        // them again.
        ITankFactory.AllTankList.Add(tank_obj_temp);    //新生成的坦克加入总列表中
        tank_obj_temp.transform.parent = game_panel.transform;
        tank_obj_temp.transform.localScale = orig_scale;
        return tank_obj_temp;
    }
}
