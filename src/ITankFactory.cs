/*
 * Abstract pool base for tanks. SetFactory stores the id, and optionally max_count, then calls the
 * subclass's Init, while GetTank and Recycle hand objects out of tank_list and take them back.
 * AllTankList is one static list shared by all factories.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ITankFactory : MonoBehaviour
{
    protected List<GameObject> tank_list = new List<GameObject>();
    public int tank_id;
    public int max_count;                       //上限值
    protected float tank_rebuild_time;
    public static List<GameObject> AllTankList = new List<GameObject>();
    public virtual void SetFactory(int id)
    {
        tank_id = id;
        Init();
    }

    public void SetFactory(int id, int max_cound_temp)
    {
        // max_count is assigned before SetFactory(id) runs Init, so Init can read it.
        max_count = max_cound_temp;
        SetFactory(id);
    }

    public abstract void Init();    //对应ITank的setdata
    public abstract GameObject GetTank();
    public abstract void Recycle(GameObject tank_obj);
}
