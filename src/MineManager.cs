/*
 * Spawns mines and supply objects on PanelGame from a numeric id and a position slot. Create picks
 * the kind by id range and instantiates the prefab loaded in Start. It places the object at the
 * matching EnemyRoad slot, grows it from scale 0 to 1 over one second, and passes the id to its
 * MineMountain or Supplieses component.
 */
using UnityEngine;
using System.Collections.Generic;
public class MineManager : MonoBehaviour
{


    protected int id;
    private Object mineObj;
    private Object toolObj;
    private class MinePoint
    {
        public Vector3 point;
        public GameObject mine;
    }
    private GameObject panel;
    public GameObject mine_pos;
    private List<MinePoint> mine_points = new List<MinePoint>();
    void Start()
    {
        mineObj = Resources.Load("GameScene/MinePrefab/MineMountain");
        toolObj = Resources.Load("GameScene/MinePrefab/Supplieses");
        panel = GameObject.Find("PanelGame");

        // Records every child position of mine_pos, with no mine attached yet.
        for (int i = 0; i < mine_pos.transform.childCount; i++)
        {
            MinePoint mine_point = new MinePoint();
            mine_point.point = mine_pos.transform.GetChild(i).localPosition;
            mine_point.mine = null;
            mine_points.Add(mine_point);
        }
    }

    public bool Create(int id, int pos_index)
    {
        this.id = id;    
        // Bounds are exclusive: 5001 to 5999 make a mine, 6001 to 6999 a supply, and 5000, 6000 or
        // any other id returns false without spawning.
        if (5000 < id && id < 6000)
        {
            CreateMine(pos_index);
            return true;
        }
        else if (6000 < id && id < 7000)
        {
            CreateTool(pos_index);
            return true;
        }
        return false;
    }

    public void SetFactory(int id)
    {
        this.id = id;
    }

    public void CreateMine(int pos_index)
    {
        var mine = (GameObject)Instantiate(mineObj);
        mine.transform.parent = panel.transform;
       // pos_index counts from 1, so slot 1 reads the first entry of EnemyRoad.mine_pos.
       mine.transform.localPosition=EnemyRoad.mine_pos[pos_index-1];
        
        mine.transform.localScale = new Vector3(0, 0, 0);
        TweenScale.Begin(mine, 1.0f, new Vector3(1f, 1f, 1f));
        MineMountain temp_data = mine.GetComponent<MineMountain>();
        temp_data.SetData(id);
    }

    public void CreateTool(int pos_index)
    {
        var tool = (GameObject)Instantiate(toolObj);
        tool.transform.parent = panel.transform;

        tool.transform.localPosition = EnemyRoad.tool_pos[pos_index-1];

        tool.transform.localScale = new Vector3(0, 0, 0);
        TweenScale.Begin(tool, 1.0f, new Vector3(1f, 1f, 1f));
        Supplieses temp_data = tool.GetComponent<Supplieses>();
        temp_data.SetData(id);
    }
}
