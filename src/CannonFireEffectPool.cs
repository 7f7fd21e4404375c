/*
 * Singleton pool for muzzle-flash effects kept under the EffectPanel object. PlaceEffect reuses
 * the last recycled effect, or instantiates GameScene/CannonFireEffect. It then positions and
 * orients the effect and calls StartEffect, whose coroutine ends by calling Recycle here. Recycle
 * parks the object at (-1000, -1000) and deactivates it, and the list hands out the most recently
 * returned effect first.
 */
using UnityEngine;
using System.Collections.Generic;

//开炮特效对象池
public class CannonFireEffectPool {
    private static CannonFireEffectPool cannon_fire_effect_pool;

    //放置对象的panel
    private Transform game_panel;

    /// <summary>
    /// Scratch reference to the effect being placed, overwritten on each call.
    /// </summary>
    private GameObject cannon_fire_effect_obj;

    private Object cannon_fire_effect_prefab;

    private List<GameObject> unuse_cannon_effect_list = new List<GameObject>();

    private Vector3 init_pos = new Vector3(-1000, -1000, 0);

    private CannonFireEffectPool()
    {
        game_panel = GameObject.Find("EffectPanel").transform;
    }
    public static CannonFireEffectPool Instance
    {
        get
        {
            if (cannon_fire_effect_pool == null)
            {
                cannon_fire_effect_pool = new CannonFireEffectPool();
            }
            return cannon_fire_effect_pool;
        }

    }

    public void PlaceEffect(Vector3 pos, Vector3 up_side)
    {
        if (unuse_cannon_effect_list.Count > 0)
        {
            cannon_fire_effect_obj = unuse_cannon_effect_list[unuse_cannon_effect_list.Count - 1];
            unuse_cannon_effect_list.RemoveAt(unuse_cannon_effect_list.Count - 1);
            cannon_fire_effect_obj.SetActive(true);
        }
        else
        {
            // The prefab is loaded from Resources only once and cached for later instantiations.
            if (cannon_fire_effect_prefab == null)
            {
                cannon_fire_effect_prefab = Resources.Load("GameScene/CannonFireEffect");
            }
            
            cannon_fire_effect_obj = (GameObject) GameObject.Instantiate(cannon_fire_effect_prefab);
            if (game_panel == null)
            {
                game_panel = GameObject.Find("EffectPanel").transform;
            }
            cannon_fire_effect_obj.transform.parent = game_panel;
            cannon_fire_effect_obj.transform.localScale = new Vector3(1, 1, 1);
        }

        // Position and orientation are set before StartEffect so the fade runs on a correctly
        // placed flash.
        cannon_fire_effect_obj.transform.position = pos;
        cannon_fire_effect_obj.transform.up = up_side;
        cannon_fire_effect_obj.GetComponent<CannonFireEffect>().StartEffect();
    }

    public void Recycle(GameObject unuse_cannon_fire_effect)
    {
        unuse_cannon_effect_list.Add(unuse_cannon_fire_effect);
        unuse_cannon_fire_effect.transform.position = init_pos;
        unuse_cannon_fire_effect.SetActive(false);
    }

    //清除所有创建的特效
    public void Clear()
    {
        // Drops the pooled references without destroying the GameObjects.
        unuse_cannon_effect_list.Clear();
    }
}
