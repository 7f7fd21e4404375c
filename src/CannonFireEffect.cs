/*
 * Fades a muzzle flash out and hands it back to CannonFireEffectPool. Two steps 0.1 seconds apart
 * each take 0.7 off alpha, so alpha goes from 1 to 0.3 and then below zero. Opaque white is
 * restored before recycling so the next reuse starts visible.
 */
using UnityEngine;
using System.Collections;

//挂在开炮特效上
public class CannonFireEffect : MonoBehaviour {

    private tk2dSprite fire_sprite;

    public void StartEffect()
    {
        fire_sprite = gameObject.GetComponent<tk2dSprite>();
        StartCoroutine(ChangeEffect());
    }


    //透明度变化
    IEnumerator ChangeEffect()
    {
        for (int i = 0; i < 2; i++)
        {
            yield return new WaitForSeconds(0.1f);
            fire_sprite.color -= new Color(0, 0, 0, 0.7f);
        }
        Recycle();
    }


    //回收
    private void Recycle()
    {
        fire_sprite.color =new Color(1,1,1,1);
        CannonFireEffectPool.Instance.Recycle(gameObject);
    }
}
