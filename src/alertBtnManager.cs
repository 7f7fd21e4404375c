/*
 * Counts open alert dialogs and decides when scroll-zone touch returns. Each dialog calls
 * showScrollZone as it closes, and the first check runs 0.3 s after Start.
 */
using UnityEngine;

public class alertBtnManager : MonoBehaviour {

	private int calAlertDialog;
	public GameObject scrollZone;
	public GameObject buy_tip;
	// Use this for initialization
	void Start () {
		Invoke("CheckGuid",0.3f);
	}

	void CheckGuid(){
		// With no dialog counted, the buy tip appears only if tank status (1,2) is 0 and the game
		// level is above 1.
		if(calAlertDialog == 0){
			if(TankStatusInfor.Instance.getTankStatus(1,2) == 0 && PlayInfor.Instance.getGameLevel() > 1){
				buy_tip.SetActive(true);
				TouchControl2dT.Set2dToolTouch(false);
			}
		}else{
			TouchControl2dT.Set2dToolTouch(false);
		}
	}
	
	public void addAlertDialog(){
		calAlertDialog++;
	}

	void showScrollZone(){
		// Each closing dialog decrements; the last one brings the count back to zero.
		if(calAlertDialog > 1) {
			calAlertDialog--;
			return ;
		}
		calAlertDialog = 0;
		//刚开始要出现
		if(TankStatusInfor.Instance.getTankStatus(1,2) == 0 && PlayInfor.Instance.getGameLevel() > 1){
			buy_tip.SetActive(true);
			TouchControl2dT.Set2dToolTouch(false);
		}else{
			TouchControl2dT.Set2dToolTouch(true);
		}
	}
}
