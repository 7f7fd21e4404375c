/*
 * Pools a fixed number of player units, launches them along a drawn path, and rebuilds destroyed
 * ones on a timer. On the first call, LanuchTank runs Init, which reads the unit count and rebuild
 * time for tank_id and pre-creates that many inactive units. ProduceTank then releases one unit
 * from the factory's position every 2 seconds. Later calls only hand the new path to units that
 * are already active. Recycle queues a destroyed unit, and Update fills the slider over the
 * rebuild time and revives one queued unit each time that time elapses. DestoryAllTank and
 * DisappearAllTank empty the pool and return the factory to its first-launch state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TankFactory : ITankFactory
{
    /// <summary>
    /// Counts the units ProduceTank has released since the last reset; reaching max_count stops the
    /// repeating call.
    /// </summary>
    int cur_tank_count = 0;
    List<Vector3> path;
    /// <summary>
    /// Boundary into tank_list. GetTank hands out entries from the end downward, so every entry at
    /// or above this index has already been handed out.
    /// </summary>
    int unuse_tank_count;
    /// <summary>
    /// Destroyed units waiting to be rebuilt, kept in the order they were recycled. Its count
    /// drives both the label and the slider.
    /// </summary>
    Queue recycle_tank = new Queue();
    Transform game_panel;    
    Transform carnum_lb_transform;
    Transform carnum_pb_transform;
    UISlider carnum_pb;
    UILabel carnum_lb;
    float count_time;
    bool first_lanuch = true;
    protected string prefab_path = "GameScene/SelfTank/SelfCar";


    void Start()
    {
        game_panel = GameObject.Find("SelfPanel").transform;

        // A factory whose parent is tagged MainBase configures itself with 110 plus the stored
        // status value. A status of 1 gives id 111, which GetPrefabPath maps to the land car
        // prefab.
        if (transform.parent.CompareTag("MainBase"))
        {
            int tankid = TankStatusInfor.Instance.getTankStatus(1, 1);
            SetFactory(110+tankid);
        }
    }
    /// <summary>
    /// lanuch tank through path 
    /// </summary>
    /// <param name="pathlist"></param>
    public void LanuchTank(List<Vector3> pathlist)
    {
        // Launching is refused while max_count is zero. Init reads max_count again from the table,
        // but it only runs after this check, so max_count must already be non-zero before the
        // first launch.
        if (max_count == 0)
        {
            Debug.LogError(max_count.ToString());
            Debug.LogError("you have not set tank_id an max_count");
            return;
        }

        path = pathlist;

        if (first_lanuch)
        {
            Init();
            first_lanuch = false;
            FirstLanuch();
        }
        else
        {
            SecLanuch();
        }           
    }

    void FirstLanuch()
    {
        InvokeRepeating("ProduceTank", 0.1f, 2f);
    }

    void ProduceTank()
    {
        // The call cancels itself once max_count units are out. With 3 units, units leave at about
        // 0.1, 2.1 and 4.1 seconds, and the call at 6.1 seconds cancels.
        if (cur_tank_count >= max_count)
        {
            CancelInvoke("ProduceTank");
            return;
        }

        // GetTank returns null when the pool is used up. This line is reached only while
        // cur_tank_count is below max_count, which matches the pool size Init built.
        GameObject curtank = GetTank();
        curtank.SetActive(true);
        curtank.transform.position = this.transform.position;
        curtank.GetComponent<Tank>().creat(path,curtank.transform.position);


        cur_tank_count++;

    }

    void SecLanuch()
    {
        // Only active units switch to the new path. Units waiting in recycle_tank pick it up when
        // Resurgence revives them, because the path field always holds the latest list.
        for (int i = 0; i < tank_list.Count; i++)
        {
            if (tank_list[i].activeSelf)
            {
                tank_list[ i].GetComponent<Tank>().creat(path, tank_list[ i].transform.position);
            }
        }
    }


    public override void Recycle(GameObject tank_obj)
    {
        // Resetting the position here means a revived unit starts again from the factory.
        tank_obj.transform.position = this.transform.position;/*别的地方要用这个函数，可能会重新设置tank的坐标*/
        tank_obj.SetActive(false);
        recycle_tank.Enqueue(tank_obj);

        // The label shows units still available, e.g. 5 units with 2 queued shows 3.
        carnum_lb.text = (max_count - recycle_tank.Count).ToString();
        carnum_pb_transform.gameObject.SetActive(true);
    }

    void Update()
    {
        if (recycle_tank.Count != 0)
        {
            // The timer advances only while something is queued. With a 4-second rebuild time, the
            // slider shows 0.25 after 1 second. Each queued unit waits one full rebuild time in
            // turn, because the timer resets after every revival.
            if(count_time<tank_rebuild_time)
            {
                count_time += Time.deltaTime;
                carnum_pb.value = count_time / tank_rebuild_time;
            }
            else
            {
                Resurgence();
                count_time = 0;
            }
                
        }
    }


    void Resurgence()
    {
        if (recycle_tank.Count <= 0)
            return;
        GameObject next_tank = (GameObject)recycle_tank.Dequeue();
        next_tank.SetActive(true);
        // The unit's data is reapplied for tank_id before it is given the path again.
        next_tank.GetComponent<Tank>().SetData(tank_id);
        next_tank.GetComponent<Tank>().creat(path, next_tank.transform.position);
        carnum_lb.text = (max_count - recycle_tank.Count).ToString();
        // The slider is hidden once nothing remains to rebuild.
        if (recycle_tank.Count == 0)
            carnum_pb_transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// set tank_id from tabledata and max_count and init tank list
    /// 
    /// must call after set   tank_id  
    /// </summary>
    public override void Init()
    {
        max_count = TankData.Instance.GetAttackTankNumById(tank_id);
        tank_rebuild_time = TankData.Instance.GetAttackTankRebuildTime(tank_id);

        // The child lookups happen once. The label is the factory's first child, and the slider is
        // the label's first child.
        if(null == carnum_lb_transform)
        {
            carnum_lb_transform = transform.GetChild(0);
            carnum_lb = carnum_lb_transform.GetComponent<UILabel>();
            carnum_pb_transform = carnum_lb_transform.GetChild(0);
            carnum_pb = carnum_pb_transform.GetComponent<UISlider>();
        }

        carnum_lb.text = max_count.ToString();
        carnum_pb_transform.gameObject.SetActive(false);
        count_time = 0;

        this.unuse_tank_count = this.max_count;

        // Each Init appends max_count new units to tank_list. Both clearing methods empty the list
        // and set first_lanuch again, so the next launch builds the pool from scratch.
        for (int i = 0; i < max_count; i++)
        {
            GameObject tank = CreateTank();
            tank.SetActive(false);
            tank_list.Add(tank);
        }

    }

    /// <summary>
    /// get tank and active it if it is not actived
    /// </summary>
    /// <returns></returns>
    public override GameObject GetTank()
    {
        if (unuse_tank_count > 0)
        {
            // Units are handed out from the end of the list, so the last one created leaves first.
            GameObject getGameObj = tank_list[unuse_tank_count - 1];
            unuse_tank_count--;
            getGameObj.SetActive(true);
            getGameObj.GetComponent<Tank>().SetData(tank_id);
            return getGameObj;
        }

        Debug.Log("not enough tank in list");
        return null;
    }


    GameObject CreateTank()
    {
        // The prefab path is chosen from tank_id before loading. An id outside every range keeps
        // whatever path was set before.
        GetPrefabPath();

        GameObject tank = (GameObject)Instantiate(Resources.Load(prefab_path)); 
        // Each unit is also registered in the shared AllTankList.
        ITankFactory.AllTankList.Add(tank);
        if (null == game_panel)
        {
            game_panel = GameObject.Find("SelfPanel").transform;
        }
        tank.transform.parent = game_panel;
        tank.transform.localScale = new Vector3(1f, 1f, 1f);
        tank.layer = 12;
        Tank tank_ctrl = tank.GetComponent<Tank>();
        // The unit keeps a reference to this factory.
        tank_ctrl.SetFactory(this);

        tank_ctrl.Init();
        tank_ctrl.SetData(tank_id);
        return tank;
    }

    public void DestoryAllTank()
    {
        CancelInvoke("ProduceTank");
        LinearDrawLine lDraw = GetComponent<LinearDrawLine>();
        lDraw.RemovePath();

        for (int i = 0; i < tank_list.Count; i++)
        {
            GameObject now_tank = tank_list[i];
            if (!now_tank.activeSelf)/*失活的车会在回收队列中，所以立即销毁*/
            {
                Destroy(now_tank);
            }
            else
            {
                // Active units are removed through the unit's own DestoryTankObj rather than
                // destroyed directly.
                now_tank.GetComponent<Tank>().DestoryTankObj();
            }
        }
        // Resetting these means the next LanuchTank runs Init and FirstLanuch again.
        tank_list.Clear();
        recycle_tank.Clear();
        first_lanuch = true;
        cur_tank_count = 0;
    }
    /// <summary>
    /// 无动画消失
    /// </summary>
    public void DisappearAllTank()
    {
        CancelInvoke("ProduceTank");
        LinearDrawLine lDraw = GetComponent<LinearDrawLine>();
        lDraw.RemovePath();

        for (int i = 0; i < tank_list.Count; i++)
        {
            GameObject now_tank = tank_list[i];
            // Every unit is destroyed at once whatever its state, so the unit's own DestoryTankObj
            // is never called.
            Destroy(now_tank);
        }
        tank_list.Clear();
        recycle_tank.Clear();
        first_lanuch = true;
        cur_tank_count = 0;
    }

    void GetPrefabPath()
    {
        // The range bounds are exclusive, so 100, 200, 300 and 400 themselves fall through to the
        // error branch.
        if (100 < tank_id && tank_id < 200)/* id between 101 ~ 199 is land tank*/
        {
            prefab_path = "GameScene/SelfTank/SelfCar";
        }else if (200 < tank_id && tank_id < 300)/* id between 201 ~ 299 is naval tank*/
        {
            prefab_path = "GameScene/SelfTank/SelfTank";
        }else if (300 < tank_id && tank_id < 400)
        {
            prefab_path = "GameScene/SelfTank/SelfPlane";
        }else
        {
            Debug.LogError("not right id");
        }
    }
}
