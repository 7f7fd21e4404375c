/*
 * Receives share results. ShareResultHandler prints the shared info as JSON on success, or the
 * error code and message on failure. ShareResult logs the result string it is sent.
 */
using UnityEngine;  
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;

public class Share : MonoBehaviour {
	
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	static Dictionary<string,int> retcode = new Dictionary<string, int>() {  
		{ "success", 0 },  
		{ "fail",	 -1 },
		{ "cancle",  -2}
	}; 
		
	string share_content = "我在玩一个全新风格的自定义路线塔防游戏呀！可以自己画路线控制军队迎敌，很好玩！小伙伴们一起来吧！";
	// Use this for initialization
	void Start () {
	}
	
	/*
	 *如果是使用自动分享，将会调用此方法处理分享完成之后的结果
	 */
	void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error,bool end) {  
		if (state == ResponseState.Success)
		{
			print("share result :");
			print(MiniJSON.jsonEncode(shareInfo));
		}
		else if (state == ResponseState.Fail){  
			print("fail! error code = "+error["error_code"]+"; error msg = "+error["error_msg"]);
		}
	} 
	
	void ShareResult(string res) {
		Debug.Log (res);
		switch(res)
		{
		case "success":
			break;
		case "fail":
			break;
		case "cancle":
			break;
		}
	}
	
}
