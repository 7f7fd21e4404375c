/*
 * Turns a key event name into a UI action that depends on the loaded scene. For "BACK", the start
 * scene shows the exit window and disables game touch behind it. The game scene pauses or resumes
 * by sending OnClick to one of two buttons, and any other scene sends OnClick to the back button.
 * "HOME", "MENU" and any other name are ignored.
 */
using UnityEngine;

public class AndroidKeyEvent : MonoBehaviour {

    public GameObject exit_win;
    public GameObject pause_cancle_bt;
    public GameObject pause_button;
    public GameObject back_bt;

    /// <summary>
    /// Static gate that is checked only in BeginScene and GameScene; other scenes ignore it.
    /// </summary>
    public static bool IsCanClickBackKey = true;

    void KeyEvent(string key_event)
    {
        Debug.Log(key_event);
        switch (key_event)
        {
            case "BACK":
                if (Application.loadedLevelName.CompareTo("BeginScene") == 0)
                {
                    if (!IsCanClickBackKey)
                        return;

                    if (exit_win == null)
                    {
                        exit_win = GameObject.Find("ExitGameWindow");
                    }
                    exit_win.SetActive(true);
                    TouchLayerControl.SetGameTouchWithDialog(false);
                }
                else if (Application.loadedLevelName.CompareTo("GameScene") == 0)
                {
                    if (!IsCanClickBackKey)
                        return;

                    if (pause_button == null || pause_cancle_bt == null)
                        return;
                    
                    // A time scale of zero counts as paused, so back resumes through the cancel
                    // button; otherwise back pauses the game.
                    if (Time.timeScale == 0)
                    {
                        pause_cancle_bt.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        pause_button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    }

                }
                else
                {
                    if (back_bt == null)
                        return;
                    back_bt.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                }
                break;
            case "HOME":
                break;
            case "MENU":
                break;
            default:
                break;
        }
    }
}
