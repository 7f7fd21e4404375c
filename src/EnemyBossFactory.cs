/*
 * Pools boss enemies. GetTank reuses the last pooled object or builds a new one, then calls
 * SetFactory, Init and SetData in that order, because SetData needs what Init fetches. The only
 * path point is the base position. Each new boss gets its own health bar under EffectPanel, wired
 * both to the boss and to its DamageCalculator slider.
 */
using UnityEngine;

/// <summary>
/// Enemy Boss 工厂类
/// </summary>
public class EnemyBossFactory : EnemyFactory {
	private bool isInit;
	private EnemyBoss tank_script;

	private Object blood_prefab;
	private GameObject blood_obj;
	private GameObject effect_panel;

	private GameObject tank_obj_temp;

	private Vector3 orig_scale = new Vector3(1f,1f,1f);

	void Start () {
		if (!init_flag) {
			// game_panel 游戏面板
			game_panel = GameObject.Find("EnemyPanel");
			effect_panel = GameObject.Find("EffectPanel");
			// base_pos 基地位置
			base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
		}
		enemy_prefab = Resources.Load("GameScene/Enemy/EnemyBoss");
		blood_prefab = Resources.Load("GameScene/Enemy/EnemyBossBlood");
	}

	/// <summary>
	/// Does the same loading as Start, for a CreateTank call that comes before Start has run.
	/// </summary>
	private void InitTheData() {
		if (!init_flag) {
			// game_panel 游戏面板
			game_panel = GameObject.Find("EnemyPanel");
			effect_panel = GameObject.Find("EffectPanel");
			// base_pos 基地位置
			base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
		}
		enemy_prefab = Resources.Load("GameScene/Enemy/EnemyBoss");
		blood_prefab = Resources.Load("GameScene/Enemy/EnemyBossBlood");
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
		tank_script = tank_obj.GetComponent<EnemyBoss>();
		tank_script.SetFactory(this);
		tank_script.Init();
		tank_script.SetData(tank_id);
		tank_script.ClearPath();
		tank_script.path_list.Add(base_pos);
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

		blood_obj = (GameObject)Instantiate(blood_prefab);
		blood_obj.transform.parent = effect_panel.transform;
		blood_obj.transform.localScale = orig_scale;
		tank_obj_temp.GetComponent<EnemyBoss>().blood_obj = blood_obj;
		tank_obj_temp.GetComponent<DamageCalculator>().blood = blood_obj.GetComponent<UISlider>();
		return tank_obj_temp;
	}
}
