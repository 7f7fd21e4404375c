/*
 * Collects the route lists of every drawing object and renders them as GL lines after the camera
 * draws. Owners register a list with AddPathList and keep the returned index, and SetCurrentPath
 * arms drawing. While the mouse button is held, Update converts the pointer into PanelGame space,
 * appends a point to the current list every 20 units, and nudges MoveManager when the pointer
 * nears the edges. OnPostRender draws the current list with a selection material and all others
 * with the normal material.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinesGL : MonoBehaviour
{
    private static bool is_show = true;
    public Shader shader;
    /// <summary>
    /// Stores the owners' list objects themselves, so points added here appear in the owner's list
    /// and the reverse.
    /// </summary>
    public List<List<Vector3>> path_lists = new List<List<Vector3>>();
    private List<int> line_type_list = new List<int>();
    public int cur_path_index = -1;
    public bool can_draw = false;
    List<Vector3> cur_path;
    static Material cur_material;
    public Material LineSelect;
    public Material LineNormal;
    public Material[] SelectMaterial;
    public Material[] UsingMaterial;
    GameObject game_panel;              //道路的父类。
    MoveManager move_maneger;
    LinearDrawLine cur_line_manager;
    Vector2 delta;
    //添加一个需要画线的列表
    //可以同时显示多条线
    //要区分是否是当前线；
    public int AddPathList(List<Vector3> path_list, int line_type = 1)
    {
        if (null == path_list)
            Debug.LogError("path list is null ");
        path_lists.Add(path_list);
        line_type_list.Add(line_type);
        // Indices only grow; removal empties a slot without shifting the others, so indices
        // already handed out stay valid.
        return path_lists.Count - 1;
    }

    public void RemovePathList(int index)
    {
        if (index < 0 || index >= path_lists.Count)
        {
            Debug.LogError("the index is not right");
            return;
        }
        path_lists[index].Clear();
    }

    public void SetCurrentPath(int index, LinearDrawLine line = null)
    {
        if (index < 0 || index >= path_lists.Count)
        {
            Debug.LogError("error index ");
        }
        // Callers pass the index AddPathList returned; the line owner is optional and is only
        // called back when given.
        cur_path_index = index;
        cur_path = path_lists[cur_path_index];
        cur_line_manager = line;
        can_draw = true;
    }

    // Use this for initialization
    void Start()
    {
        cur_material = LineSelect;
        game_panel = GameObject.Find("PanelGame");
        move_maneger = game_panel.GetComponent<MoveManager>();
        Input.multiTouchEnabled=false;
    }
    private void Update()
    {
        if (!can_draw)
            return;
        if (Input.GetMouseButton(0))
        {
            Vector3 newP = GetNewPoint();

            // The point is moved from PanelGame space into this camera's local space and tested
            // against fixed edge bands: beyond ±140 on x, below -250 or above 200 on y gives a 5
            // unit step the other way, e.g. (150, -260) gives delta (-5, 5).
            Vector3 local_point = transform.InverseTransformPoint(game_panel.transform.TransformPoint(newP));
            delta.x = 0;
            delta.y = 0;
            if (local_point.x > 140f)
            {
                delta.x -= 5;
            }
            else if (local_point.x < -140f)
            {
                delta.x = 5;
            }

            if (local_point.y < -250f)
            {
                delta.y += 5;
            }
            else if (local_point.y > 200f)
            {
                delta.y = -5;
            }

            // Edge scrolling begins only once the path holds more than its first point.
            if (cur_path.Count > 1)
            {
                move_maneger.OnDrag(delta);
            }
            if (cur_path.Count < 1)
            {
                cur_path.Add(newP);
            }
            // A point is kept only when it lies more than 20 units from the last one, so a pointer
            // 15 units away is ignored until it moves farther.
            if (Vector3.Distance(cur_path[cur_path.Count - 1], newP) > 20f)
            {
                cur_path.Add(newP);
                if (null != cur_line_manager)
                {
                    cur_line_manager.DrawNewLine();
                }
                // Past 140 points drawing stops and a release is forced on the line owner, if any.
                if (cur_path.Count > 140)
                {
                    can_draw = false;
                    this.cur_path_index = -1;
                    if (null != cur_line_manager)
                        cur_line_manager.OnPress(false);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The owner's end marker is only placed for a path of more than three points, matching
            // LinearDrawLine's own acceptance rule.
            can_draw = false;
            this.cur_path_index = -1;
            if (cur_path.Count>3 && null != cur_line_manager)
            {
                
                cur_line_manager.SetLineLastPoint();
            }
        }
    }

    public Vector3 GetNewPoint()
    {
        // The depth passed to ScreenToWorldPoint is the negated camera z; the resulting world
        // point is then expressed in PanelGame's local space.
        return game_panel.transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z * (-1))));
    }

    public static void ShowLine(bool show_line)
    {
        is_show = show_line;
    }

    void OnPostRender()
    {
        if (!is_show)
            return;
        // Nothing is drawn while the time scale is below normal, such as during a pause.
        if (Time.timeScale < 1)
            return;
        if (-1 < this.cur_path_index && cur_path_index < path_lists.Count)
        {
            //当前的线路有着最贵的等级
            List<Vector3> path_points = path_lists[cur_path_index];
            int temp_type = line_type_list[cur_path_index];
            cur_material = GetMaterail(temp_type, true);

            GL.PushMatrix();
            GL.MultMatrix(game_panel.transform.localToWorldMatrix);
            cur_material.SetPass(0);
            GL.Begin(GL.LINES);

            // Each consecutive pair of points becomes one GL line segment, so a list of n points
            // draws n-1 segments and a single point draws nothing.
            for (int i = 0; i < path_points.Count - 1; i++)
            {
                Vector3 p = path_points[i];
                GL.Vertex3(p.x, p.y, p.z);

                p = path_points[i + 1];
                GL.Vertex3(p.x, p.y, p.z);
            }
            GL.End();
            GL.PopMatrix();
        }

        //绘制当前存在的
        for (int i = 0; i < path_lists.Count; i++)
        {
            if (i == cur_path_index)
                continue;
            int temp_type = line_type_list[i];
            cur_material = GetMaterail(temp_type, false);

            GL.PushMatrix();
            GL.MultMatrix(game_panel.transform.localToWorldMatrix);
            cur_material.SetPass(0);
            GL.Begin(GL.LINES);
            for (int j = 0; j < path_lists[i].Count - 1; j++)
            {
                Vector3 p = path_lists[i][j];
                GL.Vertex3(p.x, p.y, p.z);

                p = path_lists[i][j + 1];
                GL.Vertex3(p.x, p.y, p.z);
            }
            GL.End();
            GL.PopMatrix();
        }
    }

    private Material GetMaterail(int type, bool is_select)
    {
        Material material;
        if (is_select)
        {
            // Any type outside 0 to 4 uses material 0.
            if (type < 0 || type > 4)
            {
                type = 0;
            }
            material = SelectMaterial[type];

        }
        else
        {
            if (type < 0 || type > 4)
            {
                type = 0;
            }
            material = UsingMaterial[type];
        }
        return material;
    }
}
