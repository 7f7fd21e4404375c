/*
 * Keeps a fixed pool of seven building slots under PanelGame. Slot 0 is the scene's MainBase and
 * slots 1–6 are Building prefab instances created inactive in Start. Creator places the building
 * whose id is in the static building_id into a slot, first removing any platform left by the
 * previous occupant, then calls Building.SetData. Building calls back into Recycle once its
 * explosion ends, and AddBuildingHP heals every occupied slot. Building counts are kept in
 * GameControl's static counters.
 */
using UnityEngine;

public class BuildingFactory : MonoBehaviour {
    /// <summary>
    /// Valid order indices are therefore 0–6.
    /// </summary>
    const int order_num = 7;
    Object building_prefab;
    GameObject panel_game ;
    Mining mining;
    /// <summary>
    /// Must hold a numeric id before Creator runs, since it goes through int.Parse there and in
    /// Building.SetData.
    /// </summary>
    public static string building_id;//当前创造的建筑物或坦克ID
    BuildingOrderInfo[] building_order_info = new BuildingOrderInfo[order_num];
    struct BuildingOrderInfo {
        public int order_state;//0：建筑物未建造 1：建筑物已建造
        public GameObject order_building;
        public int order_id;//已建造建筑物的ID
    }

	void Start () {
        // Makes Start fill the slot table only once.
        if (panel_game != null) {
            return;
        }
        panel_game = GameObject.Find("PanelGame");
        mining = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();
        for (int i = 0; i < order_num; i++)
        {
            BuildingOrderInfo temp_info = new BuildingOrderInfo();
            // The main base counts as built from the start, with id 110 + level to match the id
            // Building.Start gives it.
            if (i == 0)
            {
                //根据地
                GameObject mainBase_go = GameObject.Find("MainBase");
                Building building_script = mainBase_go.GetComponent<Building>();
                building_script.SetFactory(this);
                building_script.Init();
                //以下是为了在游戏开始时是否将根据地进一步升级有所不同
                temp_info.order_building = mainBase_go;
                building_order_info[i] = temp_info;
                building_order_info[i].order_state = 1;
                //得到根据地的等级
                int mainBaseLevel = TankStatusInfor.Instance.getTankStatus(1,1);
                //将ID初始化为最新水平
                building_order_info[i].order_id = 110 + mainBaseLevel;

            }
            else
            {
                // One prefab load is shared by all six slots, and each slot stays inactive until
                // Creator uses it.
                if (building_prefab == null) {
                    building_prefab = Resources.Load("GameScene/Building");
                }
                GameObject temp_obj = (GameObject)Instantiate(building_prefab);
                temp_obj.transform.parent = panel_game.transform;
                Building building_script = temp_obj.GetComponent<Building>();
                building_script.SetFactory(this);
                building_script.Init();
                temp_obj.SetActive(false);
                temp_info.order_building = temp_obj;
                building_order_info[i] = temp_info;
                building_order_info[i].order_state = 0;
                building_order_info[i].order_id = 0;
            }
        }
	}

    public void Creator(Vector3 position, int order) {
        if (panel_game == null) {
            panel_game = GameObject.Find("PanelGame") ;
        }
        //造建筑物前，判断此orger之前是否有建筑物，防止两个room中间造的问题
        if(building_order_info[order].order_state==1) {
            //如果是机器人或  坦克  删除该物体下的所有platform ps:分别有德克萨斯坦克平台，阿尔法机器人平台，幻影坦克平台；如果删除该物体，预制件引用会
            //永久丢失，原因是预制件是随父物体自动回收的。
            if (100 <= building_order_info[order].order_id && building_order_info[order].order_id <= 400) {
                for (int i = 0; i < building_order_info[order].order_building.transform.childCount;i++ ){//搜寻此物体下的所有子物体，若是platform，则删除
                    if(building_order_info[order].order_building.transform.GetChild(i).name.Contains("Platform")){
                        building_order_info[order].order_building.transform.GetChild(i).gameObject.GetComponent<TankFactory>().DisappearAllTank();
                        Destroy(building_order_info[order].order_building.transform.GetChild(i).gameObject);
                    }
                }
            }
            else if (building_order_info[order].order_id <= 500){//采矿坦克
                // Capacity is given back only while the slot is still active, since
                // Building.Recycle already gave it back for a destroyed mine.
                if (building_order_info[order].order_building.activeSelf) {
                    mining.ReduceTheMostMining(TankData.Instance.GetHasMineById(building_order_info[order].order_id));
                }
                
                for (int i = 0; i < building_order_info[order].order_building.transform.childCount;i++ ){//搜寻此物体下的所有子物体，若是platform，则删除
                    if(building_order_info[order].order_building.transform.GetChild(i).name.Contains("Platform")){
                        building_order_info[order].order_building.transform.GetChild(i).gameObject.GetComponent<SelfMineFactory>().DisappearAllTank();
                        Destroy(building_order_info[order].order_building.transform.GetChild(i).gameObject);
                    }
                }
            }else if (building_order_info[order].order_id > 500) {//炮台，激光
                for (int i = 0; i < building_order_info[order].order_building.transform.childCount; i++) {
                    if(building_order_info[order].order_building.transform.GetChild(i).name.Contains("Platform")){
                        Destroy(building_order_info[order].order_building.transform.GetChild(i).gameObject);
                    }
                }
            }

        }

        // The slot is activated before SetData, and its collider is switched off afterwards until
        // BuildPlatform turns it back on.
        building_order_info[order].order_building.transform.position = position;
        building_order_info[order].order_building.SetActive(true);
        building_order_info[order].order_building.GetComponent<Building>().SetData(building_id, order);
        building_order_info[order].order_building.collider.enabled = false;
        building_order_info[order].order_state = 1;
        // The id is recorded so the next Creator on this slot knows which teardown to use.
        building_order_info[order].order_id = int.Parse(building_id);

        GameControl.cur_game_buy_building++;
    }

    /// <summary>
    /// 增加建筑物的血量
    /// </summary>
    /// <param name="hp"></param>
    public void AddBuildingHP(float hp)
    {
        // Empty slots are skipped; the main base slot is always included.
        for (int i = 0; i < order_num; i++)
        {
            if (building_order_info[i].order_state == 0)
            {
                continue;
            }
            building_order_info[i].order_building.GetComponent<DamageCalculator>().AddHp(hp);
        }
    }

    public void Recycle(int order) {
        // The main base slot is never deactivated here; Building.RecycleMainBase handles it.
        if (order == 0) {
            return;
        }
        building_order_info[order].order_building.collider.enabled = false;
        building_order_info[order].order_building.SetActive(false);
        GameControl.cur_game_destroy_building++;
    }
}
