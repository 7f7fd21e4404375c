/*
 * Handles a click on one building item. If its cost label exceeds the current mining, it plays an
 * error sound and does nothing else. Otherwise it stores the id after the four-character item
 * prefix (for example "231" from item231), opens the placement window and hides the building list.
 */
using UnityEngine;

public class SelectBuildingBtn : MonoBehaviour {
    public GameObject create_building_obj;
    public GameObject building_list_obj;
    public GameObject building_list;

    public UILabel mineCost = null;
    public GameObject panelGame = null;
    public GameObject Cover = null ;
    private Mining mining = null;
    void OnClick()
    {
        if (mining == null)
            mining = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();

        int costnum = int.Parse(this.mineCost.GetComponent<UILabel>().text);

        if (costnum > mining.GetMining())
        {
            PlaySound.Instance.StartSound("Btn_Error");
            return;
        }
        PlaySound.Instance.StartSound("click");
        BuildingFactory.building_id = transform.name.Substring(4);
        create_building_obj.GetComponent<CreateMenu>().ShowWindow();
        
        if (building_list_obj.activeSelf) {
            building_list_obj.SetActive(false);
            building_list.SetActive(false);
        }        
    }
}
