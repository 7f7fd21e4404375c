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
			sign_days = PlayInfor.Instance.getSignDays();

			json = JsonMapper.ToObject(PlayInfor.Instance.getSignReward());

			todayItem = UIGrid.transform.FindChild((sign_days-1).ToString()).gameObject;
		}
	}

	private void GetTheAwardById(int days)
	{
	 	int idx = -1;
		for (int i=0;i<json.Count;i++)
		{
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
		
		if (type.CompareTo("golden") == 0)
		{
			PlayInfor.Instance.addGolden(number);
			print(number);
		}
		else if (type.CompareTo("money") == 0)
		{
			PlayInfor.Instance.addMoney(number);
		}
		else
		{

		}
	}

	void OnClick()
	{
		PlaySound.Instance.StartSound("click",false,1);
		if (this.name == "SignExit")
		{
			if (SignExitBtn.spriteName.Equals("get_reward_button"))
			{
				PlayInfor.Instance.setSignGetReward(true);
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
