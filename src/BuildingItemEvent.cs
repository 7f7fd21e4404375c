/*
 * Clicking an object named like "item23" reads its level label. An empty label gives level 1 and
 * hasTankStatus(false), so the id becomes 231, and then TankInfoScene loads asynchronously.
 */
using UnityEngine;

public class BuildingItemEvent : MonoBehaviour {

	void OnClick(){

		if(name.Contains("item")){
			string level_lab = transform.FindChild("BuildingItem_level").GetComponentInChildren<UILabel>().text;
			int level = 0;
			if(level_lab.Length == 0 ){
				PlayInfor.Instance.hasTankStatus(false);
				level ++;
				
			}else{
				level = int.Parse(level_lab);
				PlayInfor.Instance.hasTankStatus(true);
			}
			BuildingInfoData.id = int.Parse(name.Substring(4,1))*100+int.Parse(name.Substring(5,1))*10+level;
			Application.LoadLevelAsync("TankInfoScene");
			return;
		}
	}
}
