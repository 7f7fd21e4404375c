/*
 * Revives the main base from the fail box for 200 × GameControl.kill_all_time money. If the player
 * has enough money, SuccessRebuild runs at once. Otherwise the fail box moves off screen, its
 * countdown is paused through buy_state, the bank opens and BankBuy is subscribed to
 * BankBtn.buy_handler. SuccessRebuild spends the money, restores time and touch, resets the main
 * base and shows disappear_obj again, then raises the price for next time.
 */
using UnityEngine;

public class Resurgence : MonoBehaviour
{

    public GameObject[] disappear_obj;

    public GameObject game_fail_box;

    public UISprite speed_up;

    public GameObject bank;
    public GameObject bank_list;
    public GameObject money;

    float buy_time_begin;

    // Use this for initialization
    void Start()
    {
        // These objects stay hidden from Start until a revival succeeds.
        SetDisappearObj();
    }

    private void OnClick()
    {
        PlaySound.Instance.StopAllSound();

        // Puts ROOT back at the origin.
        GameObject.Find("ROOT").transform.position = Vector3.zero;

        //判断财产是不是够就购买
        if (GameControl.kill_all_time * 200 > PlayInfor.Instance.getMoney())
        {
            // Moving the box to (1000, 1000) hides it without deactivating it, so its countdown
            // can resume later.
            game_fail_box.transform.localPosition = new Vector3(1000, 1000, 0);
            GameFailBox.buy_state = true;
            buy_time_begin = Time.realtimeSinceStartup;
            bank.SetActive(true);
            bank_list.SetActive(true);
            try
            {
                GameObject.Find("moneyNum").GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();
            }
            catch
            {
                print("can not find lable");
            }
            // Subscribes to a static event, so the bank's result reaches this instance; BankBuy
            // unsubscribes when it closes the bank.
            BankBtn.buy_handler += BankBuy;
        }
        else
        {
            SuccessRebuild();
        }

    }

    void BankBuy(bool hasbuy)
    {
        if (hasbuy)
        {
            int money = PlayInfor.Instance.getMoney();
            if (money >= GameControl.kill_all_time * 200)
            {
                BankBtn.buy_handler -= BankBuy;
                bank.SetActive(false);
                bank_list.SetActive(false);
                SuccessRebuild();
            }
            else
            {
                // A purchase that still leaves too little money keeps the bank open and the
                // handler subscribed, so the player can buy again.
                return;
            }
        }
        else
        {
            BankBtn.buy_handler -= BankBuy;
            bank.SetActive(false);
            bank_list.SetActive(false);
            PlaySound.Instance.StartSound("Alarm", true, 0.4f);
            game_fail_box.transform.localPosition = new Vector3(0, 0, 0);
            // The bank time is added back to the countdown: bank opened at 100 s and closed at 103
            // s adds 3 s.
            GameFailBox.buy_detal_time += Time.realtimeSinceStartup - buy_time_begin;
            GameFailBox.buy_state = false;
        }
    }

    void SuccessRebuild()
    {
        //花费金钱
        GameControl.cur_game_reborn_times++;
        // The run counter is reduced along with the saved money, so the run's net money can drop
        // below zero.
        GameControl.cur_game_money -= GameControl.kill_all_time * 200;
        PlayInfor.Instance.useMoney(GameControl.kill_all_time * 200);
        GameControl.all_game_money = PlayInfor.Instance.getMoney();
        money.GetComponent<UILabel>().text = PlayInfor.Instance.getMoney().ToString();

        Time.timeScale = 1;

        // The game speed and the speed button go back to normal speed after a revival.
        GameControl.orig_timescale = 1f;

        speed_up.spriteName = "speed_up_light";
        game_fail_box.transform.localPosition = new Vector3(1000, 1000, 0);

        // Deactivating the box stops its Update, so the countdown can no longer end the game.
        game_fail_box.SetActive(false);
                
        PlaySound.Instance.ShowUI(false);
        MainBaseResurgence();

        TouchLayerControl.SetGameTouch(true);
        ResumeDisappearObj();

        // Sends its values as name/value pairs: the price, such as "200个游戏币", and level_wave, such
        // as "5_3使用重生".
        AndroidUserDefineEvent.SendEvent("Player_Reborn", "", new string[]{
                                                                "花费游戏币数",   (GameControl.kill_all_time * 200).ToString() + "个游戏币",
                                                                "第几关第几波",  ""
                    +PlayInfor.Instance.getSelectLevel()
            +"_"+GameControl.cur_game_wave
                +"使用重生"
                                                                });

        // Raised last, so the price above and the event use the current count. The next revival
        // and the next kill-all cost 200 more, and the kill-all button shows that price.
        GameControl.kill_all_time++;
        // Uses the kill_all_obj label on the Loading object's EnemyControlCenter; the lookup fails
        // if that path is missing.
        GameObject.Find("Loading").GetComponent<EnemyControlCenter>().kill_all_obj.transform.GetChild(0).GetComponent<UILabel>().text = (GameControl.kill_all_time * 200).ToString();
    }

    //主基地复活
    void MainBaseResurgence()
    {
        GameObject mainbase = GameObject.Find("MainBase");
        mainbase.GetComponent<Building>().ResetMainbase();
    }

    void SetDisappearObj()
    {
        for (int i = 0; i < disappear_obj.Length; i++)
        {
            disappear_obj[i].SetActive(false);
        }
    }

    void ResumeDisappearObj()
    {
        for (int i = 0; i < disappear_obj.Length; i++)
        {
            disappear_obj[i].SetActive(true);
        }
    }
}
