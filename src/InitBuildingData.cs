/*
 * Builds the building selection panels once at Start and keeps their affordability marks current.
 * createTablePanel makes six TablePanel instances: TablePanel1 gathers categories 1 to 5, and
 * TablePanelN holds category N-1, matching the tabs that SelectBuildingTypeBtn switches between.
 * Each unlocked kind becomes an item whose id packs category, kind and level. The item's name
 * carries that id so SelectBuildingBtn can read it back. Items costing more than the current
 * mining are drawn in red with their Cover shown, and RefreshPanel repeats that check from the
 * cost labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class InitBuildingData : MonoBehaviour {
    /// <summary>
    /// Child widgets of one list item, filled by child name in setDataForTableView.
    /// </summary>
    private struct Node {
        public UISprite base_sprite;
        public UILabel white_mine_number_label;
        public UILabel base_name_label;

        public UISprite platfrom_sprite;
        public UISprite tank_sprite;
    }
    
    public GameObject building_list_prefab;
    public GameObject building_list_item_prefab;
    public GameObject menutable_obj;
    public GameObject tips;
    /// <summary>
    /// Number of kinds in each category, indexed by category minus one.
    /// </summary>
    private int[] num_kind = {6, 5, 5, 5, 4};

    private Mining mining_script;
    private int cur_mining;
    private int tank_level;
    private int id;

    StringBuilder string_temp = new StringBuilder();

    void Start() {
        

        mining_script = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();
        // Tank data is loaded before createTablePanel reads names, costs and sprites from it.
        TankData.Instance.InitData("Data/TankData");

        // Runs before the panels are built, so any entry it grants appears in them.
        TutorialBuy();

        createTablePanel();
        
    }

    /// <summary>
    /// At game levels 2, 4, 5, 7 and 8, unlocks one specific category and kind at level 1 unless
    /// the player already has it. For example, level 2 grants category 1, kind 2.
    /// </summary>
    void TutorialBuy()
    {
        if(PlayInfor.Instance.getGameLevel() == 2)
        {
            if(TankStatusInfor.Instance.getTankStatus(1, 2) < 1)
            {
                TankStatusInfor.Instance.setTankStatus(1, 2, 1);
            }
        }
        
        if(PlayInfor.Instance.getGameLevel() == 4)
        {
            if(TankStatusInfor.Instance.getTankStatus(4, 1) < 1)
            {
                TankStatusInfor.Instance.setTankStatus(4, 1, 1);
            }
        }
            
        if(PlayInfor.Instance.getGameLevel() == 5)
        {
            if(TankStatusInfor.Instance.getTankStatus(2, 1) < 1)
            {
                TankStatusInfor.Instance.setTankStatus(2, 1, 1);
            }
        }
            
        if(PlayInfor.Instance.getGameLevel() == 7)
        {
            if(TankStatusInfor.Instance.getTankStatus(3, 1) < 1)
            {
                TankStatusInfor.Instance.setTankStatus(3, 1, 1);
            }
        }
            
        if(PlayInfor.Instance.getGameLevel() == 8)
        {
            if(TankStatusInfor.Instance.getTankStatus(5, 1) < 1)
            {
                TankStatusInfor.Instance.setTankStatus(5, 1, 1);
            }
        }
    }

    void createTablePanel() {
        cur_mining = mining_script.GetMining();

        // Every panel gets the same local position, and only panel 1 starts active.
        Vector3 pos = new Vector3(0, -146, 0);
        Vector3 scale = new Vector3(1, 1, 1);

        for(int number = 1; number <= 6; number++)
        {
            GameObject go_panel = (GameObject)(Instantiate(building_list_prefab));
            go_panel.name = "TablePanel" + number;
            go_panel.transform.parent = menutable_obj.transform;
            go_panel.transform.localPosition = pos;
            go_panel.transform.localScale = scale;

            // Panel 1 collects all five categories, so it lists every unlocked building.
            if(number == 1)
            {
                for(int i = 1; i <= 5; i++)
                    setDataForTableView(i, go_panel);
            }
            else
            {
                setDataForTableView(number - 1, go_panel);
            }

            if (number == 1)
            {
                go_panel.SetActive(true);
                // Panel 1's empty-list tip shows when the panel's first child has no children.
                if (go_panel.transform.GetChild(0).childCount == 0)
                {
                    tips.SetActive(true);
                }
                else
                {
                    tips.SetActive(false);
                }
            }
            else
            {
                go_panel.SetActive(false);
            }
        }
             
    }


    void setDataForTableView(int number, GameObject gameObj)
    {
        for (int i = 1; i <= num_kind[number - 1]; i++)
        {
            // Category 1, kind 1 is never listed.
            if (number == 1 && i == 1)
                continue;
            tank_level = TankStatusInfor.Instance.getTankStatus(number, i);

            // Level 0 means the kind is not owned, so no item is made.
            if (tank_level == 0)
            {
                continue;
            }

            // Packs the id as decimal digits while kind and level stay below 10. Category 2, kind
            // 3, level 1 gives 231, and the item is then named item231.
            id = number * 100 + i * 10 + tank_level;
            
            GameObject go_item = (GameObject)(Instantiate(building_list_item_prefab));
            go_item.SetActive(true);
            // Reuses one StringBuilder, which Remove clears before each name is built.
            go_item.name = string_temp.Remove(0, string_temp.Length).Append("item").Append(number).Append(i).Append(tank_level).ToString();

            Node node = default(Node);
			// GetComponentInChildren<Transform> returns the item's own transform, and enumerating
			// a Transform yields only its direct children. The widgets must therefore sit one
			// level below the item.
			foreach (Transform temp_t in go_item.GetComponentInChildren<Transform>())
			{
				switch (temp_t.name)
				{
				case "BaseSprite":		node.base_sprite = temp_t.GetComponent<UISprite>();						break;
				case "whiteMine_number":node.white_mine_number_label = temp_t.GetComponent<UILabel>();				break;
				case "lab_dec":			node.base_name_label = temp_t.GetComponent<UILabel>();					break;
				case "Platform":		node.platfrom_sprite = temp_t.GetComponent<UISprite>();					break;
				case "SelfSprite":		node.tank_sprite = temp_t.GetComponent<UISprite>();						break;
				default:																						break;
				}

			}
							
            node.base_name_label.text = TankData.Instance.GetBuildingNameById(id);

            node.white_mine_number_label.text = TankData.Instance.GetBuildingCostById(id).ToString();

            // An item is unaffordable when its cost is above cur_mining: a cost of 200 against 150
            // turns red with the cover on, while an equal cost counts as affordable.
            if(TankData.Instance.GetBuildingCostById(id) > cur_mining)
            {
                node.white_mine_number_label.color = Color.red;
                go_item.GetComponent<SelectBuildingBtn>().Cover.SetActive(true);
            }
            else
            {
                node.white_mine_number_label.color = Color.white;
                go_item.GetComponent<SelectBuildingBtn>().Cover.SetActive(false);
            }

            int group = TankData.Instance.GetGroupById(id);
            string tankbarname = "tankBar1";
            // The platform sprite follows the group, and a group outside 1 to 5 keeps tankBar1.
            switch(group)
            {
                case 1:
                    tankbarname = "tankBar1";
                    break;
                case 2:
                    tankbarname = "tankBar2";
                    break;
                case 3:
                    tankbarname = "tankBar3";
                    break;
                case 4:
                    tankbarname = "tankBar4";
                    break;
                case 5:
                    tankbarname = "tankBar5";
                    break;
            }

            node.base_sprite.spriteName = TankData.Instance.GetBuildingSpriteNameById(id);
			// The sprite takes its native size first, then anything taller than 100 is forced to
			// 85 by 95.
			node.base_sprite.MakePixelPerfect() ;
			if(node.base_sprite.height > 100)
			{
				node.base_sprite.width = 85 ;
				node.base_sprite.height = 95 ;
			}
            node.platfrom_sprite.spriteName = tankbarname;
            node.tank_sprite.spriteName = TankData.Instance.GetTankSpriteNameById(id);

            go_item.transform.parent = gameObj.GetComponentInChildren<UIGrid>().transform;
            // Items are first placed 112 units apart before the grid lays them out itself.
            Vector3 pos = new Vector3(0, 0 - 112 * (i - 1), 0);
            Vector3 scale = new Vector3(1, 1, 1);
            go_item.transform.localPosition = pos;
            go_item.transform.localScale = scale;

        }

        UIGrid grid = gameObj.GetComponentInChildren<UIGrid>();
        // UIGrid repositions its children on its next update when this flag is set.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Re-marks affordability against the current mining using the label texts. Any label whose
    /// text parses as an int is taken as a cost, and its parent must carry SelectBuildingBtn.
    /// GetComponentsInChildren skips inactive objects by default, so only labels under the active
    /// panel are checked.
    /// </summary>
    public void RefreshPanel() {
        if(mining_script == null)
            mining_script = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();

        UILabel[] label_group = menutable_obj.GetComponentsInChildren<UILabel>();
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
    }
}
