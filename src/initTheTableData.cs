/*
 * Builds the tank-choosing menu: six panels are placed side by side under menuTableView. The first
 * panel holds the items of all five groups, and each later panel holds one group. For each item,
 * setDataForTableView takes names, costs and unlock levels from TankData, the owned level from
 * TankStatusInfor, and funds and levels from PlayInfor. It then fills the item's labels and
 * sprites and may show one upgrade tip or a new-building tip.
 */
using UnityEngine;
using System.Collections;

public class initTheTableData: MonoBehaviour
{
	/// <summary>
	/// Indexed by group number minus one, so only groups 1 to 5 are valid.
	/// </summary>
	private int[] num_kind = new int[] { 6, 5, 5, 5, 4 }; //每个tablePanel对应有几个tank
	/// <summary>
	/// Static, so once one upgrade tip has shown, no later panel or menu instance shows another.
	/// </summary>
	static bool upgrade_tips = true;

	void Start()
	{
		// Funds are set before the panels are built because the upgrade-tip checks compare against
		// them.
		PlayInfor.Instance.setMoney(1000);        //临时加入，以便玩家后来购买坦克---------------
		PlayInfor.Instance.setGolden(1000);
		createTablePanel();
	}

	//1、创建所有的panel并把加入到父节点menuTableView里面
	void createTablePanel()
	{
		for (int i = 1; i < 7; i++) {

			//创建TablePanel
			GameObject newGameObject = (GameObject)Instantiate(Resources.Load("Tankchoose/TablePanel"));
			newGameObject.name = "TablePanel" + i;
			newGameObject.transform.parent = GameObject.Find("menuTableView").transform;
			newGameObject.transform.localPosition = new Vector3(480 * (i - 1), -0.2f, 0);
			newGameObject.transform.localScale = new Vector3(1, 1, 1);
			if (i == 1) { //默认设置point位置，《1》
				for (int j = 1; j <= 5; j++) { //设置各个建筑物的属性描述
					// Passing true keeps every slot, so panel 1 lists all 25 items.
					setDataForTableView(j, newGameObject, true);
				}
			} else {
				// Panel i shows group i - 1, so panel 2 shows group 1 and panel 6 shows group 5.
				StartCoroutine(setDataForTableAsync(i - 1, newGameObject, false)); //协程，通过预制产生的新物体《2》 
			}
		}
	}
	//协程，通过预制产生的新物体
	IEnumerator setDataForTableAsync(int number, GameObject gameObj, bool is_first_panel)
	{
		// Runs inside the StartCoroutine call, before the first yield, so the panel fills in the
		// same frame.
		setDataForTableView(number, gameObj, is_first_panel);
		yield return 0;
	}

	//3、为tankPanel添加获取相应的建筑物信息
	void setDataForTableView(int number, GameObject gameObj, bool is_first_panel)
	{	//设置各个建筑物的属性描述
		for (int i = 1; i <= num_kind[number - 1]; i++) {
			// Example: group 2, slot 3 gives 231; later lookups add the owned level to this base
			// id.
			int building_id = number * 100 + i * 10 + 1;
			// Only id 111 (group 1, slot 1) is below 120, so that item appears on the first panel
			// only.
			if (building_id < 120 && !is_first_panel) {
				continue;
			}
			int levelOfPalyer = PlayInfor.Instance.getLevel();            //获取等级信息
			int levelOfGame = PlayInfor.Instance.getGameLevel();
			int levelOfLock = TankData.Instance.GetBuildingLockLevelById(building_id); //根据资源名获取锁定需要的level和spriteName
			int levelOfOpen = TankData.Instance.GetBuildingMinOpenLevelById(building_id);//根据资源名获取打开需要的玩家level和game level
			GameObject newGameObject = (GameObject)Instantiate(Resources.Load("Tankchoose/BuildingItem"));
			newGameObject.name = "item" + number + "" + i;
			// Indexes follow the prefab's child order: label 0 is the name, 1 the description, 2
			// the cost and 3 the level.
			UILabel[] lableArray = newGameObject.GetComponentsInChildren<UILabel>();
			lableArray[0].text = TankData.Instance.GetBuildingNameById(building_id);
			int levelOfTank = TankStatusInfor.Instance.getTankStatus(number, i);           //获取用户此坦克的等级
			UISprite[] sprite_array = newGameObject.GetComponentsInChildren<UISprite>();
			if (levelOfTank == 0) {                                        //初始等级为0级时
				sprite_array[1].spriteName = "buyBar";
				lableArray[3].text = "";
				sprite_array[5].spriteName = "";
			} else {
				lableArray[3].text = "" + levelOfTank;
			}
			if (levelOfTank == TankData.Instance.GetBuildingMaxLevelById(building_id)) {
				lableArray[2].text = "MAX";
			} else {
				// Cost of the next step: at level 2, id 231 looks up 233.
				lableArray[2].text = TankData.Instance.GetBuildingBuyCostById(building_id + levelOfTank).ToString();   //升级price
			}
			lableArray[1].text = TankData.Instance.GetBuildingDescriById(building_id);

			// Level 0 is read as 1, so an unowned item takes its currency type from its base id.
			if (TankData.Instance.GetBuildingBuyTypeById(number * 100 + i * 10 + (levelOfTank == 0 ? 1 : levelOfTank)) == "golden") {
				sprite_array[2].spriteName = "golden";
				// The tip needs strictly more funds than the cost, and unowned items never trigger
				// it.
				if (upgrade_tips && levelOfTank != 0 && PlayInfor.Instance.getGolden() > TankData.Instance.GetBuildingBuyCostById(building_id + levelOfTank)) {
					upgrade_tips = false;
					ShowTips.Show(ShowTips.TipsType.UpgradeBuilding, building_id + levelOfTank, GameObject.Find("Anchor"));
				}
			} else {
				sprite_array[2].spriteName = "money";
				if (upgrade_tips && levelOfTank != 0 && PlayInfor.Instance.getMoney() > TankData.Instance.GetBuildingBuyCostById(building_id + levelOfTank)) {
					upgrade_tips = false;
					ShowTips.Show(ShowTips.TipsType.UpgradeBuilding, building_id + levelOfTank, GameObject.Find("Anchor"));
				}
			}

			if (number == 3 && i >= 2) {
				sprite_array[6].transform.position = new Vector3(17, 180, 1);
			}

			// This item has no tankBar background and a fixed icon position.
			if (number == 1 && i == 1) {
				sprite_array[4].spriteName = "";
				sprite_array[3].spriteName = TankData.Instance.GetBuildingSpriteNameById(building_id);
				sprite_array[6].transform.position = new Vector3(15, 183, 1);
			} else {
				sprite_array[4].spriteName = "tankBar" + number;
				sprite_array[3].spriteName = TankData.Instance.GetBuildingSpriteNameById(building_id);
				sprite_array[3].MakePixelPerfect();
			}
			sprite_array[6].spriteName = TankData.Instance.GetTankSpriteNameById(building_id);
			sprite_array[6].MakePixelPerfect();
			// Unlocked only when the player level reaches the lock level and the game level
			// reaches the open level.
			if (levelOfPalyer >= levelOfLock && levelOfGame >= levelOfOpen) {    //解锁了
				sprite_array[7].spriteName = "null";
				// Saving before showing means the new-building tip appears once per item.
				if (TankStatusInfor.Instance.GetIsFirstShow(number, i)) {
					TankStatusInfor.Instance.SaveHasShow(number, i);
					ShowTips.Show(ShowTips.TipsType.NewBuilding, building_id, GameObject.Find("Anchor"));
				}
			} else {
				sprite_array[6].alpha = 0.5f;
				sprite_array[3].alpha = 0.5f;
				sprite_array[1].alpha = 0.5f;
				lableArray[3].text = "";
			}

			newGameObject.transform.parent = gameObj.GetComponentInChildren<UIGrid>().transform;
			newGameObject.transform.localPosition = new Vector3(0, -130 * (i - 1), 0);
			newGameObject.transform.localScale = new Vector3(1, 1, 1);
		}
		UIGrid defineGrid = gameObj.GetComponentInChildren<UIGrid>();
		// Items were placed by hand at 130-unit steps, and the grid then lays them out again.
		defineGrid.repositionNow = true;      //构造物体列表时重新绘制一遍
	}
}
