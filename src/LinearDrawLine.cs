/*
 * Lets the player drag a route from a tank factory and launches tanks along it. Its temp_path list
 * is registered with LinesGL, which appends drag points to it while this object owns the current
 * path. On release, a route of more than three points is smoothed with iTween, stored in path,
 * copied to TankFactory.LanuchTank and kept on screen. A shorter drag restores the previous route.
 * A LineLastPoint marker, coloured by line_type, shows where the route ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinearDrawLine : MonoBehaviour
{
    private Vector3 pre_pos = Vector3.zero;
    /// <summary>
    /// Last accepted, smoothed route; a too-short drag falls back to it.
    /// </summary>
    private List<Vector3> path = new List<Vector3>();
    /// <summary>
    /// Shared by reference with LinesGL, which both draws it and adds points to it during a drag.
    /// </summary>
    private List<Vector3> temp_path = new List<Vector3>();
    private int path_index = -1;
    LineRenderer lineRenderer;
    //是否按下标记  
    private bool is_press;
    int pointCnt;
    Vector3 curScreenPoint;        //当前鼠标位置所对应的3D坐标  
    Vector3 curPosition;            //鼠标拖动时计算出来的新位置  
    TankFactory tank_factory;
    private GameObject LineLastPoint;
    public LinesGL line_gl;
    public int line_type;
    Transform m_transform;
    GameObject PanelGame;

    void Start()
    {
        //初始化数据  
        tank_factory = GetComponent<TankFactory>();
        line_gl = GameObject.Find("Camera").GetComponent<LinesGL>();
        // Registration happens once in Start, so path_index stays fixed and RemovePath only
        // empties the slot it refers to.
        path_index = line_gl.AddPathList(temp_path, line_type);
        m_transform = transform;
        PanelGame = GameObject.Find("PanelGame");
    }

    public int GetPathIndex()
    {
        return path_index;
    }

    public List<Vector3> GetTempPath()
    {
        return temp_path;
    }

    public List<Vector3> GetPath()
    {
        return path;
    }

    public void SetLineLastPoint()
    {
        if (null == LineLastPoint)
        {
            LineLastPoint = (GameObject)(Instantiate(Resources.Load("GameScene/LineLastPoint")));
        }
        LineLastPoint.SetActive(true);
        LineLastPoint.transform.parent = PanelGame.transform;
        LineLastPoint.transform.localScale = new Vector3(1, 1, 1);
        // Needs at least one point in temp_path; LinesGL calls this only when the path has more
        // than three.
        LineLastPoint.transform.localPosition = temp_path[temp_path.Count - 1];
        LineLastPoint.GetComponent<tk2dSprite>().color = GetColorByType(line_type);
    }

    public void RemovePath()
    {
        line_gl.RemovePathList(path_index);
        if (null != LineLastPoint)
        {
            Destroy(LineLastPoint);
        }
    }

    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            is_press = true;
            temp_path.Clear();
            // The drag starts at the tank factory's own position, converted into PanelGame's local
            // space, where LinesGL keeps its points.
            Vector3 tank_start_pos = PanelGame.transform.InverseTransformPoint(m_transform.position);
            temp_path.Add(tank_start_pos);
            line_gl.SetCurrentPath(path_index, this);
            if (LineLastPoint != null)
            {
                LineLastPoint.SetActive(false);
            }
            iTween.ScaleTo(gameObject, new Vector3(1.8f, 1.8f, 1), 1f);
        }
        else
        {
            // Ignores a release with no matching press, such as the real release arriving after
            // LinesGL has already forced one at 140 points.
            if (!is_press)
                return;
            is_press = false;
            iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1), 1f);
            if (temp_path.Count > 3)
            {
                path.Clear();
                path.AddRange(temp_path);
                // Smoothing replaces the raw drag points, so path and the drawn temp_path both end
                // up holding iTween's smoothed curve.
                List<Vector3> smooth_path = iTween.GetSmoothPath(path);
                path.Clear();
                path.AddRange(smooth_path);
                // Tanks get a copy of the smoothed points, because path is kept as the last
                // accepted route.
                List<Vector3> t_path = new List<Vector3>();
                for (int i = 0; i < path.Count; i++)
                {
                    t_path.Add(path[i]);
                }
                tank_factory.LanuchTank(t_path);
                temp_path.Clear();
                temp_path.AddRange(path);
            }
            else
            {
                // A drag of three points or fewer is discarded and the previous route is shown
                // again; with no previous route temp_path stays empty and no marker is placed.
                temp_path.Clear();
                temp_path.AddRange(path);
            }

            if (temp_path.Count > 0)
            {
                if (null == LineLastPoint)
                {
                    LineLastPoint = (GameObject)(Instantiate(Resources.Load("GameScene/LineLastPoint")));
                }
                LineLastPoint.SetActive(true);
                LineLastPoint.transform.parent = PanelGame.transform;
                LineLastPoint.transform.localScale = new Vector3(1, 1, 1);
                LineLastPoint.transform.localPosition = temp_path[temp_path.Count - 1];
                LineLastPoint.GetComponent<tk2dSprite>().color = GetColorByType(line_type);
            }

        }
    }

    public void DrawNewLine()
    {
        // LinesGL calls this after each new drag point, so once four or more points exist every
        // further point launches a tank with its own copy of the unsmoothed points so far.
        if (temp_path.Count > 3)
        {
            List<Vector3> t_path = new List<Vector3>();
            for (int i = 0; i < temp_path.Count; i++)
            {
                t_path.Add(temp_path[i]);
            }
            tank_factory.LanuchTank(t_path);
        }
    }

    Color GetColorByType(int type)
    {
        // Types 0 to 3 each get their own opaque colour; any other type falls back to the type 3
        // colour.
        Color color = new Color();
        switch (type)
        {
            case 0:
                color.r = 0.23046875f;
                color.g = 0.44140625f;
                color.b = 0.91796875f;
                color.a = 1;
                break;
            case 1:
                color.r = 0.98828125f;
                color.g = 0.44140625f;
                color.b = 0.2890625f;
                color.a = 1;
                break;
            case 2:
                color.r = 0.8828125f;
                color.g = 0.20703125f;
                color.b = 0.41796875f;
                color.a = 1;
                break;
            case 3:
                color.r = 0.02734375f;
                color.g = 0.80078125f;
                color.b = 0.203125f;
                color.a = 1;
                break;
            default:
                color.r = 0.02734375f;
                color.g = 0.80078125f;
                color.b = 0.203125f;
                color.a = 1;
                break;
        }
        return color;
    }
}
