/*
 * Shows one sign-in grid entry. The setters write the day, icon sprite and amount from text,
 * SetSignStatus shows or hides the claimed mark, and SetTodayStatus turns on the twinkle and makes
 * the day label white.
 */
using UnityEngine;

public class SignItemData : MonoBehaviour {
	
	public GameObject Icon;
	public GameObject Number;
	public GameObject Twinkle;
	public GameObject GetAward;
	public GameObject Day;
	
	public void SetIcon(string icon)
	{
		Icon.GetComponent<UISprite>().spriteName = icon;
	}
	
	public void SetNumber(string number)
	{
		Number.GetComponent<UILabel>().text = number;
	}

	public void SetDay(string day)
	{
		Day.GetComponent<UILabel>().text = day;
	}

	public void SetSignStatus(bool IsSign)
	{
		GetAward.SetActive(IsSign);
	}

	public void SetTodayStatus()
	{
		Twinkle.SetActive(true);
		Day.GetComponent<UILabel>().color = Color.white;
	}
}
