/*
 * Handles the buttons of the placement menu. "Back" closes the menu and returns to the building
 * list with time still frozen. Any other button places the building chosen in SelectBuildingBtn at
 * this button's position and resumes play.
 */
using UnityEngine;

public class CreateBuildingBtn : MonoBehaviour {
	public GameObject game_bg;
	public GameObject building_list_bg;
	public GameObject building_list;
	private CreateMenu create_menu;
	private BuildingFactory building_factory;
	private Vector3 pos = Vector3.zero;
	private int order;
	public GameObject build_select_tip_go; 
	
	void Start() {
		create_menu = transform.parent.GetComponent<CreateMenu>();
		building_factory = GameObject.Find("MainBase").GetComponent<BuildingFactory>();
		// The placement point is captured once at Start: the button's x and y, with the
		// background's z.
		pos = new Vector3(transform.position.x, transform.position.y, game_bg.transform.position.z);
	}

	void OnClick() {
		
		PlaySound.Instance.StartSound("click") ;
		
		if (this.gameObject.name.Equals("Back")) {
			// Back is ignored while the build-select tip is showing.
			if(build_select_tip_go.activeSelf){

				return ;
			}
			create_menu.HideWindow(true);
			if (!building_list_bg.activeSelf) {
				building_list_bg.SetActive(true);
				building_list.SetActive(true);
			}
		} else {
			if(build_select_tip_go.activeSelf){
				build_select_tip_go.SetActive(false);
				Time.timeScale = GameControl.orig_timescale;
				AndroidKeyEvent.IsCanClickBackKey = true ;
			}
			
			if (building_factory != null) {
				TouchLayerControl.SetGameTouch(true);
				// The name after its first eight characters must parse as an int, or int.Parse
				// throws. That number is passed to Creator as the order.
				order = int.Parse(this.gameObject.name.Substring(8));
				create_menu.HideWindow(false);
				building_factory.Creator(pos, order);
				PlaySound.Instance.ShowUI(false) ;
				
				//埋点			
				AndroidUserDefineEvent.SendEvent("Building_Build", BuildingFactory.building_id.ToString(),
	            	new string[]{"建筑名称", "建筑名称"+TankData.Instance.GetBuildingNameById(int.Parse(BuildingFactory.building_id))
	            	, "花费水晶数", TankData.Instance.GetBuildingCostById(int.Parse(BuildingFactory.building_id)).ToString()+"个水晶数"});	
			}
		}
	}
}
