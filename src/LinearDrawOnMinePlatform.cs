/*
 * Lets the player drag a line from a mine platform to the nearest mine or supply object and links
 * the platform to it. The path list is registered with LinesGL as line type 3, so LinesGL adds
 * drag points to it. On release, the target nearest to the last point is found and registered with
 * its ResourceBase. It is also set as the SelfMineFactory's link_target with Mining status. The
 * drawn line is then replaced by a straight two-point segment from firstP to the target.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinearDrawOnMinePlatform : MonoBehaviour
{
    private Vector3 pre_pos = Vector3.zero;
    private List<Vector3> path = new List<Vector3>();

    int path_index = -1;
    LineRenderer lineRenderer;
    Vector3 curScreenPoint;        //当前鼠标位置所对应的3D坐标  
    Vector3 curPosition;            //鼠标拖动时计算出来的新位置  
    GameObject game_panel;
    LinesGL line_gl;
    public Vector3 firstP;     //第一个坐标

    void Start()
    {
        //初始化数据  
        game_panel = GameObject.Find("PanelGame");
        line_gl = GameObject.Find("Camera").GetComponent<LinesGL>();
        path_index = line_gl.AddPathList(path, 3);
        // The platform's position in PanelGame's local space, taken once at Start; every linked
        // line starts here.
        firstP = GetPanelPoint(transform.position);
    }
    public void AddPointInPath(Vector3 v)
    {
        path.Add(v);
    }

    public void OnPress(bool isDown)
    {

        if (isDown)
        {
            path.Clear();
            // A new press unregisters the platform from its current target before a new one is
            // chosen.
            GameObject oldlink = GetComponent<SelfMineFactory>().link_target;
            if (oldlink != null)
                oldlink.GetComponent<ResourceBase>().UnRegister(gameObject);
            Vector3 mineStart = game_panel.transform.InverseTransformPoint(transform.position);
            path.Add(mineStart);
            line_gl.SetCurrentPath(path_index);
            //按下的时候，进行的放大
            iTween.ScaleTo(gameObject, new Vector3(1.8f, 1.8f, 1), 1f);
        }
        else
        {
            iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1), 1f);
            //松手之后，拖曳变线。
            int lastIndex = path.Count - 1;
            Vector3 last = path[lastIndex];
            GameObject robj = getTheNearest(last);
            // With no mine or supply in the scene the path stays empty and no new link is made.
            path.Clear();
            if (robj != null)
            {
                robj.GetComponent<ResourceBase>().Register(gameObject);
                var sfmine = GetComponent<SelfMineFactory>();
                sfmine.link_target = robj;
                sfmine.mine_status = SelfMineFactory.MineStatus.Mining;
                StartCoroutine(sfmine.GotoNewMine(robj));

                path.Add(firstP);      //添加第一条线坐标
                path.Add(GetPanelPoint(robj.transform.position));
            }
            
        }
    }

    public void clearThePath()
    {
        path.Clear();
    }

    public GameObject getTheNearest(Vector3 last)//返回最近的矿或者道具
    {
        int i = 0;              //检索矿的下表
        int nearest_index = 0;
        // Mines are scanned first, then supplies; a supply replaces the best mine only when it is
        // strictly closer, and nearest_index then points into tools. With no mines, the first
        // supply always wins, since any distance is below this starting value.
        float distance = int.MaxValue;
        bool nearest_is_tool = false;
        GameObject[] mines = GameObject.FindGameObjectsWithTag("MineMountain");
        GameObject[] tools = GameObject.FindGameObjectsWithTag("Supplieses");
        if (mines.Length == 0 && tools.Length==0)
            return null;

        for (i = 0; i < mines.Length; i++)
        {
            Vector3 new_point = mines[i].transform.localPosition;
            float d = Vector3.Distance(last, new_point);
            if (d < distance)
            {
                distance = d;
                nearest_index = i;
            }
        }
        for (i = 0; i < tools.Length; i++)
        {
            Vector3 new_point = tools[i].transform.localPosition;
            float d = Vector3.Distance(last, new_point);
            if (d < distance)
            {
                distance = d;
                nearest_index = i;
                nearest_is_tool = true;
            }
        }
        if (nearest_is_tool == true)
        {
            return tools[nearest_index];
        }
        return mines[nearest_index];
    }

    private Vector3 GetPanelPoint(Vector3 position)
    {
        if (null == game_panel)
        {
            game_panel = GameObject.Find("PanelGame");
        }

        return game_panel.transform.InverseTransformPoint(position);
    }
}
