/*
 * Plays the level-end banner as a coroutine, so the caller must run it with StartCoroutine. It
 * clones win_tip ten times with falling opacity, slides the copies to the centre one after
 * another, holds them for 3 s, then slides them off to the right. Dialog touches and the line
 * overlay are turned off for the whole sequence and turned back on at the end.
 */
using UnityEngine;
using System.Collections;

public class LevelEndTips : MonoBehaviour
{
    GameObject[] win_tips;//游戏赢的样式图片数组（一串）

    public GameObject win_tip;//胜利样式样板（用于制作胜利的滚动样式图片）

    //播放撞击效果
    public IEnumerator ShowEffect()
    {
        //先关闭事件
        TouchLayerControl.SetGameTouchWithDialog(false);

        //初始化胜利样式数组
        win_tips = new GameObject[10];

        // Copy i gets alpha 1 − 0.1 i, from 1.0 down to 0.1, so the later copies trail as a fading
        // tail.
        for (int i = 0; i < 10; i++)
        {
            //创建一个样板复制
            GameObject tip = (GameObject)Instantiate(win_tip);

            //给胜利样式加父物体
            tip.transform.parent = transform;
            // Every copy starts off to the left at x = −451 before it slides in.
            tip.transform.localPosition = new Vector3(-451, 0, 0);

            //设置样式的缩放
            tip.transform.localScale = new Vector3(1, 1, 1);

            //设置图片的颜色
            Color col = tip.GetComponent<UISprite>().color;
            col.a = 1 - i * 0.1f;
            tip.GetComponent<UISprite>().color = col;

            //每个图片都加入样式数组
            win_tips[i] = tip;
        }

        //关闭游戏中的特殊效果
        LinesGL.ShowLine(false);

        //播放声音
        PlaySound.Instance.StartSound("GameEnd_Flash", false, 1);

        //遍历所有的样式
        for (int i = 0; i < win_tips.Length; i++)
        {
            //给样式加移动动画
            TweenPosition.Begin(win_tips[i], 0.3f, Vector3.zero);
            //停留0.2秒
            yield return new WaitForSeconds(0.2f);
        }
        //停留三秒
        yield return new WaitForSeconds(3);

        //再给个声音
        PlaySound.Instance.StartSound("GameEnd_Flash", false, 1);

        for (int i = 0; i < win_tips.Length; i++)
        {
            // The 0.2 s steps are shorter than the 0.3 s tweens, so the copies overlap and move as
            // a trail.
            TweenPosition.Begin(win_tips[i], 0.3f, new Vector3(450, 0, 0));
            yield return new WaitForSeconds(0.2f);
        }

        //打开游戏中的特殊效果
        LinesGL.ShowLine(true);

        //等待一秒
        yield return new WaitForSeconds(1);

        //容许事件点击反应
        TouchLayerControl.SetGameTouchWithDialog(true);
    }

}
