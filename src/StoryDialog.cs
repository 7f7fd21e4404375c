/*
 * Shows a sequence of story, guide or help dialog entries while the game is paused, advancing one
 * entry per click. The three public Show methods build a DialogItem from level and wave data,
 * end-of-level data or lose tips, then hand it to ShowFirstDialog, which freezes time, hides the
 * listed objects and displays entry 0. OnClick hides every panel and shows the next entry. After
 * the last entry, ResumeObj restores the time scale, the hidden objects' earlier active states and
 * game touch input.
 */
using UnityEngine;

public class StoryDialog : MonoBehaviour {
	public Transform actor_left_dialog;
	public Transform actor_right_diaog;
	public Transform guide_image_dialog;
	public Transform image_dialog;
	private UISprite actor_left;
	private UILabel text_left;
	private UISprite actor_right;
	private UILabel text_right;
	private UISprite guide_image;
	private UILabel guide_text;
	private UISprite help_image;
	private UILabel help_text;
	public GameObject[] disappear_obj;
	DialogItem dialog_item;
	private int item_index;
	private int item_length;
	private int cur_level;
	private float orig_timescale;
	private bool[] active_state;
	bool is_first_close = true;
	public void ShowStoryDialog(int thislevel, int thiswave){
		cur_level = thislevel;
		// The content ID packs level and wave together, so level 3 wave 2 looks up 302.
		dialog_item = new DialogItem(DialogData.Instance.GetContentByID(thislevel*100 + thiswave));
		ShowFirstDialog();
	}
	
	public void ShowEndStoryDialog(int thislevel){
		cur_level = thislevel;
		// End content uses the same packing with a fixed suffix of 1, so level 3 looks up 301.
		dialog_item = new DialogItem(DialogData.Instance.GetEndContent(thislevel*100 + 1));
		ShowFirstDialog();
	}
	
	public void ShowLoseStoryDialog(){
		int index = PlayInfor.Instance.getSelectLevel();
		string strDiaogue = LoseTipsData.Instance.GetDiaStr(index);
		dialog_item = new DialogItem(strDiaogue);
		ShowFirstDialog();
	}
	
	
	private void ShowFirstDialog(){
		item_index = 0;
		item_length = dialog_item.Count;
		SetDisappearObj();
		
		// The eight child components are looked up only on the first dialog and reused afterwards,
		// with actor_left standing in for all of them.
		if(actor_left == null){
			actor_left = actor_left_dialog.FindChild("actor").GetComponent<UISprite>();
			text_left = actor_left_dialog.FindChild("text").GetComponent<UILabel>();
			actor_right = actor_right_diaog.FindChild("actor").GetComponent<UISprite>();
			text_right = actor_right_diaog.FindChild("text").GetComponent<UILabel>();
			guide_image = guide_image_dialog.FindChild("tool").GetComponent<UISprite>();
			guide_text = guide_image_dialog.FindChild("text").GetComponent<UILabel>();
			help_image = image_dialog.FindChild("help_img").GetComponent<UISprite>();
			help_text = image_dialog.FindChild("text").GetComponent<UILabel>();
		}
		
		// The first msg entry always goes to the left panel. An entry of any other type shows no
		// panel, yet time stays paused until a click.
		if(dialog_item.getTypeById(item_index).CompareTo("msg") == 0){
			actor_left.spriteName = dialog_item.getImageById(item_index);
			actor_left.MakePixelPerfect();
			text_left.text = dialog_item.getContentById(item_index);
			actor_left_dialog.gameObject.SetActive(true);
		}
		else if(dialog_item.getTypeById(item_index).CompareTo("guide_image") == 0){
			guide_image.spriteName = dialog_item.getImageById(item_index);
			guide_image.MakePixelPerfect();
			guide_text.text = dialog_item.getContentById(item_index);
			guide_image_dialog.gameObject.SetActive(true);
		}		
		else if(dialog_item.getTypeById(item_index).CompareTo("help_image") == 0){
			help_image.spriteName = dialog_item.getImageById(item_index);
			help_image.MakePixelPerfect();
			help_text.text = dialog_item.getContentById(item_index);
			image_dialog.gameObject.SetActive(true);
		}	
	}
	
	private void OnClick(){
		// All four panels are hidden first so that only the panel for the new entry ends up
		// visible.
		actor_left_dialog.gameObject.SetActive(false);
		actor_right_diaog.gameObject.SetActive(false);
		guide_image_dialog.gameObject.SetActive(false);
		image_dialog.gameObject.SetActive(false);
		
		PlaySound.Instance.StartSound("click", false, 1f);
		item_index++;
		// Once the index passes the last entry, the dialog closes and the state saved by
		// SetDisappearObj is restored.
		if(item_index >= item_length){
			ResumeObj();
			return;
		}
		if(dialog_item.getTypeById(item_index).CompareTo("msg") == 0){
		
			// Later msg entries alternate sides by index parity, so entries 0, 1 and 2 appear
			// left, right, left.
			if(item_index%2 == 0){
				actor_left.spriteName = dialog_item.getImageById(item_index);
				actor_left.MakePixelPerfect();
				text_left.text = dialog_item.getContentById(item_index);
				actor_left_dialog.gameObject.SetActive(true);
			}else{
				actor_right.spriteName = dialog_item.getImageById(item_index);
				actor_right.MakePixelPerfect();
				text_right.text = dialog_item.getContentById(item_index);
				actor_right_diaog.gameObject.SetActive(true);
			}
		}else if(dialog_item.getTypeById(item_index).CompareTo("guide_image") == 0){
			guide_image.spriteName = dialog_item.getImageById(item_index);
			guide_image.MakePixelPerfect();
			guide_text.text = dialog_item.getContentById(item_index);
			guide_image_dialog.gameObject.SetActive(true);
		}	
		else if(dialog_item.getTypeById(item_index).CompareTo("help_image") == 0){
			help_image.spriteName = dialog_item.getImageById(item_index);
			help_image.MakePixelPerfect();
			help_text.text = dialog_item.getContentById(item_index);
			image_dialog.gameObject.SetActive(true);
		}
		
	}
	
	private void SetDisappearObj(){
		// A time scale below 1 is saved as 1, so a value of 0.5, or 0 from an earlier pause,
		// resumes at normal speed.
		GameControl.orig_timescale=Time.timeScale<1f?1f:Time.timeScale;
		Time.timeScale = 0;
		gameObject.SetActive(true);
		// Each object's active state is recorded before it is hidden, so objects that were already
		// inactive stay inactive on resume.
		active_state = new bool[disappear_obj.Length];
		for(int i=0; i<disappear_obj.Length; i++){
			
			active_state[i] = disappear_obj[i].activeSelf;
			disappear_obj[i].SetActive(false);
		}
		TouchLayerControl.SetGameTouch(false);
	}
	
	private void ResumeObj(){
		Time.timeScale=GameControl.orig_timescale;
		gameObject.SetActive(false);
		for(int i=0; i<disappear_obj.Length; i++){
				disappear_obj[i].SetActive(active_state[i]);
		}
		TouchLayerControl.SetGameTouch(true);
		// On level 1 the first close also calls SetGameTouchWithTips(false), and clearing the flag
		// limits this to once per component instance.
		if(is_first_close&&cur_level == 1)
		{
			is_first_close = false;
			TouchLayerControl.SetGameTouchWithTips(false);
		}
	}
}
