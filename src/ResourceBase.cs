using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Generic resources, such as food, such as the different categories of mining areas
/// </summary>
public class ResourceBase : MonoBehaviour
{

    protected tk2dSprite sprite;
    public int id;
    protected float hp;
    protected DamageCalculator damage_cal;
    public List<GameObject> baseList = new List<GameObject>();


    //set up the resource data by id
    public virtual void SetData(int id)
    {

    }
    //register a base that is connected to this resource
    public void Register(GameObject MineBase)
    {
        baseList.Add(MineBase);
    }

    //Unregistered current resources of the base
    public void UnRegister(GameObject MineBase)
    {
        if (baseList.Contains(MineBase))
        {
            baseList.Remove(MineBase);
        }
    }

    /// <summary>
    /// Redraws each linked base's line from its first point to this resource's current position;
    /// called every frame while it moves.
    /// </summary>
    protected void ReDrawLine()
    {
        for (int i = 0; i < baseList.Count; ++i)
        {
            if (null == baseList[i])
            {
                continue;
            }
            LinearDrawOnMinePlatform light_line = baseList[i].GetComponent<LinearDrawOnMinePlatform>();

            light_line.clearThePath();
            light_line.AddPointInPath(light_line.firstP);
            light_line.AddPointInPath(transform.localPosition);

        }
    }
    /// <summary>
    /// 清楚所有连接该资源的直线， 并且找到最近的资源生成该资源相关联的直线
    /// </summary>
    protected void ClearAllLineAndFineTheNearest()
    {
        for (int i = 0; i < baseList.Count; ++i)
        {
            // Inactive or destroyed bases are skipped so they are not sent searching.
            if (null == baseList[i] || false == baseList[i].activeSelf)
            {
                continue;
            }
            SelfMineFactory factory = baseList[i].GetComponent<SelfMineFactory>();
            LinearDrawOnMinePlatform light_line = baseList[i].GetComponent<LinearDrawOnMinePlatform>();
            light_line.clearThePath();
            factory.CallBackAllTank();
            bool found_new_mine = factory.FindAndGotoNewMine();
            // When no other mine is found the base is marked as having none and its tanks are
            // recalled again.
            if (false == found_new_mine)
            {
                factory.mine_status = SelfMineFactory.MineStatus.NoMine;
                factory.CallBackAllTank();
            }

        }
    }

    /// <summary>
    /// 资源消失的时候
    /// </summary>
    public void Destroy()
    {
        // Moves the object far off the map before hiding it so it is out of view while pooled or
        // inactive.
        this.gameObject.transform.localPosition = new Vector3(1000, 1000, 0);
        this.gameObject.SetActive(false);
        ClearAllLineAndFineTheNearest();
    }
}
