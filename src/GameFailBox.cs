/*
 * Runs the revival countdown dialog shown when the battle is lost. ShowGameFailBox freezes the
 * game with time scale 0, moves the box on screen, shows the revival price and restarts a 9-second
 * timer measured in real time. Update counts down only while count_state is set and buy_state is
 * clear. Resurgence sets buy_state while the bank is open and adds the time spent there to
 * buy_detal_time. When the timer reaches zero, the box hides itself and calls
 * GameControl.EndGame(false).
 */
using UnityEngine;

public class GameFailBox : MonoBehaviour
{
    //时间倒数   
    public GameObject TimeLabel;
    public GameObject MoneyLabel;

    //倒计时初始时间   
    public float InitTime = 9;

    float CalTime;
    UILabel time_label;
    UILabel money_label;
    Transform m_transform;

    public GameControl game_control;

    bool count_state;

    /// <summary>
    /// Static so Resurgence can pause the countdown without a reference to this box.
    /// </summary>
    public static bool buy_state = false;
    public static float buy_detal_time;

    private void Start()
    {
        // Start and ShowGameFailBox both fill the caches, because the box may be shown before its
        // own Start has run.
        if (null == m_transform)//避免多次获取，增加游戏效率   
        {
            m_transform = transform;
        }
        if (null == time_label)
        {
            time_label = TimeLabel.GetComponent<UILabel>();
        }
        if (null == money_label)
        {
            money_label = MoneyLabel.GetComponent<UILabel>();
        }
        
        if (game_control == null)
        {
            game_control = (GameObject.Find("Loading")).GetComponent<GameControl>();
        }
    }

    public void ShowGameFailBox()
    {
        PlaySound.Instance.StartSound("Alarm", true, 0.4f);
        if (null == m_transform)//避免多次获取，增加游戏效率   
        {
            m_transform = transform;
        }
        if (null == time_label)
        {
            time_label = TimeLabel.GetComponent<UILabel>();
        }
        if (null == money_label)
        {
            money_label = MoneyLabel.GetComponent<UILabel>();
        }
        
        GameObject root_obj = GameObject.Find("ROOT");
        if (null != root_obj)
        {
            iTween.Stop(root_obj);
        }

        TouchLayerControl.SetGameTouch(false);
        // Game time stops here, which is why the countdown below uses Time.realtimeSinceStartup
        // and not scaled time.
        Time.timeScale = 0;

        PlaySound.Instance.ShowUI(true);
        // Moves the box to the centre; Resurgence hides it again by moving it to (1000, 1000).
        m_transform.localPosition = new Vector3(0, 0, 0);
        // Revive price grows by its base with each revival in the run: 200 × kill_all_time, so 200,
        // 400, 600 and so on.
        money_label.text = (200 * GameControl.kill_all_time).ToString();

        InitTime = 9;

        count_state = true;
        CalTime = Time.realtimeSinceStartup;
        buy_detal_time = 0;
        buy_state = false;
    }

    void Update()
    {
        if (count_state && !buy_state)
        {
            // The label shows the value from the previous frame, truncated, so 8.7 s shows as 8.
            time_label.text = ((int)(InitTime)).ToString();
            // For example, with 2 s spent in the bank and 5 s since CalTime, the timer shows 9 + 2
            // - 5 = 6.
            InitTime = 9 + buy_detal_time - (Time.realtimeSinceStartup - CalTime);
            //时间到后结束游戏   
            if (InitTime <= 0f)
            {
                // count_state is cleared first, so EndGame is called only once per countdown.
                count_state = false;
                gameObject.SetActive(false);
                PlaySound.Instance.StopAllSound();//音效结束   

                if (game_control == null)
                {
                    game_control = (GameObject.Find("Loading")).GetComponent<GameControl>();
                }
                game_control.EndGame(false);
            }
        }
    }

}
