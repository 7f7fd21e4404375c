/*
 * Builds six tank panels at scene start. Panel 1 lists tiers 1–5 together, and panels 2–6 each
 * list one tier. Each card's lock state, cost and sprites come from TankData, TankStatusInfor and
 * PlayInfor. Cards are then reordered so open cards come first, and the scroll width is set. Every
 * tip shown increments alertBtnManager's dialog count, and showScrollZone decrements it as the tip
 * closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class initAllTable : MonoBehaviour {

	public GameObject gameZone;
	public GameObject initObj;
	private Object table_panel_prefab;
	private Object item_prefab;
	public GameObject alertDiaObj;
	private alertBtnManager myAlertManager;

	//the num_kind mean the count of tanks in the panel.
	private int[] num_kind = new int[5]{6,5,5,5,4};


	/// <summary>
	/// Static, so the value survives scene reloads. Once one upgrade tip has been shown, later
	/// builds show none.
	/// </summary>
	static bool upgrade_tips = true;
	

	// Use this for initialization
	void Start () {
		myAlertManager = alertDiaObj.GetComponent<alertBtnManager>();
		// A stored failure tip is shown once and then deleted. The count is raised first so that
		// showScrollZone can balance it.
		if(!string.IsNullOrEmpty(PlayerPrefs.GetString("FAIL_TIPS"))){
			myAlertManager.addAlertDialog();
			ShowTips.Show("战斗宝典",PlayerPrefs.GetString("FAIL_TIPS"),GameObject.Find("Anchor"),alertDiaObj,"showScrollZone");
			PlayerPrefs.DeleteKey("FAIL_TIPS");
		}
		table_panel_prefab = Resources.Load("TankChoose2d/TablePanel");
		item_prefab = Resources.Load("TankChoose2d/TankItem");
		// Running row total for panel 1. It offsets each tier's cards and sets the scroll width.
		float row_count = 0;
		// ti 1 is the combined panel. ti 2–6 hold tier ti-1 alone and start hidden at x 700.
		for (int ti = 1; ti <=6; ti++) {
			GameObject table_panel = (GameObject)Instantiate(table_panel_prefab);
			table_panel.name = "tablePanel"+ti;
			table_panel.transform.parent = gameZone.transform;
			table_panel.transform.localPosition = new Vector3(700f,0f,0f);
			scrollManager theSm = table_panel.GetComponentInChildren<scrollManager>();
			GameObject theGameObj = table_panel.gameObject.transform.GetChild(0).gameObject;
			if(ti == 1){
				for (int i = 1; i <=5; i++) {
					// Offsets are 0, 6, 11, 16, 21, giving 25 rows in total. The width is
					// 190.2*25-513.1 = 4241.9.
					setDataForTableView(i,(int)row_count,theGameObj,true);
					row_count += num_kind[i-1];

				}
				table_panel.transform.localPosition = new Vector3(0,364f,0);
				theSm.setGameObjeAndWidth(theGameObj,190.2f* row_count - 513.1f);
				// Open cards are placed first and locked cards after them, each 190 lower than the
				// last, starting at y -190.
				int index1 = 0;
				foreach(Transform child_child1 in theGameObj.transform){
					if(child_child1.GetComponent<itemScript>().getOpen()){
						child_child1.localPosition = new Vector3(0,-190*(index1+1),0);
						index1 ++;
					}
				}
				foreach(Transform child_child1 in theGameObj.transform){
					if(!child_child1.GetComponent<itemScript>().getOpen()){
						child_child1.localPosition = new Vector3(0,-190*(index1+1),0);
						index1 ++;
					}
				}
			}else{
				table_panel.SetActive(false);
				// StartCoroutine runs the body up to its first yield immediately, so the cards
				// exist before the relayout below.
				StartCoroutine(setDataForTableViewAsync(ti-1,0,theGameObj,false));
					
				int index = 0;
				foreach(Transform child_child in theGameObj.transform){
					if(child_child.GetComponent<itemScript>().getOpen()){
						child_child.localPosition = new Vector3(0,-190*(index+1),0);
						index ++;
					}
				}
				foreach(Transform child_child in theGameObj.transform){
					if(!child_child.GetComponent<itemScript>().getOpen()){
						child_child.localPosition = new Vector3(0,-190*(index+1),0);
						index ++;
					}
				}
				// Tier 1 on its own panel drops item 1, so it uses one row fewer: 190.2*5-513.1 =
				// 437.9.
				if(ti-1 == 1){
					theSm.setGameObjeAndWidth(theGameObj,190.2f* (num_kind[ti-2]-1) - 513.1f);
				}else{
					theSm.setGameObjeAndWidth(theGameObj,190.2f* (num_kind[ti-2]) - 513.1f);
				}

			}

			
		}
		// Safe to release here because every setDataForTableView call, including the coroutine's,
		// has already finished.
		table_panel_prefab = null;
		item_prefab = null;
	}

	IEnumerator setDataForTableViewAsync(int number,int row_offset,GameObject gaObj,bool is_first_panel){
		setDataForTableView(number,row_offset,gaObj,is_first_panel);
		yield return 0;
	}
	
	/// <summary>
	/// Creates one card per item of a tier. Cards are named "item"+tier+index, and the id is
	/// tier*100+index*10+1, so tier 2, item 3 gives 231.
	/// </summary>
	void setDataForTableView(int number,int row_offset,GameObject gameObj,bool is_first_panel){
		for (int i = 1; i <=num_kind[number-1]; i++) {
			int id = number*100+i*10+1;
			// Off panel 1, only id 111 (tier 1, item 1) is under 120 and gets skipped.
			if(id < 120 && !is_first_panel) continue;
			int level = PlayInfor.Instance.getLevel();
			int g_level = PlayInfor.Instance.getGameLevel();
			int buildLevel = TankData.Instance.GetBuildingLockLevelById(id);
			int buildGLevel = TankData.Instance.GetBuildingMinOpenLevelById(id);
			int owned_level = TankStatusInfor.Instance.getTankStatus(number,i);

			GameObject table_item = (GameObject)Instantiate(item_prefab);
			table_item.name = "item"+number+""+i;
			itemScript theItem = table_item.GetComponent<itemScript>();
			theItem.setBuildingNameLabel(""+TankData.Instance.GetBuildingNameById(id));
			theItem.setLevelLabel(""+owned_level);
			theItem.setDetailInfor(TankData.Instance.GetBuildingDescriById(id));
			// Shows MAX at max level and the base price at level 0. Otherwise it shows the price
			// of id+owned_level, so 231 owned at 2 shows the price of 233.
			if(owned_level == TankData.Instance.GetBuildingMaxLevelById(id)){
				theItem.setCost("MAX");
			}else if(owned_level == 0){
				theItem.setCost(""+TankData.Instance.GetBuildingBuyCostById(id));
			}else{
				theItem.setCost(""+TankData.Instance.GetBuildingBuyCostById(id+owned_level));
			}
			theItem.setSpBuildBg(TankData.Instance.GetBuildingSpriteNameById(id));
			// The very first item has no decoration sprite.
			if(number == 1 && i == 1){
				theItem.setSpDec("null");
			}else{
				theItem.setSpDec("tankBar"+number);
			}

			menuBtnManager theBtnManager = table_item.GetComponent<menuBtnManager>();
			// Owned cards are open and show the upgrade bar. An unowned card opens only when both
			// the player level and the game level reach their thresholds.
			if(owned_level > 0){
				theBtnManager.setOpen(true);
				theItem.setBuyBar("upgrade_bg");
				theItem.setLockBar(false);
				theItem.setLockSig(false,0);
				theItem.setLockSig2(false,0);
				theItem.setOpen(true);
			}else if(level >= buildLevel && g_level >= buildGLevel){
				theBtnManager.setOpen(true);
				theItem.setBuyBar("buyBar");
				theItem.setLockBar(false);
				theItem.setOpen(true);
				theItem.setLockSig(false,0);
				theItem.setLockSig2(false,0);
				// A first-time unlock shows a NewBuilding tip once. The flag is saved either way.
				if(TankStatusInfor.Instance.GetIsFirstShow(number,i)){
					TankStatusInfor.Instance.SaveHasShow(number,i);
					myAlertManager.addAlertDialog();
					ShowTips.Show(ShowTips.TipsType.NewBuilding,id,GameObject.Find("Anchor"),alertDiaObj,"showScrollZone");
				}else{
					TankStatusInfor.Instance.SaveHasShow(number,i);
				}
			}else if(level >= buildLevel){
				theBtnManager.setOpen(false);
				theItem.setBuyBar("buyBar");
				theItem.setLockSig(false,0);
				theItem.setLockSig2(true,buildGLevel);
			}else if(g_level >= buildGLevel){
				theBtnManager.setOpen(false);
				theItem.setBuyBar("buyBar");
				theItem.setLockSig(true,buildLevel);
				theItem.setLockSig2(false,0);
			}else if(owned_level == 0){
				theBtnManager.setOpen(false);
				theItem.setBuyBar("buyBar");
				theItem.setCost("");
				theItem.setLevelLabel("");
				theItem.setLockSig(true,buildLevel);
				theItem.setLockSig2(true,buildGLevel);
			}

			// Tiers above 4 show no tank sprite.
			if(number > 4){
				theItem.setSpTank("null");
			}else{
				theItem.setSpTank(TankData.Instance.GetTankSpriteNameById(id));
			}

			// Payment type comes from the id of the price shown: the next level's, or the base id
			// at level 0.
			if(TankData.Instance.GetBuildingBuyTypeById(id+owned_level) == "golden"){
				theItem.setSpDec2("golden");

				// The tip needs strictly more currency than the next level's price shown on the card.
				if(upgrade_tips && owned_level != 0 && PlayInfor.Instance.getGolden() > TankData.Instance.GetBuildingBuyCostById(id+owned_level)){
					// The flag is cleared before showing, so every later card and build skips this
					// tip.
					upgrade_tips = false;
					initScene tScene = initObj.GetComponent<initScene>();
					tScene.setIsShowingAlter(true);
					myAlertManager.addAlertDialog();
					ShowTips.Show(ShowTips.TipsType.UpgradeBuilding, id+owned_level,GameObject.Find("Anchor"),alertDiaObj,"showScrollZone");
				}
			}else{
				// Any buy type other than "golden" is priced in money. The same once-only upgrade
				// tip is checked against the money balance.
				theItem.setSpDec2("money");

				if(upgrade_tips && owned_level != 0 && PlayInfor.Instance.getMoney() > TankData.Instance.GetBuildingBuyCostById(id+owned_level)){
					upgrade_tips = false;
					initScene tScene = initObj.GetComponent<initScene>();
					tScene.setIsShowingAlter(true);
					myAlertManager.addAlertDialog();
					ShowTips.Show(ShowTips.TipsType.UpgradeBuilding, id+owned_level,GameObject.Find("Anchor"),alertDiaObj,"showScrollZone");
				}
			}

			table_item.transform.parent = gameObj.transform;

			// Tier 1 on panel 2 starts at item 2, so rows shift up one, and item 2 sits at y -190.
			if(number == 1 && !is_first_panel){
				table_item.transform.localPosition = new Vector3(0,-190*(i+row_offset-1),0);
			}else{
				table_item.transform.localPosition = new Vector3(0,-190*(i+row_offset),0);
			}
			// The local scale is reset to 1 after parenting.
			table_item.transform.localScale = new Vector3(1,1,1);
		}
	}



	struct Node{
		public tk2dTextMesh building_name;
		public tk2dTextMesh tank_level;
		public tk2dTextMesh building_des;
	}
	
}
