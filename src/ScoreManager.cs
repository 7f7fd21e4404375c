/*
 * Runs the post-level results screen. On start it reads the finished round's counters from
 * GameControl, works out stars, the gold award and experience, and writes the player's progress
 * through PlayInfor. It then plays a chain of reveal animations. The chain is a list of method
 * names: RunEvent invokes the next one, and each animation's iTween oncomplete calls RunEvent
 * again, so the steps run strictly one after another. ShowWin and NumEffect each take the next
 * entry of their own list, so those lists must match the event list in order and count. ShowAll,
 * reached from the skip button, halts the chain and jumps to the final state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Gold award indexed by star count 0 to 3. Index 0 (30) is also the flat award for a loss, or
	/// for a win that does not improve the level's stars.
	/// </summary>
	private int[] STAR_AWARD = new int [4] {30, 100, 200, 300};
	/// <summary>
	/// Highest level number; the unlocked and the selected level are never advanced past it.
	/// </summary>
	private int LEVEL_COUNT = 30;

    public GameObject parent_panel;

    /// <summary>
    /// These colliders are disabled in Start and re-enabled only when the bottom bar appears, so
    /// the top buttons take no clicks while the results animate.
    /// </summary>
    public BoxCollider back_btn;
    public BoxCollider home_btn;
    public BoxCollider bank_btn;
	//UI info component container
	public GameObject ScoreWin;
	public GameObject GoldWin;
	public GameObject XPWin;
	public UISprite Icon;
	public GameObject TitleIsWin;
	public GameObject LevelName;
	/// <summary>
	/// Indexed 0 to 2 by star position; ShowOneStar and ShowAll light the first star_count entries.
	/// </summary>
	public GameObject[] Stars;
	public GameObject EvaluateLabel;
	public GameObject KillEnemyNumLabel;
	public GameObject RemainMineLabel;
	public GameObject TotalScoreLabel;
	public GameObject GoldCollectNumLabel;
	public GameObject GoldAwardNumLabel;
	public GameObject TotalGoldNumLabel;
	public GameObject XPNumLabel;
	public GameObject GoldAwardNumLabel_Copy;
	public GameObject TotalXPLabel;
	public UISlider XPSlider;
	public UILabel LevelLabel;
	public GameObject Buttom;
	/*if the player wins the game*/
	private bool IsWin;

	private int cur_level;
	private string title;
	private int star_count;
	private string evaluate;

	private int KillEnemyXPValue;
	private int KillEnemyNum;
	private int LeaveMiningValue;
	private int FinalScoreValue;
	private int GoldenValue;
	private int GoldenAward;

	private List<string> EventList = new List<string>();

	void Start()
	{
		//resotre the 3 star
		StopTopPart();
		ScoreWin.SetActive(false);
		GoldWin.SetActive(false);
		XPWin.SetActive(false);
		Buttom.SetActive(false);
		for(int i =0; i< 3; i++)
		{
			Stars[i].SetActive(false);
		}

		// Everything read here comes from static round counters that ClearData resets at the end
		// of ShowButtom, so these reads must happen first.
		IsWin = GameControl.IsWin;
		title = GameControl.LevelName;
		cur_level = PlayInfor.Instance.getSelectLevel();
		KillEnemyXPValue = GameControl.cur_game_exp;

		// Level 1 replaces the round's XP with a fixed value.
		if(PlayInfor.Instance.getSelectLevel() == 1)
		{
			KillEnemyXPValue = 201;
		}


		KillEnemyNum = GameControl.cur_game_kill_enemy;
		LeaveMiningValue = GameControl.cur_game_rest_mining;
		GoldenValue = GameControl.cur_game_golden;
		// Reset before GetStarCount, which then sets the award from the star count; the win and
		// loss branches below may override it.
		GoldenAward = 0;
		int max_level = PlayInfor.Instance.getGameLevel();
		// Replaying an already-passed level scales the XP by replay_rate, and the gold award below.
		if(cur_level < max_level)
		{
			// Example: 400 XP with a replay_rate of 0.5 becomes 200; the int cast drops any
			// fraction.
			KillEnemyXPValue = (int)(KillEnemyXPValue * GameControl.replay_rate);
		}

		// Must run after IsWin is set, because the first two levels force three stars only on a
		// win.
		GetStarCount();
        //record the all kill enemy num
		PlayInfor.Instance.addNumOfKillEnemy(KillEnemyNum);
		PlayInfor.Instance.saveKillEnemy();

		if(IsWin)
		{
			//audio sound
			PlaySound.Instance.StartSound("win",false,0.3f);
			Icon.spriteName = "win_icon";
			TitleIsWin.GetComponent<UISprite>().spriteName="win";
			int next_level = PlayInfor.Instance.getSelectLevel()+1;
            //if curlevel == world level,game world level plus 1
			if(PlayInfor.Instance.getGameLevel() < LEVEL_COUNT && next_level > PlayInfor.Instance.getGameLevel())
			{
				PlayInfor.Instance.setGameLevel(next_level);
			}
			//if current select look more than current level,update current level to next level
			if(PlayInfor.Instance.getSelectLevel() < LEVEL_COUNT  )
			{
				PlayInfor.Instance.SetArrowEffect();
				PlayInfor.Instance.setSelectLevel(next_level);
			}

			
			// Read before setStars below, so it still holds the best count from earlier plays.
			int star = PlayInfor.Instance.getStars(cur_level);
			// A win that does not beat the stored star count only earns the base award of 30,
			// before the replay scaling.
			if(star_count <= star)
			{
				GoldenAward = STAR_AWARD[0];
			}


		}
		else
		{

			
			PlaySound.Instance.StartSound("fail",false,0.3f);
			Icon.spriteName = "fail_icon";
			TitleIsWin.GetComponent<UISprite>().spriteName="fail";
			// A loss gives no XP and zero stars, but still the base gold award.
			KillEnemyXPValue = 0;
			GoldenAward = STAR_AWARD[0];
			star_count = 0;
			evaluate = "败北！";
		}
		// Example: a record three-star win gives 300, or 150 on a replayed level with a
		// replay_rate of 0.5; a loss on that replayed level gives 15.
		if(cur_level < max_level)
		{
			GoldenAward = (int)(GoldenAward * GameControl.replay_rate);
		}

		// The score is XP plus the remaining mining value; gold is not part of it.
		FinalScoreValue = KillEnemyXPValue + LeaveMiningValue;
		GetLabel(LevelName).text = title;
		// Stars are stored only when they improve, so a worse replay keeps the earlier record.
		if(PlayInfor.Instance.getStars(cur_level) < star_count)
		{
			PlayInfor.Instance.setStars(cur_level,star_count);
		}

		// Gold and all data are saved here, before any animation; experience is saved later and
		// separately by SavaExp.
		PlayInfor.Instance.addGolden(GoldenAward);
		PlayInfor.Instance.saveAllData();

		// InitEvent snapshots the final values computed above, so it must come after them.
		InitEvent();
		RunEvent();
		

	}

	private bool has_save_exp = false;
	/// <summary>
	/// Adds this round's XP plus the gold award as experience, at most once per screen, because
	/// both ExperienceEffect and ShowAll call it.
	/// </summary>
	private void SavaExp()
	{
		if(!has_save_exp)
		{
			has_save_exp = true;
			int pre_level = PlayInfor.Instance.getLevel();
			PlayInfor.Instance.addExp(KillEnemyXPValue+GoldenAward);
			PlayInfor.Instance.saveExp();
			LevelLabel.text = PlayInfor.Instance.getLevel().ToString();
			// The analytics event is sent only when this add crossed into a new level.
			if(PlayInfor.Instance.getLevel() > pre_level)
			{
				AndroidUserDefineEvent.SendEvent("Player_Upgrade",PlayInfor.Instance.getLevel().ToString(),
				                                 new string[]{
					"玩家等级",
					PlayInfor.Instance.getLevel().ToString()+"级",
					"金币数",PlayInfor.Instance.getGolden().ToString()+"个金币",
					"游戏币数",PlayInfor.Instance.getMoney().ToString()+"个游戏币"
				}
				);
			}
		}
		// The chain goes on from the experience tween's oncomplete, not from here.
	}
	private int cur_event_no = 0;
	private GameObject cur_object = null;
	private void InitEvent()
	{
		// Three ShowWin and nine NumEffect entries, matching the three windows and the nine
		// label/value pairs added below, where num_obj_list[i] pairs with max_num_list[i].
		string[] event_list = new string[15]
		{ 
			"ShowWin",
			"StarEffect",
			"NumEffect",
			"NumEffect",
			"NumEffect",
			"ShowWin",
			"NumEffect",
			"NumEffect",
			"NumEffect",
			"ShowWin",
			"NumEffect",
			"NumEffect",
			"NumEffect",
			"ExperienceEffect",
			"ShowButtom"
		};
		EventList.AddRange(event_list);
		cur_event_no = 0;
		win_obj_list.Add(ScoreWin);
		win_obj_list.Add(GoldWin);
		win_obj_list.Add(XPWin);
		num_obj_list.Add(KillEnemyNumLabel);
		max_num_list.Add(KillEnemyXPValue);
		num_obj_list.Add(RemainMineLabel);
		max_num_list.Add(LeaveMiningValue);
		num_obj_list.Add(TotalScoreLabel);
		max_num_list.Add(FinalScoreValue);
		num_obj_list.Add(GoldCollectNumLabel);
		max_num_list.Add(GoldenValue);
		num_obj_list.Add(GoldAwardNumLabel);
		max_num_list.Add(GoldenAward);
		num_obj_list.Add(TotalGoldNumLabel);
		max_num_list.Add(GoldenAward+GoldenValue);
		num_obj_list.Add(XPNumLabel);
		max_num_list.Add(KillEnemyXPValue);
        num_obj_list.Add(GoldAwardNumLabel_Copy);
        max_num_list.Add(GoldenAward);
		num_obj_list.Add(TotalXPLabel);
		max_num_list.Add(KillEnemyXPValue+GoldenAward);
	}

	/// <summary>
	/// Cleared by ShowAll, so oncomplete callbacks from stopped or finishing tweens no longer
	/// advance the chain.
	/// </summary>
	private bool Is_RunEvent = true;
	private void RunEvent()
	{
		if(!Is_RunEvent) return;

		// Past the last step the call does nothing.
		if(cur_event_no >= EventList.Count)
		{
			return;
		}
		string cur_event = EventList[cur_event_no];
		// Invoke calls the named method on this component after 0.1 s. The index advances at once,
		// so a second RunEvent before that moves on to the following step.
		this.Invoke(cur_event,0.1f);
		cur_event_no++;

	}

	private UILabel GetLabel(GameObject Obj)
	{
		UILabel label = Obj.GetComponent<UILabel>();
		// Logs an error and returns null when the object has no UILabel.
		if(null == label)
		{
			Debug.LogError("no label in this object");
		}
		return label;
	}


	/// <summary>
	/// Last star index handled by ShowOneStar; it starts at -1 so the first update, with value 0,
	/// is not skipped.
	/// </summary>
	private int cur_star_no = -1;
	private void StarEffect()
	{
		// With no stars to show, goes straight to the evaluation text, whose shake animation
		// continues the chain.
		if(star_count <=0 || star_count > 3)
		{
			SetEvaluate();
			return;
		}
		cur_star_no = -1;
		// Tweens an integer from 0 to star_count and passes each value to ShowOneStar. Example
		// with 2 stars: values 0, 1 and 2 arrive; stars 0 and 1 fly in and 2 is ignored.
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"name","StarEffect",
				"from",0,"to",star_count,
				"speed",1.0f,
				"onupdate","ShowOneStar",
            "ignoretimescale",true,
				"oncomplete","SetEvaluate"
				)
			);
	}

	private void ShowOneStar(int no)
	{
		// Several frames report the same value; only a change starts a new star.
		if(no == cur_star_no)
		{
			return;
		}
		cur_star_no = no;
		if(no >= star_count)
		{
			return;
		}
		GameObject cur_star = Stars[no];
		cur_star.SetActive(true);
		cur_star.GetComponent<UISprite>().spriteName = "star";

		cur_object = Stars[no];
        // MoveFrom starts the star at x -300, y -500 and slides it back to its placed position in
        // 0.5 s, then plays the pickup sound.
        iTween.MoveFrom(Stars[no]
            ,iTween.Hash(
            "x",-300, "y",-500,
            "time",0.5f

            , "oncomplete", "starOutSound", "oncompletetarget",gameObject
            ));
	}

    private void starOutSound()
    {
        PlaySound.Instance.StartSound("Golden_Pickup", false, 1.0f);
    }

	/// <summary>
	/// Reached from StarEffect's completion, or directly when there are no stars; the shake's
	/// oncomplete resumes the chain.
	/// </summary>
	private void SetEvaluate()
	{
		GetLabel(EvaluateLabel).text = evaluate;
		iTween.ShakeRotation(EvaluateLabel,
			iTween.Hash(
            "x", 30f,
            "y", 30f,
            "z", 0f,
            "time", 1.0f,
			"oncomplete","RunEvent","oncompletetarget",gameObject
				)
			);
	}


	private List<GameObject> num_obj_list = new List<GameObject>();
	private List<int> max_num_list = new List<int>();
	private int cur_num_no = 0;
	private GameObject cur_label = null;
	private void NumEffect()
	{
		cur_label = num_obj_list[cur_num_no];
		int max_num = max_num_list[cur_num_no];
		float time=0.0f;
		// Values under 10 count up in 0.1 s and all others in 1 s, so 500 takes as long as 20.
		if(max_num < 10)
		{
			time = 0.1f;
		}
		else
		{
			time = 1.0f;
		}
		
		cur_object = gameObject;
		iTween.ValueTo(
			gameObject,
			iTween.Hash("name","NumberEffect",
                        "from", 0f, 
            "to", max_num,
            "time", time,
                        "onupdate", "NumberChange",
			"oncomplete","RunEvent","oncompletetarget",gameObject
				)
			);
		// Advanced after the tween is created, so this call used the entry at the old index.
		cur_num_no++;

	}
    private int numberChangeCount = 0;
	private void NumberChange(int number)
	{
        
		GetLabel(cur_label).text = number.ToString();
        numberChangeCount+=1;
        // A count sound on every fourth update rather than on every frame.
        if (numberChangeCount % 4 == 0)
        {
            numberChangeCount = 0;
            PlaySound.Instance.StartSound("Alloy_Count", false, 0.7f);
        
        }


	}

	private List<GameObject> win_obj_list = new List<GameObject>();
	private int cur_win_no = 0;

	/*when show , create a shining effect*/
	private void ShowWin()
	{
		// Windows appear in the order InitEvent added them: score, gold, then XP.
		GameObject cur_win = win_obj_list[cur_win_no];
		cur_win.SetActive(true);
		cur_object = cur_win;
		// ScaleFrom grows the window from 1% to its full scale over 0.7 s.
		iTween.ScaleFrom(cur_win,
			iTween.Hash("x",0.01,"y",0.01,
			"time",0.7f,
			"oncomplete", "RunEvent",
			"oncompletetarget",gameObject,
			"easetype", iTween.EaseType.easeInExpo
			)
		);
		cur_win_no++;
	}

	private float new_XP_percent = 0.0f;
    private int XPChangeCount = 0;
	private void ExperienceEffect()
	{
		float old_XP_percent = PlayInfor.Instance.getExpPercent();
		int old_level = PlayInfor.Instance.getLevel();
		SavaExp();
		new_XP_percent = PlayInfor.Instance.getExpPercent();
		int new_level = PlayInfor.Instance.getLevel();
		// On a level-up the target goes past 1, so the slider runs to the end, wraps and
		// continues. Example: 0.7 before and 0.2 after a level-up gives a tween from 0.7 to 1.2.
		if(new_level > old_level)
		{
			new_XP_percent+=1;
		}
		cur_object = gameObject;
		// The duration in seconds equals the span of the bar covered; the example above lasts 0.5
		// s.
		iTween.ValueTo(gameObject,
			iTween.Hash("name","ExperienceEffect",
			"from",old_XP_percent,"to",new_XP_percent,
			"time",(new_XP_percent - old_XP_percent),
			"onupdate","XPSlideChange",
			"oncomplete","RunEvent",
			"oncompletetarget",gameObject
			)
		);
	}

	private void XPSlideChange(float number)
	{
		int level = (int)number;
		// Only the fraction drives the slider, so 1.2 shows 0.2.
		float slider = number - level;
		XPSlider.value = slider;
        XPChangeCount++;

        // Sound on every sixth update.
        if(XPChangeCount > 5)
        {
            XPChangeCount = 0;
            PlaySound.Instance.StartSound("Alloy_Count",false,1.0f);
        }
		
	}
	/*get star count due to the current status*/
	private void GetStarCount()
	{

		// One star each for buying at least 5 buildings, losing none, and keeping the main base at
		// 80% or more. Example: 6 bought, 0 lost and 0.75 give 2 stars.
		star_count = 0;
		if(GameControl.cur_game_buy_building >= 5)
		{
			star_count++;
		}
		if(GameControl.cur_game_destroy_building == 0)
		{
			star_count++;
		}
		if(GameControl.mainbase_blood_present >= 0.8f)
		{
			star_count ++;
		}

		// Winning the first or second level while it is the highest unlocked always gives three
		// stars.
		if(IsWin && PlayInfor.Instance.getSelectLevel() == 1 && PlayInfor.Instance.getGameLevel() == 1)
		{
			star_count = 3;
		}
		if(IsWin &&  PlayInfor.Instance.getSelectLevel() == 2 && PlayInfor.Instance.getGameLevel() == 2)
		{
			star_count = 3;
        }
		switch(star_count)
		{
		case 0:
			evaluate = "再接再厉";
			break;
		case 1:
			evaluate = "幸运的胜利";
			break;
		case 2:
			evaluate = "胜利";
			break;
		case 3:
			evaluate = "完美的胜利!";
			break;
		default:
			evaluate = "胜利的战场";
			break;
		}

		// star_count can only be 0 to 3 here, so the index stays inside STAR_AWARD.
		GoldenAward = STAR_AWARD[star_count];

	}

	private void ShowButtom()
	{
		Buttom.SetActive(true);
		cur_object = Buttom;
		// Slides the bottom bar up from a local y of -500.
		iTween.MoveFrom(Buttom,
			iTween.Hash(
			"x",0,"y",-500,"z",0,
			"time",1.0f,
			"oncomplete","RunEvent",
			"easetype",iTween.EaseType.easeInExpo,
			"islocal",true
				)
			);

		//check achieve
		Hashtable table = new Hashtable();
		// Achievement values are the current total gold and this round's kills, plus a level win
		// and a building count when those are earned.
		table.Add(CheckAchieve.AchieveType.Golden,PlayInfor.Instance.getGolden());
		table.Add(CheckAchieve.AchieveType.KillEnemy,KillEnemyNum);

		if(IsWin)
		{
			table.Add(CheckAchieve.AchieveType.GameLevel,1);
		}
		// Needs 6 bought buildings, one more than the star rule's 5, and none destroyed.
		if(GameControl.cur_game_destroy_building == 0 && GameControl.cur_game_buy_building >= 6)
		{
			table.Add(CheckAchieve.AchieveType.Building,6);
		}
		CheckAchieve.CheckAndShowAchieve(table,parent_panel);

		//back, home, bank  enable
		EnableTopPart();
        // Reads GameControl counters, so it must come before ClearData resets them.
        AndroidUserDefineEvent.SendEvent("Level_End", GameControl.cur_game_level.ToString(),
         new string[]{
         "关卡名称",LevelData.Instance.GetLevelNameById(GameControl.cur_game_level),
             "胜利情况",IsWin?("胜利"):("失败"),
             "此关卡金币数",GameControl.cur_game_golden.ToString()+"个金币",
             "此关卡游戏币数",GameControl.cur_game_money.ToString()+"个游戏币",
             "此关卡经验值",GameControl.cur_game_exp.ToString()+"经验值",
             "开启最大关卡",PlayInfor.Instance.getGameLevel().ToString()+"关",
             "复活次数","复活"+GameControl.cur_game_reborn_times.ToString()+"次"
         });
        ClearData();
	}

	public void ShowAll()
	{
		// Once every step has been dispatched, skipping does nothing; the last step is ShowButtom,
		// which the code below would otherwise run a second time.
		if(cur_event_no >= EventList.Count) return;
		Is_RunEvent = false;
		// Cancels a step still waiting on its 0.1 s Invoke, then stops any tween on the animated
		// object and on this one.
		CancelInvoke();
		if(null != cur_object)
		{
			iTween.Stop(cur_object);
		}

		iTween.Stop(gameObject);
		// Saves experience if ExperienceEffect has not already done so.
		SavaExp();
		ScoreWin.SetActive(true);
		ScoreWin.transform.localScale = new Vector3(1f,1f,1f);
		GoldWin.SetActive(true);
		GoldWin.transform.localScale = new Vector3(1f,1f,1f);
		XPWin.SetActive(true);
		XPWin.transform.localScale = new Vector3(1f,1f,1f);
		Buttom.SetActive(true);
		Buttom.transform.localScale = new Vector3(1f,1f,1f);
		for(int i = 0;i < star_count; i++)
		{
			Stars[i].SetActive(true);
			// Places stars at their local origin, overriding a fly-in stopped midway.
			Stars[i].transform.localPosition = Vector3.zero;
		}

		GetLabel(EvaluateLabel).text = evaluate;
		GetLabel(KillEnemyNumLabel).text = KillEnemyXPValue.ToString();
		GetLabel(RemainMineLabel).text = LeaveMiningValue.ToString();
		GetLabel(TotalScoreLabel).text = FinalScoreValue.ToString();
		GetLabel(GoldCollectNumLabel).text = GoldenValue.ToString();
		GetLabel(GoldAwardNumLabel).text = GoldenAward.ToString();
		GetLabel(TotalGoldNumLabel).text =  (GoldenValue + GoldenAward).ToString();
		GetLabel(XPNumLabel).text = KillEnemyXPValue.ToString();
        GetLabel(GoldAwardNumLabel_Copy).text = GoldenAward.ToString();
		GetLabel(TotalXPLabel).text = (KillEnemyXPValue+GoldenAward).ToString();
		LevelLabel.text = PlayInfor.Instance.getLevel().ToString();
		XPSlider.value = PlayInfor.Instance.getExpPercent();
		ShowButtom();
		EnableTopPart();
	}
    /// <summary>
    /// Resets the round counters for the next level; the level goes back to 1, not 0.
    /// </summary>
    private void ClearData()
    {
        /*clear all before entered to the home scene*/
        GameControl.cur_game_kill_enemy = 0;
        GameControl.cur_game_exp = 0;
        GameControl.cur_game_buy_building = 0;
        GameControl.cur_game_destroy_building = 0;
        GameControl.cur_game_golden = 0;
        GameControl.cur_game_level = 1;
        GameControl.cur_game_money = 0;
        GameControl.cur_game_rest_mining = 0;
        GameControl.cur_game_reborn_times = 0;
        GameControl.cur_game_wave = 0;
        GameControl.cur_game_kill_click_times = 0;

    }

    private void StopTopPart()
    {
        back_btn.enabled = false;
        home_btn.enabled = false;
        bank_btn.enabled = false;

    }


    private void EnableTopPart()
    {
        back_btn.enabled = true;
        home_btn.enabled = true;
        bank_btn.enabled = true;

    }
}
