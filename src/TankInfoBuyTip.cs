/*
 * Runs a two-step tutorial tip that blocks game touches while active. Clicking "buy" swaps in the
 * confirm prompt, moves the hand's tween and forwards the click to the real buy button. Clicking
 * "confirm" hides the tip, restores touches and forwards the click to the real confirm button.
 */
using UnityEngine;

public class TankInfoBuyTip : MonoBehaviour {
    public GameObject buy;
    public GameObject confirm;
    public GameObject hand;

    public GameObject real_buy;
    public GameObject real_confirm;
    // Use this for initialization
    void Start()
    {
        TouchLayerControl.SetGameTouchWithTips(false);
    }
    void OnClick()
    {
        if (name.CompareTo("buy") == 0)
        {
            buy.SetActive(false);
            confirm.SetActive(true);
            hand.GetComponent<TweenPosition>().from = new Vector3(45, -320f, 0);
            hand.GetComponent<TweenPosition>().to = new Vector3(45, -350f, 0);
            real_buy.SendMessage("OnClick");
        }
        else if (name.CompareTo("confirm") == 0)
        {
            transform.parent.gameObject.SetActive(false);
            TouchLayerControl.SetGameTouchWithTips(true);
            real_confirm.SendMessage("OnClick");
        }

    }
}
