/*
 * On start, registers this object's name as the ShareSDK callback target and opens ShareSDK;
 * _callback passes incoming data on to ShareSDK.
 */
using UnityEngine;
using cn.sharesdk.unity3d;

public class ShareRecall : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ShareSDK.setCallbackObjectName (this.name);
		ShareSDK.open ("YOUR_SHARESDK_APP_KEY");
	}

	void _callback(string data) {
		ShareSDK._callback(data);
	}
	
}
