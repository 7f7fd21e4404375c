/*
 * Pools trail-mark objects under "RunTracePanel" so they are reused rather than created each time.
 * PlaceRunTrace takes the most recently returned object, or instantiates the "GameScene/RunTrace"
 * prefab when the pool is empty. It then positions and orients the object and starts its effect.
 * RunTrace.Recycle hands objects back when their fade ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunTracePool{

    private UnityEngine.Object runtrace_prefab;
    private GameObject runtrace_obj;
    private Transform game_panel;
    private List<GameObject> unuse_runtrace_list = new List<GameObject>();
    private Vector3 init_pos = new Vector3(-1000,-1000,0);

   
    private RunTracePool()
    {
        game_panel = GameObject.Find("RunTracePanel").transform;
        if (null == runtrace_prefab)
        {
            runtrace_prefab = Resources.Load("GameScene/RunTrace");
        }
    }

    private static RunTracePool runtrace_pool = null;

    /// <summary>
    /// Created on first access; the constructor looks up "RunTracePanel" at that moment, so the
    /// panel must already be in the scene.
    /// </summary>
    public static RunTracePool Instance
    {
        get
        {
            if (runtrace_pool == null)
            {
                runtrace_pool = new RunTracePool();
            }
            return runtrace_pool;
        }
    }

    public void PlaceRunTrace(Vector3 pos, Vector3 up_side)
    {
        if ( unuse_runtrace_list.Count > 0)
        {
            // Takes from the end of the list, so the last recycled object is reused first.
            runtrace_obj = unuse_runtrace_list[unuse_runtrace_list.Count - 1];
            unuse_runtrace_list.RemoveAt(unuse_runtrace_list.Count - 1);
            runtrace_obj.SetActive(true);
        }
        else
        {
            if (null == runtrace_prefab)
            {
                runtrace_prefab = Resources.Load("GameScene/RunTrace");
            }
            runtrace_obj = (GameObject)Object.Instantiate(runtrace_prefab);
            if (null == game_panel)
            {
                game_panel = GameObject.Find("RunTracePanel").transform;
            }
            runtrace_obj.transform.parent = game_panel;
            runtrace_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            
        }
        
        runtrace_obj.transform.position = pos;
        // Aligns the object's up axis with up_side.
        runtrace_obj.transform.up = up_side;
        runtrace_obj.GetComponent<RunTrace>().StartEffect();
    }

    //回收runtrace
    public void Recycle(GameObject runtrace_temp) {
        if (null == runtrace_temp)
        {
            return;
        }
        unuse_runtrace_list.Add(runtrace_temp);
        runtrace_temp.SetActive(false);
        // Parked at (-1000, -1000, 0) while inactive.
        runtrace_temp.transform.position = init_pos;
    }
    /// <summary>
    /// Only forgets pooled objects; they are not destroyed.
    /// </summary>
    public void Clear()
    {
        unuse_runtrace_list.Clear();
    }
}
