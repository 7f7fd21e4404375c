/*
 * Shows a floating popup: SetTips writes a "+N" text and picks a sprite for the type, then
 * StartEffect floats the popup 20 units up over 1.3 seconds. When the move finishes, the popup is
 * handed back to TipsPool, and a 2.3-second coroutine does the same if the move never completes.
 * Components are looked up lazily on first use, because pooled objects are reused.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class Tips : MonoBehaviour
{
    public enum TipsType
    {
        XP = 0,
        HP = 1,
        Mine = 2,
        Golden = 3,
        Money = 4,
        Ineffective = 5, //无效果提示框
        Padding = 6
    }

    tk2dSprite tips_sprite;
    tk2dTextMesh show_text;
    GameObject tips_sprite_obj;
    Color word_color;
    Color sprite_color;
    /// <summary>
    /// Only the second SetTips overload appends this text after the number.
    /// </summary>
    string type_str = "XP";

    /// <summary>
    /// One builder is reused for every call and is emptied before each new text is written.
    /// </summary>
    StringBuilder tips_text = new StringBuilder();

    public void SetTips(int value_delta, TipsType tips_type)
    {
        // Without this clear, a reused popup's text would pile up, for example "+5" followed by
        // "+5+3".
        tips_text.Remove(0, tips_text.Length);

        if (null == show_text)
        {
            show_text = gameObject.GetComponent<tk2dTextMesh>();
        }

        if (null == tips_sprite_obj)
        {
            tips_sprite_obj = transform.GetChild(0).gameObject;
        }

        if (null == tips_sprite)
        {
            tips_sprite = tips_sprite_obj.GetComponent<tk2dSprite>();
        }


        // XP and HP show "+N" with their own sprite. Ineffective and Padding show only a sprite,
        // with empty text.
        if (tips_type == TipsType.XP)
        {
            tips_sprite_obj.SetActive(true);
            tips_sprite.SetSprite("XP");
           show_text.text = tips_text.Append("+").Append( value_delta).ToString();
        }
        else if (tips_type == TipsType.HP)
        {
            tips_sprite_obj.SetActive(true);
            tips_sprite.SetSprite("HP");
            show_text.text = tips_text.Append("+").Append(value_delta).ToString();            
        }
        else if (tips_type == TipsType.Ineffective)
        {
            tips_sprite_obj.SetActive(true);
            tips_sprite.SetSprite("miss");
            show_text.text = string.Empty;
        }
        else if (tips_type == TipsType.Padding)
        {
            tips_sprite_obj.SetActive(true);
            tips_sprite.SetSprite("padding");
            show_text.text = string.Empty;
        }
        else //玩家需要交互的奖励Tips
        {
            // This branch handles Mine, Golden and Money, which all share the "+N" text and differ
            // only in sprite.
            tips_sprite_obj.SetActive(true);
            show_text.text = tips_text.Append("+").Append(value_delta).ToString();
            if (tips_type == TipsType.Mine)
            {
                tips_sprite.SetSprite("mine");
            }
            else if (tips_type == TipsType.Golden)
            {
                tips_sprite.SetSprite("golden");
            }
            else if (tips_type == TipsType.Money)
            {
                tips_sprite.SetSprite("money");
            }
        }

        show_text.Commit();
        StartEffect();
    }

	/// <summary>
    /// show text tips with operator and value
    /// </summary>
    /// <param name="oper_str">"-","+"</param>
	public void SetTips(string oper_str,int value_dalta, TipsType tips_type)
	{
        // This overload fetches only the text mesh, but StartEffect reads tips_sprite, which only
        // the first overload assigns.
        if (null == show_text)
        {
			show_text = gameObject.GetComponent<tk2dTextMesh>();
        }
        // An operator of "-" with a value of 5 gives "-5XP".
        show_text.text = tips_text.Remove(0, tips_text.Length).Append(oper_str).Append(value_dalta).Append(type_str).ToString();
        show_text.Commit();
        StartEffect();
	}

    void StartEffect()
    {
        // Copies of the current colours are cached with alpha 1. They reach the mesh and sprite
        // only when ChangeColor runs.
        word_color = show_text.color;
        word_color.a = 1;

        sprite_color = tips_sprite.color;
        sprite_color.a = 1;

        StartCoroutine("CheckDisappear");
        // The move runs in local space, and when it completes iTween calls Recycle on this object.
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + new Vector3(0, 20, 0), "time", 1.3f, "oncompletetarget", gameObject, "oncomplete", "Recycle","islocal",true));

    }

    /// <summary>
    /// Applies the same alpha to both the text and the sprite.
    /// </summary>
    void ChangeColor(float alpha)
    {
        word_color.a = alpha;
        sprite_color.a = alpha;
        show_text.color = word_color;
        tips_sprite.color = sprite_color;
    }

    IEnumerator CheckDisappear()
    {
        yield return new WaitForSeconds(2.3f);
        // This fallback skips popups that have already gone inactive because they were recycled.
        if(gameObject.activeSelf)
        {
            Recycle();
        }
    }

    /// <summary>
    /// 回收到Pool中
    /// </summary>
    void Recycle()
    {
        TipsPool.Instance.Recycle(this.gameObject);
    }

}
