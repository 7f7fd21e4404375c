/*
 * Shows the placement window over a frozen game, hiding untouch_list while it is open. HideWindow
 * reactivates every listed object, then either keeps time at 0 or restores
 * GameControl.orig_timescale.
 */
using UnityEngine;

public class CreateMenu : MonoBehaviour {
	public GameObject[] untouch_list = null;
	
	
	public void HideWindow(bool pause) {
		if (this.gameObject.activeSelf) {
			ResumeUntouchGameObj();
			this.gameObject.SetActive(false);
		}
		if (pause) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = GameControl.orig_timescale;
		}
	}

	public void ShowWindow() {
		if (!this.gameObject.activeSelf) {
			SetUntouchGameObj();
			this.gameObject.SetActive(true);
		}
		Time.timeScale = 0;
	}

	private void SetUntouchGameObj() {
		for (int i = 0; i < untouch_list.Length; i++) {
			untouch_list[i].SetActive(false);
		}
	}

	private void ResumeUntouchGameObj() {
		for (int i = 0; i < untouch_list.Length; i++) {
			untouch_list[i].SetActive(true);
		}
	}
	

}
