/*
 * Handles clicks in the building upgrade dialog, chosen by the clicked object's name. "cancle"
 * hides the dialog, "confirm" upgrades building BuildingInfoData.id, and other buttons fill in the
 * prompt, cost and currency icon before showing the dialog. Ids are read by digit: hundreds and
 * tens pick the status entry, and units are compared with the max level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TankInfoBtn : MonoBehaviour {
	public GameObject refresh_data;
	public GameObject upgrade_dialog;
    public GameObject new_building_dialog;
	public void OnClick() {
		if(name.CompareTo("cancle") == 0) {
			// y = -500 puts the dialog offscreen; y = -15 shows it.
			upgrade_dialog.transform.localPosition=new Vector3(0, -500f, 0);
            TouchLayerControl.SetGameTouchWithDialog(true);
			PlaySound.Instance.StartSound("click", false, 1);
			return;
		}
		if(name.CompareTo("confirm") == 0) {
			refresh_data.GetComponent<BuildingInfoData>().Upgrade();
			// For id 231 this passes 2 and (231-200)/10 = 3; status 1 after Upgrade opens the
			// new-building dialog.
			if (TankStatusInfor.Instance.getTankStatus(BuildingInfoData.id / 100, (BuildingInfoData.id - (BuildingInfoData.id / 100) * 100) / 10) == 1){
				new_building_dialog.SetActive(true);
				upgrade_dialog.transform.localPosition=new Vector3(0, -500f, 0);	
			}
            PlaySound.Instance.StartSound("shenji", false, 1);
		}
		if (name.CompareTo("upgrade") == 0)
            PlaySound.Instance.StartSound("click", false, 1);
		string spriteName = gameObject.GetComponent<UISprite>().spriteName;
		// Buttons already showing these sprites stop here.
		if (spriteName == "arrow_up_white" || spriteName == "finishUpdate2")
		{
			return;
		}   			
		int cost = 0;
		// 还未购买坦克
		if (!PlayInfor.Instance.hasbuyedTank()) {
			cost = TankData.Instance.GetBuildingBuyCostById(BuildingInfoData.id);
		}
		else {
			int maxLevel = TankData.Instance.GetBuildingMaxLevelById(BuildingInfoData.id);
			// Cost is the next level's (id+1) only below max level; otherwise it stays 0.
			if (BuildingInfoData.id % 10 < maxLevel) {
				cost = TankData.Instance.GetBuildingBuyCostById(BuildingInfoData.id + 1);
			}
		}
		if (TankStatusInfor.Instance.getTankStatus(BuildingInfoData.id / 100, (BuildingInfoData.id - (BuildingInfoData.id / 100) * 100) / 10) == 0) {
			upgrade_dialog.transform.FindChild("upgrade_bg").FindChild("contain").GetComponent<UILabel>().text = "购买此建筑需要";
		}
		else {
			upgrade_dialog.transform.FindChild("upgrade_bg").FindChild("contain").GetComponent<UILabel>().text = "升级此建筑需要";
		}
		upgrade_dialog.transform.FindChild("upgrade_bg").FindChild("cost").GetComponent<UILabel>().text = cost + "";
		// The icon follows the buy type of id+1, even when cost came from id.
		if(TankData.Instance.GetBuildingBuyTypeById(BuildingInfoData.id + 1) == "golden") {
            upgrade_dialog.transform.FindChild("upgrade_bg").FindChild("cost_sprite").GetComponent<UISprite>().spriteName = "golden_light";
		}
		else {
            upgrade_dialog.transform.FindChild("upgrade_bg").FindChild("cost_sprite").GetComponent<UISprite>().spriteName = "money_light";
		}
		// After confirm the labels are refreshed but the dialog is not shown again.
		if (name.CompareTo("confirm") == 0)
			return;
        upgrade_dialog.transform.localPosition=new Vector3(0, -15f, 0);
	}
}
