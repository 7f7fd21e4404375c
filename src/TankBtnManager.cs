/*
 * Switches between six scroll panels using the menu buttons. Clicking menuBtnN shows panel N at
 * its on-screen spot, moves the other panels aside and hides them, and swaps the button sprites.
 * The panels are gathered from ScrollZone's children on the first click.
 */
using UnityEngine;

public class TankBtnManager : MonoBehaviour {

	private bool init_scroll_zone;
	public GameObject ScrollZone;
	GameObject[] panel_obj = new GameObject[7];
	GameObject alter_dialog;
	GameObject tableView;

	UISprite[] menu_btn_sprite = new UISprite[6];

	// Use this for initialization
	void Start () {
		// Only menu buttons cache the six sprites, and ChangeMenuBtnSprite reads this cache.
		if(gameObject.name.Contains("menuBtn")){
			for (int i = 1; i <=6; i++) {
				string btn_name = "menuBtn"+i;
				menu_btn_sprite[i-1] = GameObject.Find(btn_name).GetComponent<UISprite>();
			}
		}
	}
	
	void OnClick () {
		// Children are stored from index 1, so panel_obj[i] matches menuBtn i and slot 0 stays
		// empty.
		if(!init_scroll_zone){
			init_scroll_zone = true;
			int panel_index = 1;
			foreach(Transform child in ScrollZone.transform){
				panel_obj[panel_index] = child.gameObject;
				panel_index++;
			}
		}
		if(name == "updateTank"){
			TankStatusInfor.Instance.updateTankStatus();
			return;
		}else if(name == "BuildingItem_upgrade"){
			Debug.Log("click me on TankBtnManager Script");
			return;
		}
		PlaySound.Instance.StartSound("Alloy_Count",false,1);
		for (int i = 1; i <=6; i++) {
			string btn_name = "menuBtn"+i;
			if(name == btn_name){
				panel_obj[i].SetActive(true);
				ChangeMenuBtnSprite(i);
				panel_obj[i].transform.localPosition = new Vector3(0,364,0);
			}else{
				panel_obj[i].transform.localPosition = new Vector3(700,376,0);
				panel_obj[i].SetActive(false);
			}
		}
	}

	void ChangeMenuBtnSprite(int i){
		for (int j = 1; j <=6; j++) {
			if(j == i){
				// The selected button i uses "tc"+2i and the others use "tc"+(2j-1). For example,
				// selecting 3 gives tc1, tc3, tc6, tc7, tc9, tc11.
				menu_btn_sprite[j-1].spriteName = "tc"+(i*2);
			}else{
				menu_btn_sprite[j-1].spriteName = "tc"+((j-1)*2+1);
			}
		}
	}
}
