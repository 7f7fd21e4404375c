/*
 * Pools UFO objects for one enemy id and launches them. LanuchUFO takes a pooled or new UFO,
 * places it at a spawn point from EnemyRoad, faces it toward MainBase and starts its path. GetUFO
 * resets the UFO's data and rebuilds its path from pos_index, so LanuchUFO stores pos_index before
 * calling it. Recycle deactivates the object and stacks it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UFOFactory : MonoBehaviour
{
    private bool isInit = false;
    protected int id;
    protected UnityEngine.Object ufo_object;
    protected UFO ufo_script;
    protected List<GameObject> ufoList = new List<GameObject>();
    protected GameObject game_panel;
    protected Vector3 base_pos;

    void Start()
    {
        InitTheData();
    }

    public void SetFactory(int id)
    {
        this.id = id;
    }

    /// <summary>
    /// Needs PanelGame and MainBase in the scene. base_pos is MainBase in panel space, comparable
    /// with GetLocalPosition results. CreateUFO also calls this when Start has not run yet.
    /// </summary>
    public void InitTheData()
    {
        game_panel = GameObject.Find("PanelGame");
        base_pos = GetLocalPosition(GameObject.Find("MainBase").transform.position);
        ufo_object = Resources.Load("GameScene/Enemy/UFO");
        isInit = true;
    }

    public Vector3 GetLocalPosition(Vector3 v)
    {
        return game_panel.transform.InverseTransformPoint(v);
    }

    private Vector3 orig_scale = new Vector3(1, 1, 1);
    /// <summary>
    /// Reads the pos field, so it only gives the right direction after LanuchUFO has set pos.
    /// </summary>
    public Vector3 GetInitDirection()
    {
        Vector3 dir = base_pos - GetLocalPosition(pos);
        dir.z = 0;
        dir = dir.normalized;
        return dir;
    }
    private int pos_index;
    private Vector3 pos;
    private GameObject ufo_temp;
    public void LanuchUFO(int pos_index)
    {
        this.pos_index = pos_index;
        GameObject ufo_game_object = GetUFO();
        // pos_index is 1-based, e.g. 3 reads element 2; the value is a world position.
        pos = EnemyRoad.enemy_factory_pos[pos_index-1];
        ufo_game_object.transform.position = pos;

        Vector3 dir = GetInitDirection();
        dir.z = 0;
        dir = dir.normalized;
        ufo_game_object.transform.up = dir;

        ufo_game_object.GetComponent<UFO>().StartMoveByGuidPoint();
    }

    /// <summary>
    /// Only indexes 1, 3, 5 and 7 add points, 4 each, to ufo_script, which GetUFO must assign
    /// first. Other indexes leave the path empty.
    /// </summary>
    public void InitUFOPath()
    {
        switch (pos_index)
        {
            case 1:
                for (var i = 0; i < 4; i++)
                {
                    ufo_script.AddPathPoint(EnemyRoad.ufo_path1[i]);
                }
                break;
            case 3:
                for (var i = 0; i < 4; i++)
                {
                    ufo_script.AddPathPoint(EnemyRoad.ufo_path2[i]);
                }
                break;
            case 5:
                for (var i = 0; i < 4; i++)
                {
                    ufo_script.AddPathPoint(EnemyRoad.ufo_path3[i]);
                }
                break;
           case 7:
                for (var i = 0; i < 4; i++)
                {
                    ufo_script.AddPathPoint(EnemyRoad.ufo_path4[i]);
                }
                break;
        }
    }

    public GameObject GetUFO()
    {
        // Reuses the most recently recycled UFO first and reactivates it.
        if (ufoList.Count > 0)
        {
            ufo_temp = ufoList[ufoList.Count - 1];
            ufoList.RemoveAt(ufoList.Count - 1);
            ufo_temp.SetActive(true);
        }
        else
        {
            ufo_temp = CreateUFO();
        }

        // Every UFO handed out gets this factory, its damage calculator, data for this factory's
        // id and a fresh path, so any pooled state is overwritten.
        ufo_script = ufo_temp.GetComponent<UFO>();
        ufo_script.SetFactory(this);
        ufo_script.Init();
        ufo_script.SetData(id);
        ufo_script.ClearPath();
        InitUFOPath();
        return ufo_temp;

    }

    public GameObject CreateUFO()
    {
        if (!isInit)
            InitTheData();
        // Parents the new instance under PanelGame at unit scale. It enters ufoList only when
        // recycled.
        ufo_temp = (GameObject)Instantiate(ufo_object);
        ufo_temp.transform.parent = game_panel.transform;
        ufo_temp.transform.localScale = orig_scale;
        return ufo_temp;
    }

    public void Recycle(GameObject ufo)
    {
        ufo.SetActive(false);
        ufoList.Add(ufo);
    }
}
