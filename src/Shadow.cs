/*
 * Shows a dark explosion mark that fades out over four seconds and then returns to ShadowPool.
 * StartEffect picks the sprite by size. An iTween value tween drives the alpha through
 * change_alpha and calls Recycle when done.
 */
using UnityEngine;
using System.Collections;

public class Shadow : MonoBehaviour {

    public enum Type
	{
		Small = 0,
		Big = 1,
	}
    private tk2dSprite sprite;
	private Color col;

    public void StartEffect(Type type)
    {
        if (null == sprite)
        {
            sprite = GetComponent<tk2dSprite>();
        }
        if(type == Type.Big)
        {
            sprite.SetSprite("explosion_dark_bg_big");
        }
        else
        {
            sprite.SetSprite("explosion_dark_bg");
        }
        Disappear();
    }



    private void Disappear()
    {
        StartCoroutine("CheckDisappear");
		col = sprite.color;
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"time",4f,"onupdate","change_alpha","oncomplete","Recycle"));
    }

    private IEnumerator CheckDisappear()
    {
        // Acts as a fallback half a second after the 4 s tween ends; the activeSelf check avoids
        // recycling an object the tween already returned.
        yield return new WaitForSeconds(4.5f);
        if (gameObject.activeSelf)
        {
            Recycle();
        }
    }

    private void change_alpha(float a)
	{
        
		col.a = a;
		sprite.color = col;
	}  

    private void Recycle()
    {
		col.a = 255f;
		sprite.color = col;
        ShadowPool.Instance.Recycle(gameObject);
    }
}
