/*
 * Lazily created singleton that reuses popup objects. PlaceTips takes the most recently recycled
 * popup, or instantiates the prefab under "TipstPanel", then places it 20 units above pos and
 * starts it. Recycle parks a popup off-screen, makes it inactive and returns it to the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class TipsPool 
{
    private static TipsPool tips_pool = null;
    /// <summary>
    /// This initializer runs on the first Instance access. If "TipstPanel" is missing then, Find
    /// returns null and reading transform throws.
    /// </summary>
    Transform game_panel = GameObject.Find("TipstPanel").transform;
    GameObject tips_obj;
    Object tips_prefab;

    List<GameObject> unuse_tips_list = new List<GameObject>();
    Vector3 init_pos = new Vector3(-1000, -1000, 0);
    TipsPool()
    {


    }

    public static TipsPool Instance
    {
        get
        {
            if (tips_pool == null)
            {
                tips_pool = new TipsPool();
            }
            return tips_pool;
        }
    }

    public void PlaceTips(Vector3 pos,int value_delta, Tips.TipsType tips_type)
    {
        // The list works as a stack, so the last recycled popup is reused first.
        if(unuse_tips_list.Count > 0)
        {
            tips_obj = unuse_tips_list[unuse_tips_list.Count - 1];
            unuse_tips_list.RemoveAt(unuse_tips_list.Count - 1);
            tips_obj.SetActive(true);
        }
        else
        {
            if (tips_prefab == null)
            {
                tips_prefab = Resources.Load("GameScene/Tips");
            }
            tips_obj = (GameObject)GameObject.Instantiate(tips_prefab);
            
            // The panel is found again if the cached one has been destroyed.
            if (game_panel == null)
            {
                game_panel = GameObject.Find("TipstPanel").transform; 
            }
            tips_obj.transform.parent = game_panel;
            tips_obj.transform.localScale = new Vector3(1f, 1f, 1f);            
        }
        
        // The popup starts 20 units above pos, and Tips then moves it a further 20 units up.
        tips_obj.transform.localPosition = pos + new Vector3(0,20,0);
        tips_obj.GetComponent<Tips>().SetTips(value_delta,tips_type);

    }

    public void Recycle(GameObject unuse_tips)
    {
        unuse_tips_list.Add(unuse_tips);
        // The popup is moved far off-screen before being deactivated.
        unuse_tips.transform.position = init_pos;
        unuse_tips.SetActive(false);
    }

    /// <summary>
    /// clear unuse tips list
    /// </summary>
    public void Clear()
    {
        // Clear only drops the references; the popup objects themselves are not destroyed.
        unuse_tips_list.Clear();
    }
}
