/*
 * Handles home-screen buttons, choosing behaviour by the object's name. Start tells SceneManager
 * the home scene is active and, 0.3 seconds later, sets the sound and music icons from PlaySound's
 * state. Clicks toggle sound or music, open help, info or achievement dialogs while blocking game
 * touch, close them again, or send an end event and quit.
 */
using UnityEngine;  



public class beginBtnScript : MonoBehaviour
{
	
	public  GameObject help_win;
	public  GameObject Info_Box;
	public  GameObject AchieveTipBox;
	  
	UISprite sprite;
	
	void Start()
	{
		SceneManager.Instance.gotHomeScene ();
		Invoke ("SetSoundIcon", 0.3f);
	}
	/// <summary>
	/// sprite is cached only for SoundBtn and MusicBtn, and their click branches use it, so those
	/// clicks rely on this having run first.
	/// </summary>
	void SetSoundIcon (){
		if (this.name == "SoundBtn")
		{
			sprite = this.GetComponent<UISprite>();
			
			if (PlaySound.Instance.is_mute)
				sprite.spriteName = "no_sound";
			else
				sprite.spriteName = "sound";
		}
		
		else if (this.name == "MusicBtn")
		{
			sprite = this.GetComponent<UISprite>();
			if (PlaySound.Instance.is_bg_playing)
				sprite.spriteName = "music";
			else
				sprite.spriteName = "no_music";
		}
	}
	
	void OnClick()
	{

		if(this.name=="AwardButton")
		{
			// The achievement scene opens only above game level 1; otherwise a tip box is shown.
			if(PlayInfor.Instance.getGameLevel()>1){
				Application.LoadLevel("AchieveScene");
			}
			else{
				AchieveTipBox.SetActive(true);
				TouchLayerControl.SetGameTouchWithDialog(false);
			}
		}
		else if (this.name == "TeamInfo")
		{
			// Touch is disabled only when the box actually opens, so repeated clicks change
			// nothing.
			if (!(Info_Box.activeSelf)) {
				TouchLayerControl.SetGameTouchWithDialog(false);
				Info_Box.SetActive (true);
			}
		}
		else if (this.name == "Info_Box")
		{
			Info_Box.SetActive (false);
			TouchLayerControl.SetGameTouchWithDialog(true);
		}
		else if (this.name == "SoundBtn") 
		{
			if (PlaySound.Instance.is_mute)
			{
				sprite.spriteName = "sound";
				PlaySound.Instance.TurnOnSound();
			}
			else
			{
				PlaySound.Instance.TurnOffSound();
				sprite.spriteName = "no_sound";
			}
		}
		else if (this.name == "MusicBtn")
		{
			if (PlaySound.Instance.is_bg_playing)
			{
				sprite.spriteName = "no_music";
				PlaySound.Instance.StopMusic();
			}
			else
			{
				sprite.spriteName = "music";
				PlaySound.Instance.ResumeMusic();
			}
		}
		else if (this.name == "HelpBtn")
		{
			help_win.SetActive(true);
			TouchLayerControl.SetGameTouchWithDialog(false);
			AndroidKeyEvent.IsCanClickBackKey = false;
		}
		else if (this.name.CompareTo("exit_cancle") == 0)
		{
			// Hides the parent dialog the cancel button sits in.
			this.transform.parent.gameObject.SetActive(false);
			TouchLayerControl.SetGameTouchWithDialog(true);
		}
		else if (this.name.CompareTo("exit_confirm") == 0)
		{
			AndroidUserDefineEvent.SendEvent("Game_End", string.Empty,
			                                 new string[] { "玩家当前等级", PlayInfor.Instance.getLevel().ToString() + "级",
				"金币数", PlayInfor.Instance.getGolden().ToString() + "个金币",
				"游戏币数", PlayInfor.Instance.getMoney().ToString() + "个游戏币",
				"当前小时", System.DateTime.Now.Hour.ToString() + "点"});
			Application.Quit();
		}
		else if (this.name.CompareTo("AchieveConfirmBtn") ==0 )
		{
			AchieveTipBox.SetActive(false);
			TouchLayerControl.SetGameTouchWithDialog(true);
		}
		// Runs after every branch, including after the Application.Quit call.
		PlaySound.Instance.StartSound ("click",false,1);		
	}
}
