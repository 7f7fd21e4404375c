/*
 * Fills a dialog with the name and sprite of building BuildingInfoData.id and blocks game touches
 * while it shows; clicking the "confirm" object hides it and restores touches.
 */
using UnityEngine;

public class BuyNewBuilding : MonoBehaviour {
	private int id;
	public GameObject newbuildingdialog;
	public UISprite building_sprite;
	public UILabel building_name;
	// Use this for initialization
	void  Start (){
		id = BuildingInfoData.id;
		building_name.text = TankData.Instance.GetBuildingNameById(id);
		building_sprite.spriteName = TankData.Instance.GetBuildingSpriteNameById(id);
		building_sprite.MakePixelPerfect();
		TouchLayerControl.SetGameTouchWithDialog(false);
	}
	
	void OnClick (){
		if (name.CompareTo("confirm") == 0){
			newbuildingdialog.SetActive(false);
            TouchLayerControl.SetGameTouchWithDialog(true);
		}
	}
}
