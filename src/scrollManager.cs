/*
 * Tells taps on cards apart from drags. A press on the scroll background locks taps and records
 * the scroll value. A click with an unchanged value unlocks them, and cards check isLock before
 * acting. setGameObjeAndWidth stores the extent that limits the panel's vertical position.
 */
using UnityEngine;

public class scrollManager : MonoBehaviour {

	public GameObject panel;
	private float width;
	private tk2dUIScrollableArea theScroller;
	private float upPostion;
	private float downPostion;
	private bool hasMoved;
	private float movePos;
	public int calScroll = -3;
	public bool isLock= true;
	// Use this for initialization
	void Start () {
		theScroller = gameObject.GetComponent<tk2dUIScrollableArea>();
		// The handlers are crossed: the background's OnDown runs this OnUp, and its OnClick runs
		// OnDown.
		theScroller.backgroundUIItem.OnDown += OnUp;
		theScroller.backgroundUIItem.OnClick += OnDown;
	}

	void OnUp(){
		isLock = true;
		upPostion = theScroller.Value;
	}

	void OnDown(){
		downPostion = theScroller.Value;
		if(hasMoved) {
			hasMoved = false;
			return ;
		}
		// A change under 0.001 counts as no scroll, so the tap is released to the cards.
		if(Mathf.Abs(downPostion - upPostion) < 0.001){
			isLock = false;
		}
	}

	public void setGameObjeAndWidth(GameObject thePanel,float theWidth){
		width = theWidth;
	}

	private void checkTheScrollPostion(tk2dUIScrollableArea myScroller){
		movePos = myScroller.Value;
		if(Mathf.Abs(downPostion - movePos) > 0.001){
			hasMoved = true;
		}
		foreach(Transform child in panel.transform){
			GameObject child_obj = child.gameObject;
			if(Mathf.Abs(child.localPosition.y) < panel.transform.localPosition.y+145){
				child_obj.GetComponent<BoxCollider>().enabled = false;
			}else{
				child_obj.GetComponent<BoxCollider>().enabled = true;
			}
		}


		// Panel y is held in range. Below -10 it snaps to 0, and above width+100 it snaps to
		// width+17. For example, with width 437.9, anything above 537.9 becomes 454.9.
		if(panel.transform.localPosition.y < -10){
			panel.transform.localPosition = new Vector3(0,0,0);
		}
		if(panel.transform.localPosition.y > width+100){
			panel.transform.localPosition = new Vector3(0,width+17,0);

		}

	}


}
