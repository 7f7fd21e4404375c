/*
 * Runs a guided purchase. Clicking "bt" hides the type button, shows the buy step, retargets the
 * hand tween and forwards the click to the real button. Clicking "buy_bg" hides the tip, replays a
 * tap on item12 and restores game touch.
 */
using UnityEngine;

public class buyTip : MonoBehaviour {

	public GameObject hand;
	public GameObject buy;
	public GameObject type_bt;
	public GameObject real_type_bt;
	public GameObject real_scrollzone;
	private GameObject item12;

	// Use this for initialization
	void Start () {
		TouchLayerControl.SetGameTouchWithTips(false);
		if(real_scrollzone == null) return;
		TouchControl2dT.Set2dToolTouch(false);
	
	}
	
	void OnClick () {
		if(name.CompareTo("bt") == 0){
			type_bt.SetActive(false);
			buy.SetActive(true);
			hand.GetComponent<TweenPosition>().from = new Vector3(0,0,0);
			hand.GetComponent<TweenPosition>().to = new Vector3(0,50,0);
			real_type_bt.SendMessage("OnClick",SendMessageOptions.RequireReceiver);
		}else if(name.CompareTo("buy_bg") == 0){
			transform.parent.gameObject.SetActive(false);
			item12 = GameObject.Find("item12");
			if(item12 == null){
				TouchLayerControl.SetGameTouchWithTips(true);
				return ;
			}
			// OnDown goes to item12's grandparent and OnUp goes to item12, which mimics a released
			// tap. RequireReceiver logs an error if there is no handler.
			item12.transform.parent.parent.SendMessage("OnDown",SendMessageOptions.RequireReceiver);
			item12.SendMessage("OnUp",SendMessageOptions.RequireReceiver);
			TouchLayerControl.SetGameTouchWithTips(true);
		}
	}
}
