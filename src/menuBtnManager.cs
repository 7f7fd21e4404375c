/*
 * Opens the tank info scene when an open card is released and scrollManager's isLock is false. The
 * id is built from the name digits plus the card level.
 */
using UnityEngine;

public class menuBtnManager : MonoBehaviour {

	private bool isOpen;
	public static Vector3 startPosition;
	public static Vector3 endPosition;
	public GameObject parent;

	// Use this for initialization
	void Start () {
	
	}

	public void setOpen(bool open){
		isOpen = open;
	}
	
	public bool getOpen(){
		return isOpen;
	}

	void OnUp(){
		if(!isOpen) return;
		GameObject real_scroller = transform.parent.parent.gameObject;
		scrollManager sm = real_scroller.GetComponent<scrollManager>();
		if(sm.isLock) return;
		if(name.Contains("item")){
			tk2dTextMesh[] text_meshes = GetComponentsInChildren<tk2dTextMesh>();
			// The second text mesh in hierarchy order is read as the level. An empty value or "0"
			// counts as level 1 with hasTankStatus(false), so "item23" at level 0 gives 231.
			string level_lab = text_meshes[1].text;
			int level = 0;
			if(level_lab.Length == 0 || int.Parse(level_lab) == 0){
				PlayInfor.Instance.hasTankStatus(false);
				level ++;
				
			}else{
				level = int.Parse(level_lab);
				PlayInfor.Instance.hasTankStatus(true);
			}
			BuildingInfoData.id = int.Parse(name.Substring(4,1))*100+int.Parse(name.Substring(5,1))*10+level;
			PlaySound.Instance.StartSound("Level_Select",false,1);
			Application.LoadLevel("TankInfoScene");
		}
	}
}
