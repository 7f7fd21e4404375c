/*
 * Toggles a settings bar on click. setout records whether the bar is out, and it decides whether
 * SettingAnimation plays forward or backward and whether the background turns to 180 or 0 degrees
 * with an orange or white tint. The button's collider is off during each toggle. recover then
 * shows the bar and unlocks its children after the animation, or hides the bar after the reverse
 * animation, before re-enabling the button.
 */
using UnityEngine;
using System.Collections;

public class SettingBtn : MonoBehaviour {
	public GameObject bar;
	public GameObject background;
	bool setout;
	// Use this for initialization
	void Start () {
		setout=false;
		bar.SetActive(false);
	}

    
	void OnClick()
	{
        // recover waits with WaitForSeconds, which uses scaled time, so a time scale of 0 would
        // keep it from finishing.
        Time.timeScale = 1;
		PlaySound.Instance.StartSound ("Btn_Setting",false,1);
		gameObject.collider.enabled = false;
		StartCoroutine (recover ());
		if (!setout) {
			animation["SettingAnimation"].time = 0;
			animation["SettingAnimation"].speed=1;
			animation.Play();
			iTween.RotateTo(background,iTween.Hash("z",180, "time",0.5f));
			setout=true;
            background.GetComponent<UISprite>().color = new Color(211/255f, 102/255f, 0);
		} else{
			// Starting at the clip's end with speed -1 plays the animation in reverse.
			animation["SettingAnimation"].time = animation["SettingAnimation"].clip.length;
			animation["SettingAnimation"].speed=-1;
			animation.Play("SettingAnimation");
			iTween.RotateTo(background,iTween.Hash("z",0, "time",0.5f));
			setout=false;
            background.GetComponent<UISprite>().color = Color.white;
		}
	}
	IEnumerator recover(){
		if (bar.activeSelf) {
						yield return new WaitForSeconds (animation ["SettingAnimation"].clip.length);
						bar.SetActive (false);
				} else {
            bar.SetActive(true);
						for(int i=0;i<bar.transform.childCount;i++){
				bar.transform.GetChild(i).collider.enabled=false;
						}
						yield return new WaitForSeconds(animation ["SettingAnimation"].clip.length);
						for(int i=0;i<bar.transform.childCount;i++){
							bar.transform.GetChild(i).collider.enabled=true;
						}
				}
		// An extra 0.3 seconds passes before the button accepts clicks again.
		yield return new WaitForSeconds(0.3f);

		if (gameObject.collider.enabled == false) {
			gameObject.collider.enabled = true;
		}
	}
}
