/*
 * Drives the category tabs and back button of the build panel. A menuBtnN click highlights tab N,
 * shows the matching header sprite, activates only the TablePanelN child of menuTableView and
 * refreshes the cost marks. BackBtn closes the panel through the BtnControl on
 * create_building_btn, resuming the objects hidden under "Btn_build" and the saved time scale.
 */
using UnityEngine;

public class SelectBuildingTypeBtn : MonoBehaviour {
    public GameObject menuTableView;
    public GameObject create_building_btn;
    public GameObject panelGame;
    public UISprite building_sprite;

	public GameObject Tips;

    private Mining mining_script;
    private int cur_mining;

    private UISprite[] menu_btn_sprite = new UISprite[6];
    private string[] menu_btn_sprite_name = { "build_all_btn", "build_car_btn", "build_tank_btn", 
                                              "build_plane_btn", "build_mine_btn", "build_paodan_btn"};
    private string[] building_sprite_name = {"all_building" , "car_building", "tank_building", 
                                             "plane_building", "mine_building", "pao_building"};

    void Start() {
        // Only tab buttons cache the six tab sprites, and BackBtn never reads them.
        // GameObject.Find only sees active objects, so all six tabs must be active when this Start
        // runs.
        if (gameObject.name.Contains("menuBtn")) {
            for (int i = 1; i <= 6; i++) {
                menu_btn_sprite[i - 1] = GameObject.Find("menuBtn" + i).GetComponent<UISprite>();
            }
        }
    }
    void OnClick()
    {
		PlaySound.Instance.StartSound("Alloy_Count") ;
		
        if (this.name == "BackBtn") {
            Time.timeScale = GameControl.orig_timescale;
            BtnControl btncontrol = create_building_btn.GetComponent<BtnControl>();
            btncontrol.ResumeUntouchGameObj("Btn_build");
            btncontrol.building_panel.SetActive(false);
            btncontrol.building_panel_list.SetActive(false);
            TouchLayerControl.SetGameTouch(true) ;
			PlaySound.Instance.ShowUI(false) ;
        }
        else if (this.name.Contains("menuBtn")) {
            // The tab number is the single character after "menuBtn": menuBtn3 gives 3, and only 1
            // to 6 match a tab.
            int choosenumber = int.Parse(this.name.Substring(7, 1));

            for (int i = 1; i <= 6; i++) {
                if (choosenumber == i) {
                    menu_btn_sprite[i - 1].spriteName = menu_btn_sprite_name[i - 1] + "_select";
                    building_sprite.spriteName = building_sprite_name[i - 1];
                }
                else {
                    menu_btn_sprite[i - 1].spriteName = menu_btn_sprite_name[i - 1];
                }
            }

            for (int i = 0; i < menuTableView.transform.childCount; i++) {
                // Panels are matched with Contains, so tab 3 shows the child whose name contains
                // TablePanel3.
                if (menuTableView.transform.GetChild(i).name.Contains("TablePanel" + choosenumber)) {
                    menuTableView.transform.GetChild(i).gameObject.SetActive(true);
                }
                else {
                    menuTableView.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            // Refreshed once the other panels are hidden, so only the chosen panel's labels count.
            RefreshPanel();

			
        }
    }

    /// <summary>
    /// Same affordability pass as InitBuildingData.RefreshPanel, followed by the empty-list tip.
    /// </summary>
    void RefreshPanel() {
        if (mining_script == null)
            mining_script = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();

        UILabel[] label_group = menuTableView.GetComponentsInChildren<UILabel>();
        int number = 0;
        cur_mining = mining_script.GetMining();
        for (int i = 0; i < label_group.Length; i++) {
            if (int.TryParse(label_group[i].text, out number)) {
                if (number > cur_mining) {
                    label_group[i].color = Color.red;
                    label_group[i].gameObject.transform.parent.gameObject.GetComponent<SelectBuildingBtn>().Cover.SetActive(true);
                }
                else {
                    label_group[i].color = Color.white;
                    label_group[i].gameObject.transform.parent.gameObject.GetComponent<SelectBuildingBtn>().Cover.SetActive(false);
                }
            }
        }

		// The length counts the labels of the active panel only, so the tip shows when the chosen
		// panel has no buildings.
		if(label_group.Length == 0)
		{
			this.Tips.SetActive(true) ;
		}
		else 
		{
			this.Tips.SetActive(false) ;
		}
    }
}
