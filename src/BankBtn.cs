/*
 * Handles bank button clicks. The back button reports no purchase; any other button's object name
 * is a shop id, and clicking it starts an Android payment through the current Unity activity. The
 * platform reports back by calling PayResult on this object's name, and PayResult credits coins
 * and raises the static buy_handler event.
 */
using UnityEngine;

public class BankBtn : MonoBehaviour {

	public delegate void BankBuyHandler(bool hasbuy);
	public static event BankBuyHandler buy_handler;

	/// <summary>
	/// Static, so the button clicked most recently decides which item PayResult credits.
	/// </summary>
	private static int id = 0;

	void OnClick()
	{
		PlaySound.Instance.ShowUI (false);
		if (this.name.CompareTo ("Bank_back") == 0) {
			if (buy_handler != null) {
				buy_handler (false);
			}
		} else {
			PlaySound.Instance.StartSound ("Golden_Purchase", false, 1);

			// The name must parse as an integer; otherwise int.Parse throws before the try block
			// is reached.
			id = int.Parse (this.name);

			try {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

				if(ItemBuy.is_MM_pay)
				{
					jo.Call ("Pay", ItemBuy.pay_code_base + id, this.gameObject.name, "PayResult");
				}
				else
				{
					// The cost is sent multiplied by 100; for example, a cost of 6 is sent as
					// "600".
					jo.Call("Pay", (ShopData.Instance.GetCostById(id)*100).ToString(),  "游戏币", "购买游戏币", this.gameObject.name, "PayResult");
				}
			} catch {
				// Any failure in the Java calls is handled as a failed payment.
				PayResult ("fail");
			}
		}
	}

	/**
	 * cancel 支付取消
	 * success 支付成功
	 * fail 支付失败
	 */
	void PayResult(string result)
	{
		int number = ShopData.Instance.GetMoneyById (id);

		switch (result)
		{
		case "cancel":
			// Each branch does its work only when something is subscribed to buy_handler.
			if(buy_handler != null)
			{
				AndroidUserDefineEvent.SendEvent("Pay_Cancle", string.Empty, 
				                                 new string[]{"游戏币个数",  number + "个游戏币"});
				buy_handler(false);
			}
			break;
		case "success":
			if (buy_handler != null)
			{
				AndroidUserDefineEvent.SendEvent("Pay_Success", string.Empty, 
				                                 new string[]{"游戏币个数",  number + "个游戏币"});

				int firstPay = DesCode.GetInt("FirstPay");
				// Only the first successful payment is doubled, for example from 100 to 200 coins;
				// FirstPay is then set so later payments are not doubled.
				if (firstPay == 0){
					DesCode.SetInt("FirstPay" , 1);
					number *= 2;
				}

				PlayInfor.Instance.addMoney( number );
				PlayInfor.Instance.saveAllData ();

				// The session counter grows by the amount bought, while the overall total is
				// reread from the saved data.
				GameControl.cur_game_money += number;
				GameControl.all_game_money = PlayInfor.Instance.getMoney ();

				GameObject.Find("Lb_Money").GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();

				GameObject.Find("moneyNum").GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();
				
				buy_handler(true);
			}
			break;
		case "fail":
			if (buy_handler != null)
			{
				AndroidUserDefineEvent.SendEvent("Pay_Fail", string.Empty, 
				                                 new string[]{"游戏币个数",  number + "个游戏币"});
				buy_handler(true);
			}
			break;
		}
	}
}
