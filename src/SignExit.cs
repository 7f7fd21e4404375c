/*
 * Drives the seven-day sign-in window and its tip close button, choosing behaviour by the object's
 * name. On start, SignExit moves on to the next day if today's date differs from the last claim
 * date. It then fills the grid from the reward JSON and highlights today's entry. A click while
 * the get-reward sprite shows records the claim and credits the reward; any other click closes the
 * window and gives back touch and the back key.
 */
using UnityEngine;
using LitJson;

public class SignExit : MonoBehaviour {
  
	public GameObject SignWindow;
	public GameObject SignTip;
	public UISprite SignExitBtn;

	public GameObject UIGrid;
	GameObject todayItem;

	JsonData json;
	int sign_days;
	// Use this for initialization
	void Start () {
		if (this.name == "SignExit"){
			// The reward is gettable until claimed; a claim on an earlier day moves on to the next day.
			if (!PlayInfor.Instance.getSignGetReward() && PlayInfor.Instance.getSignLastTime() != NetTime.GetBeijingTime().Date.Ticks.ToString())
			{
				// Days cycle through 1 to 7; for example, 7 % 7 + 1 gives 1 and 3 gives 4.
				PlayInfor.Instance.setSignDays(PlayInfor.Instance.getSignDays() % 7 + 1);
				PlayInfor.Instance.setSignGetReward(true);
			}
			// A false flag means today's reward is claimed, so the button shows confirm; otherwise
			// it keeps the sprite it already has.
			if (!PlayInfor.Instance.getSignGetReward()) SignExitBtn.spriteName = "confirm_light";
			sign_days = PlayInfor.Instance.getSignDays();

			json = JsonMapper.ToObject(PlayInfor.Instance.getSignReward());
			// JSON keys are data0, data1 and so on, and entry i goes to the grid child named i.
			for (int i = 0; i < json.Count; i++)
			{
				SignItemData item = UIGrid.transform.FindChild(i.ToString()).GetComponent<SignItemData>();
				item.SetDay(json["data"+i]["day"].ToString());
				item.SetIcon(json["data"+i]["type"].ToString());
				item.SetNumber(json["data"+i]["number"].ToString());
			}

			// Grid children are named from 0, so day d is child d - 1.
			todayItem = UIGrid.transform.FindChild((sign_days-1).ToString()).gameObject;
			todayItem.GetComponent<SignItemData>().SetTodayStatus();
		}
	}

	private void GetTheAwardById(int days)
	{
	 	int idx = -1;
		for (int i=0;i<json.Count;i++)
		{
			// Entries must be in ascending day order; the first entry with a later day ends the
			// search without a reward.
			if (days < int.Parse(json["data"+i]["day"].ToString())) return;
			if(days == int.Parse(json["data"+i]["day"].ToString()))
			{
				idx = i;
				break;
			}
		}

		if (idx == -1){
			return;
		}

		SignItemData dat = todayItem.GetComponent<SignItemData>();
		dat.SetSignStatus(true);
		
		string type = json["data"+idx]["type"].ToString();
		int number = int.Parse(json["data"+idx]["number"].ToString());
		
		// Types other than golden and money mark the entry as claimed but credit nothing.
		if (type.CompareTo("golden") == 0)
		{
			PlayInfor.Instance.addGolden(number);
			print(number);
		}
		else if (type.CompareTo("money") == 0)
		{
			PlayInfor.Instance.addMoney(number);
		}
	}

	void OnClick()
	{
		PlaySound.Instance.StartSound("click",false,1);
		if (this.name == "SignExit")
		{
			// The sprite name serves as the state: get_reward_button means the reward is still
			// unclaimed.
			if (SignExitBtn.spriteName.Equals("get_reward_button"))
			{
				// The flag and date are stored before crediting, so reopening on the same day does
				// not advance or grant again.
				PlayInfor.Instance.setSignGetReward(false);
				PlayInfor.Instance.setSignSignLastTime(NetTime.GetBeijingTime().Date.Ticks.ToString());
				SignExitBtn.spriteName = "confirm_light";
				GetTheAwardById(sign_days);
			}
			else
			{
				SignWindow.SetActive(false);
				TouchLayerControl.SetGameTouchWithDialog(true);
				AndroidKeyEvent.IsCanClickBackKey = true;
			}
		}
		else if (this.name == "SignTipClose")
		{
			SignTip.SetActive(false);
			TouchLayerControl.SetGameTouchWithDialog(true);
			AndroidKeyEvent.IsCanClickBackKey = true;
		}
	}
}
