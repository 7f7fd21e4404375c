/*
 * Pools explosion-shadow objects under "ShadowPanel". PlaceShadow reuses the last returned shadow,
 * or instantiates the "GameScene/Shadow" prefab when none is free. It then places the shadow with
 * a random spin and starts its fade, and Shadow.Recycle hands it back. The pool is a lazily
 * created singleton and a plain class, not a component.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowPool{

    private UnityEngine.Object shadow_prefab;
    private GameObject shadow_obj;
    private Transform game_panel;
    private List<GameObject> unuse_shadow_list = new List<GameObject>();
    private Vector3 init_pos = new Vector3(-1000,-1000,0);
   
    /// <summary>
    /// Private, so the only instance comes from Instance; "ShadowPanel" must exist when Instance is
    /// first read.
    /// </summary>
    private ShadowPool()
    {
        game_panel = GameObject.Find("ShadowPanel").transform;
        if (null == shadow_prefab)
        {
            shadow_prefab = Resources.Load("GameScene/Shadow");
        }
    }

    private static ShadowPool shadow_pool = null;

    public static ShadowPool Instance
    {
        get
        {
            if (shadow_pool == null)
            {
                shadow_pool = new ShadowPool();
            }
            return shadow_pool;
        }
    }

    public void PlaceShadow(Vector3 pos, Shadow.Type type)
    {
        if ( unuse_shadow_list.Count > 0)
        {
            shadow_obj = unuse_shadow_list[unuse_shadow_list.Count - 1];
            unuse_shadow_list.RemoveAt(unuse_shadow_list.Count - 1);
            shadow_obj.SetActive(true);
        }
        else
        {
            if (null == shadow_prefab)
            {
                shadow_prefab = Resources.Load("GameScene/Shadow");
            }
            shadow_obj = (GameObject)Object.Instantiate(shadow_prefab);
            if (null == game_panel)
            {
                game_panel = GameObject.Find("ShadowPanel").transform;
            }
            shadow_obj.transform.parent = game_panel;
            shadow_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            
        }
        
        shadow_obj.transform.position = pos;
        // Integer Random.Range excludes its maximum, so the z angle is a whole number from 0 to
        // 359.
        shadow_obj.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0,360));
        shadow_obj.GetComponent<Shadow>().StartEffect(type);
    }

    public void Recycle(GameObject shadow_temp) {
        unuse_shadow_list.Add(shadow_temp);
        shadow_temp.SetActive(false);
        // Moved to (-1000, -1000, 0) while inactive.
        shadow_temp.transform.position = init_pos;
    }
    public void Clear()
    {
        // Drops references only; pooled objects are not destroyed.
        unuse_shadow_list.Clear();
    }
}
