/*
 * Turns colliders on or off for each active "tablePanel" child of the scroll zone and for every
 * item under that child's first child. The zone is the object whose Awake ran last.
 */
using UnityEngine;

public class TouchControl2dT : MonoBehaviour {

	private static GameObject scrollZone;

	void Awake(){
		scrollZone = gameObject;
	}

	public static void Set2dToolTouch(bool is_2dT_can_touch){
		for (int i = 0; i < scrollZone.transform.childCount; i++) {
			if(!scrollZone.transform.GetChild(i).name.Contains("tablePanel")) continue;
			// Inactive panels are skipped, so their colliders keep their current state.
			if(!scrollZone.transform.GetChild(i).gameObject.activeSelf) continue;
			int num_p = scrollZone.transform.GetChild(i).GetChild(0).childCount;
			for (int j = 0; j < num_p; j++) {
				scrollZone.transform.GetChild(i).GetChild(0).GetChild(j).collider.enabled = is_2dT_can_touch;
			}
			scrollZone.transform.GetChild(i).collider.enabled = is_2dT_can_touch;
		}
	}

}
