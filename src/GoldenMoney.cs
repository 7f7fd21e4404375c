/*
 * Drives one pooled pickup, golden when type is "Golden" and money for any other type. StartEffect
 * starts a pulse and a timer that blinks the pickup and returns it to its pool after about 13.5 s.
 * Clicking it first adds the reward, scaled by GameControl's multipliers, to both the run counter
 * and the saved total. It then updates the on-screen label, shows a floating tip and recycles the
 * pickup.
 */
using UnityEngine;
using System.Collections;

public class GoldenMoney : MonoBehaviour
{
    private UISprite self_sprite;               //本身的精灵
    private Transform m_transform;              //游戏中的Transform
    private UILabel golden_show_lb;             //游戏界面上的金币数
    private UILabel money_show_lb;              //游戏界面上的金钱数

    public string type = "Golden";               //类型

    Vector3 scale_size = new Vector3(1.3f, 1.3f, 0);
    Vector3 orig_size = new Vector3(1.0f, 1.0f, 0);

    // Use this for initialization
    void Start()
    {
        m_transform = transform;
        self_sprite = this.transform.GetComponent<UISprite>();
        // Only the label matching the type is looked up; the other field stays null and is never
        // used.
        if (type == "Golden")
        {
            golden_show_lb = GameObject.Find("Lb_Golden").GetComponent<UILabel>();
        }
        else
        {
            money_show_lb = GameObject.Find("Lb_Money").GetComponent<UILabel>();
        }
    }

    //开始效果
    public void StartEffect()
    {
        // A pooled object can be started before Start has cached its transform.
        if (null == m_transform)
        {
            m_transform = transform;
        }
        //1. 本体有膨缩效果
        //2. 8秒后开始闪烁
        //3. 闪烁5次后消失
        //4. 如果点击则加到金币数并回收
        StartCoroutine(ChangeScale());//膨胀
    }

    //金币的膨胀
    private IEnumerator ChangeScale()
    {
        StartCoroutine(Disappear());
        // Odd steps scale up to 1.3 and even steps scale back, each tween lasting 1 s, with 1.2 s
        // between steps. Six steps end at normal size after 7.2 s.
        for (int i = 1; i <= 6; i++)
        {
            if (i % 2 == 0)
            {
                TweenScale.Begin(m_transform.gameObject, 1.0f, orig_size);
            }
            else
            {
                TweenScale.Begin(m_transform.gameObject, 1.0f, scale_size);
            }
            yield return new WaitForSeconds(1.2f);
        }
    }

    private IEnumerator Disappear()
    {
        // The pickup stays 8 s, then blinks five times at 1.1 s each, so it is recycled about 13.5
        // s after StartEffect unless clicked first.
        yield return new WaitForSeconds(8);

        for (int i = 1; i <= 5; i++)
        {
            self_sprite.enabled = false;
            yield return new WaitForSeconds(0.1f);
            self_sprite.enabled = true;
            yield return new WaitForSeconds(1.0f);
        }
        Recycle();
    }

    private void OnClick()
    {
        PlaySound.Instance.StartSound("Golden_Purchase", false, 1);
        if (type == "Golden")
        {
            // The multiplier is applied, then truncated: with golden_delta 0.61 the pickup pays
            // (int)6.1 = 6.
            int cur_golden = (int)(GameControl.golden_delta * 10);
            GameControl.cur_game_golden += cur_golden;
            GameControl.all_game_golden += cur_golden;
            PlayInfor.Instance.addGolden(cur_golden);
            golden_show_lb.text = GameControl.all_game_golden.ToString();
            TipsPool.Instance.PlaceTips(m_transform.localPosition, cur_golden, Tips.TipsType.Golden);
        }
        else
        {
            int cur_money = (int)(GameControl.money_delta * 30);
            GameControl.cur_game_money += cur_money;
            GameControl.all_game_money += cur_money;
            PlayInfor.Instance.addMoney(cur_money);
            money_show_lb.text = GameControl.all_game_money.ToString();
            TipsPool.Instance.PlaceTips(m_transform.localPosition, cur_money, Tips.TipsType.Money);
        }
        Recycle();
    }

    private void Recycle()
    {
        // The same type string picks the pool to return to, so a pickup always goes back to the
        // pool matching its type.
        if(type == "Golden")
        {
            GoldenMoneyPool.Instance.RecycleGolden(gameObject);
        }
        else
        {
            GoldenMoneyPool.Instance.RecycleMoney(gameObject);
        }
    }
}
