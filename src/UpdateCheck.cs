/*
 * On start, resets the first-play time when PlayInfor.VersionCode is above the stored VersionCode.
 * It then shows UpdateBox and blocks game touch once 31 or more whole days have passed since first
 * play, measured in Beijing time.
 */
using UnityEngine;
using System;

public class UpdateCheck : MonoBehaviour {
	public GameObject UpdateBox;
	// Use this for initialization
	void Start () {
		int oldVersionCode = DesCode.GetInt("VersionCode");

		if (PlayInfor.VersionCode > oldVersionCode){	
			PlayInfor.Instance.ChangeFirstPlayTime();
		}
		
		DateTime FirtsPlayTime = PlayInfor.Instance.GetFirstPlayTime();
		
		// Days counts whole days only; for example, 30 days and 23 hours gives 30.
		if(NetTime.GetBeijingTime().Subtract(FirtsPlayTime).Days >= 31)
		{
			UpdateBox.SetActive(true);
			TouchLayerControl.SetGameTouchWithDialog(false);
		}
	}
}
