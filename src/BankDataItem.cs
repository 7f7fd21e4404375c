/*
 * Fills one bank list entry's icon, amount and price labels from text; id records which shop row
 * the entry shows.
 */
using UnityEngine;

public class BankDataItem : MonoBehaviour {

	public GameObject bank;
	public GameObject[] visual_obj;

	public GameObject Icon;
	public GameObject Description;
	public GameObject BtnLabel;

	public int id;

	public void SetDescription(string des)
	{
		Description.GetComponent<UILabel> ().text = des + " 游戏币";
	}

	public void SetIcon(string icon)
	{
		Icon.GetComponent<UISprite> ().spriteName = icon;
	}

	public void SetButtonLabel(string cost)
	{
		BtnLabel.GetComponent<UILabel> ().text = "￥ " + cost;
	}
}
