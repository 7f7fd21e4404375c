/*
 * On start, clears all saved player data and the "TankFirstInit" key.
 */
using UnityEngine;

public class test : MonoBehaviour {
	public GameControl ctr;
	// Use this for initialization
	void Start () {
		PlayInfor.Instance.ClearAllData();
		DesCode.DeleteDesKey("TankFirstInit");
	}
	
	void OnClick () {
		
	}
}
