/*
 * Registers the loaded scene with SceneManager on start and holds the alert flag that initAllTable
 * sets for upgrade tips.
 */
using UnityEngine;

public class initScene : MonoBehaviour {

	bool isShowingAlter;
	// Use this for initialization
	void Start () {
		SceneManager.Instance.pushSceneName(Application.loadedLevelName);
	}

	public void setIsShowingAlter(bool isShowing){
		isShowingAlter = isShowing;
	}

	public bool getShowingAlter(){
		return isShowingAlter;
	}
	
}
