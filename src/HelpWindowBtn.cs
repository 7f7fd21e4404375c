/*
 * Handles the help window's button clicks: every click plays a sound, and only the button named
 * HelpExit closes its grandparent window, restores touch and the back key, and reopens the pause
 * window when one is assigned.
 */
using UnityEngine;

public class HelpWindowBtn : MonoBehaviour {

    public GameObject gamescene_pause_win;
	void OnClick()
    {
        PlaySound.Instance.StartSound("click", false, 1f);
        if (name.CompareTo("HelpExit")==0)
        {
            transform.parent.parent.gameObject.SetActive(false);
            TouchLayerControl.SetGameTouchWithDialog(true);
            AndroidKeyEvent.IsCanClickBackKey = true;
            if (gamescene_pause_win != null)
            {

                gamescene_pause_win.SetActive(true);
                TouchLayerControl.SetGameTouch(false);

            }
            
        }
    }
}
