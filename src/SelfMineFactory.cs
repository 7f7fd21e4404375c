/*
 * Spawns, routes and revives the mining tanks of one factory. Start or Active calls
 * FindAndGotoNewMine, which claims the nearest mine, draws the path to it and starts GotoNewMine.
 * If no tank is built yet, GotoNewMine starts LuanchTank, whose repeating RunTank creates tanks
 * through GetTank and CreateTank; otherwise it sends every active tank to the new mine. Finished
 * tanks return through Recycle into recycle_tank, and Update revives them one per
 * tank_rebuild_time through Resurgence until RecycleAllTank switches revival off. The label and
 * bar under the first child show the count and the revival progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mining tank factory. All mining tanks come from here
/// </summary>
public class SelfMineFactory : ITankFactory {
	
	public enum MineStatus{Mining, NoMine};
	/// <summary>
	/// Counts tanks created since the last reset. Recycle does not lower it, so RunTank stops
	/// building once it reaches max_count even while some of those tanks wait in recycle_tank.
	/// </summary>
	private int cur_tank_count = 0;
	/// <summary>
	/// Deactivated tanks waiting to be revived, oldest first.
	/// </summary>
	private Queue recycle_tank = new Queue();
	private Transform game_panel, SelfPanel;
	private Transform m_transform;
	private Mining mining_script;
	private GameObject cur_mine = null;
	/// <summary>
	/// When false, Resurgence leaves recycled tanks in the queue; RecycleAllTank clears it, and
	/// Init and Active set it back.
	/// </summary>
	private bool Is_Resurgence = true;

	public Vector3 factory_position;
	public Vector3 mine_position = new Vector3(200, 300); 
	public GameObject link_target;
	/// <summary>
	/// LuanchTank does nothing while this is NoMine, and ReceiveMine sets it to NoMine when the
	/// Mining script accepts a load.
	/// </summary>
	public MineStatus mine_status = MineStatus.NoMine;

	private Transform carnum_lb_transform;
	private Transform carnum_pb_transform;
	UISlider carnum_pb;
	UILabel carnum_lb;
	float tank_build_time = 2;
	float count_time;
	void Start () {
		game_panel = GameObject.Find("PanelGame").transform;
		SelfPanel = GameObject.Find("SelfPanel").transform;
		mining_script = GameObject.Find ("Lb_Cur_Mining").GetComponent<Mining>();
		m_transform = transform;

		factory_position = transform.localPosition;

		// Under a MainBase parent the factory runs only from selected level 3 on, as type 110 plus
		// getTankStatus(1, 1), so a value of 2 gives 112. It retries the mine search after 13
		// seconds, and still searches once right away below.
		if(transform.parent.CompareTag("MainBase"))
		{
			int level = PlayInfor.Instance.getSelectLevel();
			if(level < 3)
			{
				//层数未达到
				this.gameObject.SetActive(false);
				return;
			}
			else
			{
				int curLevel = TankStatusInfor.Instance.getTankStatus(1, 1);
				SetFactory (110 + curLevel);
				cur_mine = null;
				Invoke("FirstFindAndGotoNewMine", 13f);
			}
		}

		FindAndGotoNewMine ();

		if (carnum_lb_transform == null) {
			carnum_lb_transform = this.transform.GetChild (0);
			carnum_lb = carnum_lb_transform.GetComponent<UILabel>();
			carnum_pb_transform = carnum_lb_transform.GetChild (0);

			carnum_pb = carnum_pb_transform.GetComponent<UISlider>();
		}

	}

	void FirstFindAndGotoNewMine()
	{
		//检测矿地是否已被占有
		if(cur_mine != null && cur_mine.activeSelf)
		{
			return;
		}
		
		FindAndGotoNewMine ();
	}

	/// <summary>
	/// Finds the and goto new mine. Basic function.
	/// If mach the new mine , then return ture
	/// </summary>
	public bool FindAndGotoNewMine()
	{
		// The search starts from the factory's position in PanelGame space, the same space the
		// drawn path uses.
		LinearDrawOnMinePlatform draw_path = GetComponent<LinearDrawOnMinePlatform> ();
		GameObject new_mine = draw_path.getTheNearest (GetPanelPosition());
		if(new_mine != null)
		{
			link_target = new_mine;
			new_mine.GetComponent<ResourceBase>().Register(gameObject);

			draw_path.AddPointInPath(GetPanelPosition());
			draw_path.AddPointInPath(new_mine.transform.localPosition);
			mine_status = MineStatus.Mining;

			this.gameObject.SetActive(true);
			StartCoroutine(GotoNewMine(new_mine));

			return true;
		}
		else
		{
			return false;
		}
	}

	public IEnumerator GotoNewMine(GameObject mine)
	{
		cur_mine = mine;
		mine_position = cur_mine.transform.position;
		
		// With no tank built yet, building starts instead of redirecting.
		if(cur_tank_count == 0)
		{
			LuanchTank();
			yield break;
		}

		// Active tanks are redirected half a second apart: with three active tanks they turn at
		// 0.5, 1.0 and 1.5 seconds.
		for(int i = 0; i < tank_list.Count; i++)
		{
			GameObject tank_obj = tank_list[i];
			if(tank_obj.activeSelf)
			{
				SelfMine tank_script = tank_obj.GetComponent<SelfMine>();
				yield return new WaitForSeconds(0.5f);
				tank_script.Run(cur_mine);
			}
		}
	}

	/// <summary>
	/// Sets the factory.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public override void SetFactory(int id)
	{
		tank_id = id;
		Init ();
	}

	/// <summary>
	/// Init. 
	/// </summary>
	public override void Init()
	{
		// SetFactory is public and can run before Start has set m_transform.
		if(null == m_transform)
		{
			m_transform = this.transform;
		}

		cur_tank_count = 0;
		Is_Resurgence = true;
		max_count = TankData.Instance.GetMiningTankNumById(tank_id);
		tank_rebuild_time = TankData.Instance.GetMiningTankRebuildTime(tank_id);
		carnum_lb_transform = this.transform.GetChild(0);
		carnum_lb = carnum_lb_transform.GetComponent<UILabel>();
		carnum_pb_transform = carnum_lb_transform.GetChild(0);
		carnum_pb = carnum_pb_transform.GetComponent<UISlider>();
		carnum_lb.text = max_count.ToString();
		carnum_pb_transform.gameObject.SetActive (false);
		count_time = 0.0f;
	}
	
	/// <summary>
	/// Start luanch tank.
	/// </summary>
	public void LuanchTank()
	{
		if(mine_status == MineStatus.NoMine)
		{
			return;
		}

		// After one second a tank is built every tank_build_time seconds. With max_count 3, tanks
		// appear at 1, 3 and 5 seconds, and the call at 7 seconds cancels the repetition.
		InvokeRepeating ("RunTank", 1, tank_build_time);
	}

	/// <summary>
	/// Runs the tank.
	/// </summary>
	private void RunTank()
	{
		if(cur_tank_count < max_count)
		{
			GameObject tank = GetTank ();

			// The factory's world position is converted into PanelGame local space, so the tank
			// spawns on the factory.
			Vector3 position = game_panel.transform.InverseTransformPoint (transform.position);

			tank.transform.localPosition = position;
			SelfMine tank_script = tank.GetComponent<SelfMine> ();
			tank_script.Run (cur_mine);
		}
		else
		{
			CancelInvoke("RunTank");
		}
	}

	public override GameObject GetTank()
	{
		if(cur_tank_count > max_count)
		{
			Debug.LogError("the count you want is great than max_count");
			return null;
		}
		
		cur_tank_count ++;
		return CreateTank ();
	}

	private GameObject CreateTank()
	{
		// Each tank is loaded from Resources, recorded in AllTankList and tank_list, and placed
		// under SelfPanel at unit scale.
		GameObject tank = (GameObject) Instantiate (Resources.Load ("GameScene/SelfTank/SelfMine"));
		ITankFactory.AllTankList.Add(tank);

		if (null == SelfPanel) {
			SelfPanel = GameObject.Find ("SelfPanel").transform;
		}
		tank.transform.parent = SelfPanel;
		tank.transform.localScale = new Vector3(1, 1, 1);

		SelfMine tank_script = tank.GetComponent<SelfMine> ();
		tank_script.SetFactory (this);
		tank_script.SetData (tank_id);

		tank_list.Add (tank);

		return tank;
	}

	public override void Recycle(GameObject tank_obj)
	{
		tank_obj.SetActive(false);
		recycle_tank.Enqueue(tank_obj);

		// The label shows max_count minus the waiting tanks, floored at zero: with max_count 5 and
		// two queued, it reads 3.
		if((max_count - recycle_tank.Count) < 0){
			carnum_lb.text = "0";
		}else {
			carnum_lb.text = (max_count - recycle_tank.Count).ToString();
		}
		carnum_pb_transform.gameObject.SetActive (true);

	}
	/// <summary>
	/// Fully restarts the factory: built and queued tanks are destroyed, counters and the mine are
	/// cleared, Init runs again and a new mine is searched.
	/// </summary>
	public void Active()
	{
		gameObject.SetActive (true);

		for(int i = 0; i < tank_list.Count; i++)
		{
			if(tank_list[i] != null){
				Destroy(tank_list[i]);
			}
		}
		tank_list.Clear ();

		while (recycle_tank.Count>0) {

			GameObject tank = (GameObject)recycle_tank.Dequeue();
			Destroy(tank);
		}
		recycle_tank.Clear ();
		cur_tank_count = 0;
		cur_mine = null;
		Is_Resurgence = true;
		SetFactory (tank_id);
		FindAndGotoNewMine ();
	}

	public void RecycleAllTank()
	{
		// Revival is switched off first, so the tanks recycled here stay in the queue.
		Is_Resurgence = false;
		for(int i = 0; i < tank_list.Count; i ++)
		{
			GameObject tank = tank_list[i];
			if(tank.activeSelf)
			{
				tank.GetComponent<SelfMine>().Recycle();
			}
		}
	}

	void Update(){
		// With a rebuild time of 4 and two tanks queued, they come back after about 4 and 8
		// seconds. count_time resets even when Resurgence returns early, so with revival off the
		// bar just keeps cycling.
		if (recycle_tank.Count != 0) {
			if (count_time < tank_rebuild_time) {
				count_time += Time.deltaTime;
				carnum_pb.value = count_time/tank_rebuild_time;
			} else {
				Resurgence ();
				count_time = 0.0f;
			}
		}
	}
	private void Resurgence()
	{
		if (!Is_Resurgence) 
		{
			return;
		}

		if(recycle_tank.Count < 1)
		{
			Debug.LogError("no miningtank in recycle tank in queue");
			return;
		}
		// The revived tank restarts at the factory with fresh data and an empty load, then heads
		// for the current mine.
		GameObject tank = (GameObject) recycle_tank.Dequeue();
		tank.transform.localPosition = game_panel.transform.InverseTransformPoint (transform.position);

		tank.SetActive(true);
		SelfMine tank_script = tank.GetComponent<SelfMine> ();
		tank_script.SetData (tank_id);
		tank_script.little_mine.SetActive (false);
		tank_script.cur_mine_count = 0;
		tank_script.Run (cur_mine);

		if ((max_count - recycle_tank.Count) < 0) {
			carnum_lb.text = "0";
		} else {
			carnum_lb.text = (max_count - recycle_tank.Count).ToString ();
		}
		if (recycle_tank.Count == 0) {
			carnum_pb_transform.gameObject.SetActive (false);
		}
	}

	public bool ReceiveMine(int mine_count)
	{
		// When AddMining returns true, the status becomes NoMine, which stops LuanchTank from
		// starting another build cycle.
		bool result = mining_script.AddMining(mine_count);
		if(result)
		{
			mine_status = MineStatus.NoMine;
		}

		return result;
	}

	public void CallBackAllTank()
	{
		for(int i = 0; i < tank_list.Count; i ++)
		{
			GameObject tank = tank_list[i];
			if(tank.activeSelf)
			{
				SelfMine tank_script = tank.GetComponent<SelfMine>();
				tank_script.BackHome();
			}
		}
	}

	public void ChangeOtherTank(GameObject tank)
	{
		for(int i = 0; i < tank_list.Count; i ++)
		{
			GameObject others = tank_list[i];

			if(others == tank)
			{
				continue;
			}

			if(others.activeSelf)
			{
				SelfMine tank_script = others.GetComponent<SelfMine>();
				tank_script.ForwardTo();
			}
		}
	}

	/// <summary>
	/// Removes the path and all tanks with no explosions. The build count goes to zero so a later
	/// LuanchTank builds a full set; Is_Resurgence is left as it is.
	/// </summary>
	public void DisappearAllTank()
	{
		LinearDrawOnMinePlatform draw_path = transform.GetComponent<LinearDrawOnMinePlatform> ();
		draw_path.clearThePath ();

		for(int i = 0; i < tank_list.Count; i ++)
		{
			GameObject tank = tank_list[i];
			Destroy (tank);
		}
		tank_list.Clear ();
		recycle_tank.Clear ();
		cur_tank_count = 0;
	}

	public void DestroyAllTank()
	{
		LinearDrawOnMinePlatform draw_path = transform.GetComponent<LinearDrawOnMinePlatform> ();
		draw_path.clearThePath ();

		// Active tanks explode and come back through Recycle. Inactive ones, which are in the
		// queue, are destroyed and dropped from the list and the queue.
		for(int i = 0; i < tank_list.Count; i ++)
		{
			GameObject tank = tank_list[i];
			if(tank.activeSelf)
			{
				SelfMine tank_script = tank.GetComponent<SelfMine>();
				tank_script.Recycle();
			}
			else
			{
				Destroy (tank);
			}
		}
		// Destroy takes effect at the end of the frame, so the destroyed tanks still exist here
		// and are dropped because they are inactive. cur_tank_count is not changed.
		tank_list.RemoveAll (tank => !tank.activeSelf);
		recycle_tank.Clear ();
	}

	private Vector3 GetPanelPosition()
	{
		// FindAndGotoNewMine is public and can run before Start has found the panel.
		if(null == game_panel)
		{
			game_panel = GameObject.Find ("PanelGame").transform;
		}
		return game_panel.InverseTransformPoint (transform.position);
	}

}
