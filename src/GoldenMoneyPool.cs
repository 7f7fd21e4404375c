/*
 * Keeps one shared pool of golden and money effect objects under the scene's EffectPanel.
 * PlaceGolden and PlaceMoney reuse the most recently recycled instance, or instantiate a prefab
 * that is loaded from Resources on first need. They then move the object to the given position and
 * start its GoldenMoney effect. RecycleGolden and RecycleMoney move an object to a parking
 * position, deactivate it and push it back for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
public class GoldenMoneyPool
{
    private Transform game_panel;
    /// <summary>
    /// Private, so the lazily created Instance is the only way in; it looks up EffectPanel at
    /// creation, so the first access needs that object in the scene.
    /// </summary>
    private GoldenMoneyPool()
    {
        game_panel = GameObject.Find("EffectPanel").transform;
    }
    private static GoldenMoneyPool golden_money_pool;
    public static GoldenMoneyPool Instance
    {
        get
        {
            if (golden_money_pool == null)
            {
                golden_money_pool = new GoldenMoneyPool();
            }
            return golden_money_pool;
        }
    }
    private Object golden_prefab;
    private Object money_prefab;
    private GameObject golden_obj;
    private GameObject money_obj;
    private List<GameObject> unuse_golden_list = new List<GameObject>();
    private List<GameObject> unuse_money_list = new List<GameObject>();
    /// <summary>
    /// Position that recycled objects are moved to before they are deactivated.
    /// </summary>
    private Vector3 init_pos = new Vector3(-1000, -1000, 0);
    public void PlaceGolden(Vector3 pos)
    {
        if (unuse_golden_list.Count > 0)
        {
            // Reuse is last in, first out: the final list entry is taken and removed, so the list
            // shrinks by one.
            golden_obj = unuse_golden_list[unuse_golden_list.Count - 1];
            unuse_golden_list.RemoveAt(unuse_golden_list.Count - 1);
            golden_obj.SetActive(true);
        }
        else
        {
            if (golden_prefab == null)
            {
                golden_prefab = Resources.Load("GameScene/Golden");

            }
            golden_obj = (GameObject)(Object.Instantiate(golden_prefab));
            // Unity's null check is also true for a destroyed Transform, so the panel is looked up
            // again if the cached one is gone.
            if (game_panel == null)
            {
                game_panel = GameObject.Find("EffectPanel").transform;
            }
            // Parent and scale are set only for new golden instances; a reused one keeps what it
            // had when it was recycled.
            golden_obj.transform.parent = game_panel;
            golden_obj.transform.localScale = new Vector3(1, 1, 1);
        }

        golden_obj.transform.position = pos;
        golden_obj.GetComponent<GoldenMoney>().StartEffect();
    }
    public void RecycleGolden(GameObject unuse_golden)
    {
        unuse_golden_list.Add(unuse_golden);
        unuse_golden.transform.position = init_pos;
        unuse_golden.SetActive(false);
    }
    public void PlaceMoney(Vector3 pos)
    {
        if (unuse_money_list.Count > 0)
        {
            money_obj = unuse_money_list[unuse_money_list.Count - 1];
            unuse_money_list.RemoveAt(unuse_money_list.Count - 1);
            money_obj.SetActive(true);
        }
        else
        {
            if (money_prefab == null)
            {
                money_prefab = Resources.Load("GameScene/Money");

            }
            money_obj = (GameObject)(Object.Instantiate(money_prefab));
        }
        if (game_panel == null)
        {
            game_panel = GameObject.Find("EffectPanel").transform;
        }
        money_obj.transform.parent = game_panel;
        money_obj.transform.localScale = new Vector3(1, 1, 1);
        money_obj.transform.position = pos;
        money_obj.GetComponent<GoldenMoney>().StartEffect();
    }
    public void RecycleMoney(GameObject unuse_money)
    {
        unuse_money_list.Add(unuse_money);
        unuse_money.transform.position = init_pos;
        unuse_money.SetActive(false);
    }
    public void Clear()
    {
        // Only forgets the pooled references; the GameObjects themselves are not destroyed here.
        unuse_golden_list.Clear();
        unuse_money_list.Clear();
    }
}
