/*
 * Enemy UFO that flies a list of guide points. StartMoveByGuidPoint resets the cursor, and
 * MoveByGuidPoint aims at the current point and reschedules itself with Invoke after the estimated
 * travel time. Each frame it translates forward, spins its child sprite and advances any pending
 * turn. Leaving the world box or being destroyed returns it to UFOFactory's pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime;

public class UFO : MonoBehaviour
{
    public Transform m_transform;
    private Transform s_transform;
    public float speed;         
    public float hp;
    public int id;
    public bool is_speedup;
    public bool is_moveforward = true;
    public UFOFactory factroy;
    private UFODamageCalculator damage_calculator;
    private float self_rotate_speed = 50f;
    private float self_rotate_step;
    public Vector3 guiding_point;
    public float rotate_angel;
    public float rotate_cal;
    public bool is_rotateto;

    public int guid_point_NO;
    public List<Vector3> path_list = new List<Vector3>();
    public int guid_point_use_times;
    public float rotate_speed = 80f;

    private bool out_flag;


    void Start()
    {
        m_transform = transform;
        s_transform = transform.GetChild(0).transform;
        // The step is computed once from the first frame's deltaTime, so the spin per second then
        // varies with frame rate. Child 0 must exist.
        self_rotate_step = self_rotate_speed * Time.deltaTime;
    }

    void Update()
    {
        MoveForward();
        Rotate();
        RotateToUpdate();
    }

    void Rotate()
    {
        if (!is_moveforward)
            return;
        s_transform.Rotate(new Vector3(0,0,self_rotate_step));
    }

    public void MoveForward()
    {
        if (!is_moveforward)
            return;
        m_transform.Translate(Vector3.up * speed * Time.deltaTime);

        float x_pos = m_transform.position.x;
        float y_pos = m_transform.position.y;
        // The bound is in world coordinates. Leaving it recycles without dropping money.
        if (x_pos < -600 || x_pos > 600 || y_pos < -800 || y_pos > 800)
        {
            factroy.Recycle(gameObject);
        }
    }

    public void Init()
    {
        if (damage_calculator == null)
            damage_calculator = GetComponent<UFODamageCalculator>();
    }

    /// <summary>
    /// Writes to damage_calculator, so Init must run first, as GetUFO does.
    /// </summary>
    public void SetData(int id)
    {
        this.id = id;
        speed = EnemyData.Instance.GetSpeedById(id);
        hp = EnemyData.Instance.GetBloodById(id);
        damage_calculator.hp = hp;
        damage_calculator.id = this.id;
    }

    public void SetFactory(UFOFactory factory)
    {
        factroy = factory;
    }

    /// <summary>
    /// Same tripling as a tank: repeated calls do not stack, and DownSpeed divides back once.
    /// </summary>
    public void UpSpeed()
    {
        if (!is_speedup)
        {
            is_speedup = true;
            speed = speed * 3;
        }
    }

    public void DownSpeed()
    {
        if (is_speedup)
        {
            is_speedup = false;
            speed = speed / 3;
        }
    }

    /// <summary>
    /// Used when hp runs out. Unlike leaving the bounds, it drops money at the UFO's position with
    /// z forced to 0.
    /// </summary>
    public void Recycle()
    {
        factroy.Recycle(gameObject);

        GoldenMoneyPool.Instance.PlaceMoney(new Vector3(m_transform.position.x, m_transform.position.y, 0));
    }

    float angle_360(Vector3 from_, Vector3 to_)
    {
        return Vector3.Cross(from_, to_).z > 0 ? Vector3.Angle(from_, to_) : 360 - Vector3.Angle(from_, to_);
    }


    public void RotateTo(Vector3 target)
    {
        // Does not set guiding_point; MoveByGuidPoint assigns it before calling.
        Vector3 dir = target - m_transform.localPosition;
        dir.z = 0;
        dir = dir.normalized;

        float angle = angle_360(m_transform.up, dir);
        if (angle > 180)
            angle -= 360;

        rotate_angel = angle;
        rotate_cal = 0;
        is_rotateto = true;
    }

    public void RotateToUpdate()
    {
        if (!is_rotateto)
            return;

        float rotate_angle_temp;
        if (rotate_angel > 0)
            rotate_angle_temp = rotate_speed * Time.deltaTime;
        else
            rotate_angle_temp = -rotate_speed * Time.deltaTime;
        rotate_cal += rotate_angle_temp;

        m_transform.Rotate(new Vector3(0, 0, rotate_angle_temp));

        if (Mathf.Abs(rotate_cal) >= Mathf.Abs(rotate_angel))
        {
            is_rotateto = false;
            rotate_cal = 0 ;

            Vector3 dir = guiding_point - m_transform.localPosition;
            dir.z = 0;
            dir = dir.normalized;
            // The recheck uses the unsigned 0–360 angle. Only a point 0 to 10° counterclockwise of
            // the heading counts as aligned; anything else starts another turn.
            float angle = angle_360(m_transform.up, dir);
            if (angle > 10)
                RotateTo(guiding_point);
        }
    }

    /// <summary>
    /// A point counts as reached within 10 units or after being aimed at three times, and the next
    /// point is then tried at once by recursion. Past the last point, out_flag stops the loop and
    /// the UFO keeps flying straight.
    /// </summary>
    public virtual void MoveByGuidPoint()
    {
        if (out_flag)
            return;

        guiding_point = path_list[guid_point_NO];
        if (null == m_transform)
            m_transform = transform;

        float guiding_point_distance = Vector3.Distance(m_transform.localPosition, guiding_point);
        // Recheck delay is distance over speed, e.g. 200 units at speed 50 rechecks after 4 s.
        float invoke_time = guiding_point_distance / speed;

        if (guiding_point_distance < 10 || guid_point_use_times > 2)
        {
            guid_point_NO ++;
            if (guid_point_NO >= path_list.Count)
            {
                out_flag = true;
                return;
            }
            guid_point_use_times = 0;
            MoveByGuidPoint();
        }
        else
        {
            guid_point_use_times ++;
            RotateTo(guiding_point);
            Invoke("MoveByGuidPoint", invoke_time);	
        }
    }

    public void ClearPath()
    {
        path_list.Clear();
    }

    public void AddPathPoint(Vector3 v)
    {
        path_list.Add(v);
    }

    /// <summary>
    /// The path must already be filled, as GetUFO does through InitUFOPath.
    /// </summary>
    public void StartMoveByGuidPoint()
    {
        guid_point_NO = 0;
        guid_point_use_times = 0;
        out_flag = false;
        MoveByGuidPoint();
    }
}
