/*
 * Pools car enemies the same way as the boss factory, but after SetData each car gets a route from
 * the EnemyRoad tables chosen by pos_index. Consecutive cars alternate between two routes for the
 * same spawn position.
 */
using UnityEngine;

/// <summary>
/// Enemy Car 工厂类
/// </summary>
public class EnemyCarFactory : EnemyFactory {
	private bool isInit;
	private EnemyCar tank_script;
	private int index;

	private GameObject tank_obj_temp;

	private Vector3 orig_scale = new Vector3(1f,1f,1f);

	void Start () {
		if (!init_flag) {
			// game_panel 游戏面板
			game_panel = GameObject.Find("EnemyPanel");
			// base_pos 基地位置
			base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
		}
		enemy_prefab = Resources.Load("GameScene/Enemy/EnemyCar");
		// Marks the data as loaded, so CreateTank calls InitTheData only when it runs before
		// Start.
		isInit = true;
	}

	private void InitTheData() {
		if (!init_flag) {
			// game_panel 游戏面板
			game_panel = GameObject.Find("EnemyPanel");
			// base_pos 基地位置
			base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
		}
		enemy_prefab = Resources.Load("GameScene/Enemy/EnemyCar");
	}

	void InitCarPath() {
		// index flips between 0 and 1 on every call, so the first car takes route 1 and the next
		// route 0 for the same pos_index. Cases 1, 4, 5 and 8 choose between two arrays, while the
		// others index one two-row table. The fixed loop counts set how many points each route
		// copies, and a pos_index outside 1 to 8 adds none.
		index++;
		index %= 2;
		switch (pos_index) {
			case 1:
				if (index == 0) {
					for (int i = 0; i < 7; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path11[i]);
					}
				} else {
					for (int i = 0; i < 6; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path12[i]);
					}
				}
				break;
			case 2:
				for (int i = 0; i < 4; i++) {
					tank_script.AddPathPoint(EnemyRoad.car_path2[index, i]);
				}
				break;
			case 3:
				for (int i = 0; i < 8; i++) {
					tank_script.AddPathPoint(EnemyRoad.car_path3[index, i]);
				}
				break;
			case 4:
				if (index == 0) {
					for (int i = 0; i < 7; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path41[i]);
					}
				} else {
					for (int i = 0; i < 6; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path42[i]);
					}
				}
				break;
			case 5:
				if (index == 0) {
					for (int i = 0; i < 6; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path51[i]);
					}
				} else {
					for (int i = 0; i < 7; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path52[i]);
					}
				}
				break;
			case 6:
				for (int i = 0; i < 8; i++) {
					tank_script.AddPathPoint(EnemyRoad.car_path6[index, i]);
				}
				break;
			case 7:
				for (int i = 0; i < 4; i++) {
					tank_script.AddPathPoint(EnemyRoad.car_path7[index, i]);
				}
				break;
			case 8:
				if (index == 0) {
					for (int i = 0; i < 6; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path81[i]);
					}
				} else {
					for (int i = 0; i < 7; i++) {
						tank_script.AddPathPoint(EnemyRoad.car_path82[i]);
					}
				}
				break;
		}
	}

	// 得到坦克
	public override GameObject GetTank() {
		if (tank_list.Count > 0) {
			tank_obj = tank_list[tank_list.Count - 1];
			tank_list.RemoveAt(tank_list.Count - 1);
			tank_obj.SetActive(true);
		} else {
			tank_obj = CreateTank();
		}
		tank_script = tank_obj.GetComponent<EnemyCar>();
		tank_script.SetFactory(this);
		tank_script.Init();
		tank_script.SetData(tank_id);
		// The old route is cleared before InitCarPath appends to it, since a pooled car would
		// otherwise keep its previous points.
		tank_script.ClearPath();
		
		InitCarPath();
		
		return tank_obj;
	}

	// 新建一个坦克对象
	public override GameObject CreateTank() {
		if (!isInit) {
			InitTheData();
		}
		tank_obj_temp = (GameObject)Instantiate(enemy_prefab);
		tank_obj_temp.transform.parent = game_panel.transform;
		tank_obj_temp.transform.localScale = orig_scale;
		return tank_obj_temp;
	}
}
