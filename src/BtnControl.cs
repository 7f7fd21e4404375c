/*
 * Handles clicks for several named HUD buttons, choosing what to do by the name of the GameObject
 * it sits on: opening the build panel, buying and firing the kill-all attack, pausing, and
 * toggling double speed. Opening a dialog saves the current time scale into
 * GameControl.orig_timescale, sets Time.timeScale to 0, and hides a configured object list through
 * SetUntouchGameObj, which records each object's active flag in active_state. Closing calls
 * ResumeUntouchGameObj with the same key and restores the saved scale. A kill-all costs
 * GameControl.kill_all_time * 200 money. When the player is short, the bank opens and BankHasBuy,
 * subscribed to BankBtn.buy_handler, retries the attack after a purchase.
 */
using UnityEngine;
using System.Collections;

public class BtnControl : MonoBehaviour
{
	public GameObject building_panel = null;
	public GameObject building_panel_list = null;
	public GameObject game_menu = null;
	public GameObject[] create_untouch_obj_list = null;
	public GameObject[] pause_untouch_obj_list = null;
	public GameObject[] allkill_untouch_obj_list = null;
	public GameObject all_kill_tip_go = null ;
	public GameObject build_tip_go = null;
	public GameObject panel_game = null;
	public GameObject build_select_tip_go = null ;
	
	public GameObject bank = null ;
	public GameObject bank_list = null ;
	public GameObject money = null ;
	public GameObject ROOT = null;
	public GameObject kill_all_obj = null ;
	
	public GameObject build_obj = null ;
	
	public static int kill_all_click_time = 0 ;

    /// <summary>
    /// Active flags saved by SetUntouchGameObj and read back by ResumeUntouchGameObj, indexed by
    /// position in whichever list was hidden. Every key shares this one array, so each Resume has
    /// to pair with the most recent Set.
    /// </summary>
    private bool[] active_state = new bool[4];

    /// <summary>
    /// Set when the kill-all went through the bank path. ExplosionKillAll reads it to choose
    /// between resuming the "Btn_kill" state and just clearing the flag.
    /// </summary>
    static bool not_enough_money = false ;
	void Start()
	{
		// Hides the build panel and its list if the panel starts active in the scene. The list is
		// only touched when the panel is assigned and active.
		if (building_panel != null
			&& building_panel.activeSelf)
		{
			building_panel.SetActive(false);
			building_panel_list.SetActive(false);
		}
	}

    void OnClick() {

		PlaySound.Instance.StartSound("click") ;
		
        // Opens the build panel. It stops any tween on ROOT and snaps it to the origin, then
        // freezes time. It hides the create list under the "Btn_build" key, which the back button
        // in SelectBuildingTypeBtn resumes. Finally it disables game touch and recolors item costs
        // through RefreshPanel.
        if (gameObject.name == "Btn_build")
        {
			iTween.Stop(ROOT);
            // Saves the scale to return to, never below 1: a paused game (0) saves 1, and a
            // doubled game (2) saves 2.
            GameControl.orig_timescale = Time.timeScale < 1 ? 1 : Time.timeScale;
            Time.timeScale = 0;
			ROOT.transform.position = new Vector3(0, 0, 0);
			ROOT.transform.localPosition = new Vector3(0, 0, 0);
			
            SetUntouchGameObj(gameObject.name);
            building_panel.SetActive(true);
            building_panel_list.SetActive(true);
            TouchLayerControl.SetGameTouch(false);
            building_panel.GetComponent<InitBuildingData>().RefreshPanel();
			PlaySound.Instance.ShowUI(true) ;
			GameObject.Find("ROOT").transform.position = Vector3.zero;
        }
		else if(gameObject.name == "build_btn")
		{
			TouchLayerControl.SetGameTouchWithDialog(true) ;
			build_tip_go.SetActive(false);
			build_select_tip_go.GetComponent<BuildTip>().StartBuildTip();
			iTween.Stop(panel_game);
			GameObject.Find("ROOT").transform.position = Vector3.zero;
			Time.timeScale = 0;
			panel_game.transform.position = new Vector3(0, 0, 0);
			SetUntouchGameObj("Btn_build") ;
			building_panel.SetActive(true);
			building_panel_list.SetActive(true);
			building_panel.GetComponent<InitBuildingData>().RefreshPanel();
			PlaySound.Instance.ShowUI(true) ;
		}
		else if (gameObject.name == "Btn_kill")
		{
           GameControl.orig_timescale = Time.timeScale < 1 ? 1 : Time.timeScale;


            // The cost grows with each use: with kill_all_time at 2 the player needs 400 money.
            if(PlayInfor.Instance.getMoney() < GameControl.kill_all_time * 200)
            {
                // The player cannot afford it, so the bank opens over a frozen game. The create
                // list is hidden under the "kill_all_no_money" key that BankHasBuy later resumes.
                not_enough_money = true;
                GameObject.Find("ROOT").transform.position = Vector3.zero;
                transform.localPosition = new Vector3(-169, -600 - 144, 0);
                SetUntouchGameObj("kill_all_no_money");
                TouchLayerControl.SetGameTouch(false);
                Time.timeScale = 0;
                bank.SetActive(true);
                bank_list.SetActive(true);
                try
                {
                    // GameObject.Find returns null when no active object has that name, so the
                    // chained call throws and the catch only logs it.
                    GameObject.Find("moneyNum").GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();
                }
                catch
                {
                    print("can not find lable");
                }
                PlaySound.Instance.ShowUI(true);

                // BankHasBuy stays subscribed until it either fires the attack or sees a declined
                // purchase, and in both cases it removes itself.
                BankBtn.buy_handler += BankHasBuy;

            }
            else
            {
                // Enough money: block dialog touch and run the attack right away.
                SetUntouchGameObj("Btn_kill");
                
                StartCoroutine(ExplosionKillAll());
                // StartCoroutine runs the coroutine only up to its first yield, so kill_all_time
                // still holds the old value here. With 2, the label shows 600, which is the cost
                // once the coroutine raises it to 3.
                this.transform.GetChild(0).GetComponent<UILabel>().text = ((GameControl.kill_all_time + 1) * 200).ToString();
            }

		}

		else if (gameObject.name == "all_kill_btn")
		{
			Time.timeScale = GameControl.orig_timescale;
			TouchLayerControl.SetGameTouchWithDialog(true) ;
			all_kill_tip_go.SetActive(false);
			AndroidKeyEvent.IsCanClickBackKey = true ;
            PlayExplosion();
            GameObject.Find("Loading").GetComponent<VisualEnemy>().DestoryAllEnemy();
			kill_all_obj.SetActive(true);
			
		}
        else if (gameObject.name == "Btn_Pause")
        {
            PlaySound.Instance.Pause();
            if (game_menu.activeSelf)
            {
                game_menu.SetActive(false);
                ResumeUntouchGameObj(gameObject.name);
                Time.timeScale = GameControl.orig_timescale;
                TouchLayerControl.SetGameTouch(true);
            }
            else
            {
                GameObject.Find("ROOT").transform.position = Vector3.zero;
                GameControl.orig_timescale = Time.timeScale < 1 ? 1 : Time.timeScale;
                Time.timeScale = 0;
                SetUntouchGameObj(gameObject.name);
                game_menu.SetActive(true);
                TouchLayerControl.SetGameTouch(false);

                game_menu.GetComponent<PauseMenu>().RefreshInfo();
            }
        }
        else if (gameObject.name == "Btn_SpeedUp")
        {

            // Toggles between normal and double speed. Any scale other than exactly 1, such as 2,
            // switches back to 1.
            if (Time.timeScale == 1)
            {
                this.GetComponent<UISprite>().spriteName = "speed_up";
                Time.timeScale = 2f;
            }
            else
            {
                this.GetComponent<UISprite>().spriteName = "speed_up_light";
                Time.timeScale = 1f ;
            }
        }
	}

    /// <summary>
    /// Receives from BankBtn.buy_handler whether a purchase happened. If a purchase now covers the
    /// cost, it unsubscribes, closes the bank, restores hidden objects and time, and runs the
    /// attack. A purchase that still falls short leaves the bank open and the handler attached for
    /// another try. A declined purchase closes everything without attacking.
    /// </summary>
    void BankHasBuy(bool hasbuy)
    {
        if (hasbuy)
        {
            int money = PlayInfor.Instance.getMoney();
            if (money >= GameControl.kill_all_time * 200)
            {
                BankBtn.buy_handler -= BankHasBuy;
                bank.SetActive(false);
                bank_list.SetActive(false);
                ResumeUntouchGameObj("kill_all_no_money");
                TouchLayerControl.SetGameTouch(true);
                // Time is restored before the coroutine starts because WaitForSeconds counts
                // scaled time and would never finish at a time scale of 0.
                Time.timeScale = GameControl.orig_timescale;

                StartCoroutine(ExplosionKillAll());
                this.transform.GetChild(0).GetComponent<UILabel>().text = ((GameControl.kill_all_time + 1) * 200).ToString();
            }
        }
        else
        {
            BankBtn.buy_handler -= BankHasBuy;
            bank.SetActive(false);
            bank_list.SetActive(false);
            ResumeUntouchGameObj("kill_all_no_money");
            TouchLayerControl.SetGameTouch(true);
            Time.timeScale = GameControl.orig_timescale;
        }
    }

    /// <summary>
    /// Slides ROOT back to the origin over half a second and waits 0.1 scaled seconds. It then
    /// charges the current cost, mirrors the balance into GameControl and the money label, and
    /// reports an analytics event. Last, it raises both kill counters, plays the explosion and
    /// calls DestoryAllEnemy on VisualEnemy.
    /// </summary>
    IEnumerator ExplosionKillAll()
    {
        GameObject ROOT = GameObject.Find("ROOT");
        TweenPosition.Begin(ROOT, 0.5f, new Vector3(0, 0, 0));
        yield return new WaitForSeconds(0.1f);
        PlayInfor.Instance.useMoney(GameControl.kill_all_time * 200);
        GameControl.all_game_money = PlayInfor.Instance.getMoney();
        money.GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();
        AndroidUserDefineEvent.SendEvent("AllEnemy_Kill", string.Empty,
           new string[] { "花费游戏币数", "全屏大招使用" + (GameControl.kill_all_time * 200).ToString() + "个游戏币", "第几关第几波", PlayInfor.Instance.getSelectLevel() + "_" + GameControl.cur_game_wave.ToString() + "使用大招" });
        GameControl.kill_all_time++;
        GameControl.cur_game_kill_click_times++;

        PlayExplosion();
        GameObject.Find("Loading").GetComponent<VisualEnemy>().DestoryAllEnemy();
        if (!not_enough_money)
        {
            ResumeUntouchGameObj("Btn_kill");
        }
        else
        {
            not_enough_money = false;
        }
        // Ends by restoring the saved time scale, whichever path started the attack.
        Time.timeScale = GameControl.orig_timescale;
    }

    /// <summary>
    /// Loads the explosion prefab from Resources and parents it under PanelGame. Its local position
    /// and scale are reset so it sits at the panel origin at unit scale.
    /// </summary>
    void PlayExplosion()
    {
        GameObject go_obj = (GameObject)(Instantiate(Resources.Load("GameScene/AllExplorsion_Sprite")));
        GameObject panelgame = GameObject.Find("PanelGame");
        go_obj.transform.parent = panelgame.transform;
        go_obj.transform.localPosition = new Vector3(0, 0, 0);
        go_obj.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Hides the object list tied to a key and records each object's prior active flag by index.
    /// "Btn_build" and "kill_all_no_money" share the create list, "Btn_kill" only blocks dialog
    /// touch, and unknown keys do nothing.
    /// </summary>
    public void SetUntouchGameObj(string btn_name)
    {
        switch (btn_name)
        {
            case "Btn_build":
                for (int i = 0; i < create_untouch_obj_list.Length; i++)
                {
                    active_state[i] = create_untouch_obj_list[i].activeSelf;
                    create_untouch_obj_list[i].SetActive(false);
                }
                break;
            case "Btn_Pause":
                for (int i = 0; i < pause_untouch_obj_list.Length; i++)
                {
                    active_state[i] = pause_untouch_obj_list[i].activeSelf;
                    pause_untouch_obj_list[i].SetActive(false);
                }
                break;
            case "Btn_kill":
                TouchLayerControl.SetGameTouchWithDialog(false);
                break;
            case "kill_all_no_money":
                for (int i = 0; i < create_untouch_obj_list.Length; i++)
                {
                    active_state[i] = create_untouch_obj_list[i].activeSelf;
                    create_untouch_obj_list[i].SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Reapplies the flags recorded by the last SetUntouchGameObj call for the same list.
    /// "Btn_kill" needs nothing here because its Set hid no objects.
    /// </summary>
    public void ResumeUntouchGameObj(string btn_name)
    {
        switch (btn_name)
        {
            case "Btn_build":
                for (int i = 0; i < create_untouch_obj_list.Length; i++)
                {
                    create_untouch_obj_list[i].SetActive(active_state[i]);
                }
                break;
            case "Btn_Pause":
                for (int i = 0; i < pause_untouch_obj_list.Length; i++)
                {
                    pause_untouch_obj_list[i].SetActive(active_state[i]);
                }
                break;
            case "Btn_kill":
                break;
            case "kill_all_no_money":
                for (int i = 0; i < create_untouch_obj_list.Length; i++)
                {
                    create_untouch_obj_list[i].SetActive(active_state[i]);
                }
                break;
        }
    }
	
	/// <summary>
	/// Calls UpSpeed on tanks in ITankFactory.AllTankList and removes entries that compare equal to
	/// null, as destroyed Unity objects do.
	/// </summary>
	void AllTankSpeedUp()
	{
		for(int i = 0 ; i < ITankFactory.AllTankList.Count ; i++)
		{
			GameObject tank = ITankFactory.AllTankList[i];
			if (null != tank)
			{
				ITank tank_script = tank.GetComponent<ITank>();
				tank_script.UpSpeed();
			}
			else
			{
				ITankFactory.AllTankList.Remove(tank) ; 
			}
		}
	}
	
	/// <summary>
	/// Same walk over the shared tank list as AllTankSpeedUp, calling DownSpeed instead.
	/// </summary>
	void AllTankSpeedDown()
	{
		for(int i = 0 ; i < ITankFactory.AllTankList.Count ; i++)
		{
			GameObject tank = ITankFactory.AllTankList[i];
			if (null != tank)
			{
				ITank tank_script = tank.GetComponent<ITank>();
				tank_script.DownSpeed();
			}
			else
			{
				ITankFactory.AllTankList.Remove(tank) ; 
			}
		}
	}
}
