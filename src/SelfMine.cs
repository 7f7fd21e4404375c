/*
 * Drives a mining tank as a state machine over SelfMineStatus. Run sends it toward a mine mountain
 * or a supply crate, and trigger contacts start coroutines that mine, unload at the factory
 * platform, or turn and drag a crate toward MainBase, each ending by choosing the next move.
 * Movement is frame-driven: RotateTo and StartMoveForward only set fields, and Update then turns
 * by rotate_speed and translates along transform.up. CheckMineTank polls every 20 frames and sends
 * the tank home when its target is gone or far away. Positions are compared in PanelGame's local
 * space.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfMine : ITank
{
    tk2dSprite self_sprite;
    bool is_mining;
    public int mining_vol;      //可以带的采集值
    public int cur_mine_count;
    Transform m_Transform;
    Vector3 mine_position;
    GameObject cur_target;
    float road_time;
    DamageCalculator damage_calculator;
    private bool is_enough;
    public GameObject little_mine;
    SelfMineStatus status;
    bool is_first = true;
    bool is_first_run = true;
    public int cur_mineHeal_count = 10;
    /// <summary>
    /// Starts at 1, and only SetData raises it from the static skill table.
    /// </summary>
    float self_speedup_percent = 1;

    float rotate_speed = 180f;
    float stand_speed = 70;
    float stand_rotate_speed = 180f;

    private float last_distance = float.MaxValue;
    /// <summary>
    /// Frame counter for ForwardToSup's 150-frame interval.
    /// </summary>
    private int forward_cal;

    private enum SelfMineStatus
    {
        Start,
        Stop,
        Dead,
        GoMining,
        DoMining,
        BackMining,
        UnLoadMining,
        GoSup,
        DragTurning,
        ForwardSup,
        BackSup,
        GoBack,
    }

    void Awake()
    {
        m_Transform = transform;
        damage_calculator = GetComponent<DamageCalculator>();
        // Child 0 must exist; it is the small mine sprite shown while the tank carries ore.
        little_mine = gameObject.transform.GetChild(0).gameObject;
        self_sprite = GetComponent<tk2dSprite>();
    }

    GameObject game_panel;
    Vector3 guiding_point;
    float rotate_angel;
    float rotate_cal;
    bool is_rotateto;
    int guid_point_NO;
    int guid_point_use_times;
    bool is_moveforward;

    void Update()
    {
        // Per frame the order is: translate, advance any pending turn, run the periodic target
        // check, then the supply-push counter.
        MoveForward();
        RotateToUpdate();
        CheckMineTank();
        ForwardToSup();
    }
    public override void SetData(int id_temp)
    {
        // Resets per-use state so a pooled tank starts fresh: Start status, alive, and the first
        // Run snaps its heading.
        is_first_run = true;
        is_dead = false;
        status = SelfMineStatus.Start;
        id = id_temp;
        // id / 100 is the class, e.g. id 312 gives 3. Only classes 1 to 4 read the static skill
        // flag.
        int id_class = id / 100;
        if (0 < id_class && id_class < 5)
            if (skill[id_class])
                self_speedup_percent = speedup_percent;
        speed = TankData.Instance.GetMiningTankSpeed(id);
        speed *= self_speedup_percent;
        // rotate_speed scales with speed against the 70 / 180 reference pair, e.g. speed 35 gives
        // 180 * 35 / 70 = 90 degrees per second.
        rotate_speed = stand_rotate_speed * (speed / stand_speed);
        hp = TankData.Instance.GetMiningTankHP(id);
        mining_vol = TankData.Instance.GetTankMineVolById(id);
        string sprite_name;
        // Ids under 200 use a fixed sprite; larger ids look up a sprite name from TankData.
        if (id < 200)
            sprite_name = "SelfMine1";
        else
            sprite_name = TankData.Instance.GetTankSpritePhotoById(id);
        self_sprite.SetSprite(sprite_name);
        // Fetches the component again if the Awake cache is not set yet.
        if (damage_calculator == null)
            damage_calculator = GetComponent<DamageCalculator>();
        damage_calculator.hp = hp;
        damage_calculator.max_hp = hp;
        damage_calculator.self_id = id;
        // Adds a random 0 to 10 after rotate_speed was computed, so turning speed does not include
        // this spread.
        speed = speed + UnityEngine.Random.value * 10;
    }

    void OnTriggerEnter(Collider obj)
    {
        if (null == obj.gameObject)
            return;

        // A mountain only counts while heading to mine; a crate triggers in any state; platform
        // contacts act according to the current status.
        if (obj.CompareTag("MineMountain") && status == SelfMineStatus.GoMining)
        {
            StartCoroutine(DoMining());
        }
        else if (obj.CompareTag("Supplieses"))
        {
            // factroy must be a SelfMineFactory, or this cast throws.
            StartCoroutine(TrunAndDragSup(obj.gameObject));
            ((SelfMineFactory)factroy).ChangeOtherTank(gameObject);
        }
        else if (obj.CompareTag("MinePlatform") && status == SelfMineStatus.BackMining)
        {
            StartCoroutine(UnLoadMine());
        }
        else if (obj.CompareTag("MinePlatform") && status == SelfMineStatus.BackSup)
        {
            Run(cur_target);
        }
        else if (obj.CompareTag("MinePlatform") && obj.gameObject == factroy.gameObject && status == SelfMineStatus.GoBack)
        {
            status = SelfMineStatus.Stop;
            StopMove();
        }
    }

    /// <summary>
    /// Returns false for a null or inactive target, for a dead tank, and while DragTurning or
    /// BackSup. It also returns false while DoMining or BackMining with ore still aboard.
    /// cur_target is replaced before the status switch, so even a refused call changes the target.
    /// </summary>
    public bool Run(GameObject target)
    {
        if (null == target)
        {
            Debug.LogError("target is null");
            return false;
        }

        if (!target.activeSelf)
            return false;

        if (status == SelfMineStatus.Dead)
        {
            return false;
        }

        cur_target = target;

        switch (status)
        {
            case SelfMineStatus.GoMining:
                break;
            case SelfMineStatus.DoMining:
                if (cur_mine_count == 0) GotoTarget(target);
                else return false;
                break;
            case SelfMineStatus.BackMining:
                if (cur_mine_count == 0) GotoTarget(target);
                else return false;
                break;
            case SelfMineStatus.UnLoadMining:
                break;
            case SelfMineStatus.GoSup:
                break;
            case SelfMineStatus.DragTurning:
                return false;
            case SelfMineStatus.BackSup:
                return false;
            case SelfMineStatus.GoBack:
                break;
            case SelfMineStatus.Stop:
                break;

        }
        // On the first run after SetData, the tank snaps to face the target instead of turning
        // gradually.
        if (is_first_run)
        {
            is_first_run = false;
            Vector3 dir = target.transform.localPosition - transform.localPosition;
            dir.z = 0;
            dir = dir.normalized;
            transform.up = dir;
        }
        GotoTarget(target);
        return true;
    }

    void GotoTarget(GameObject target)
    {
        // Targets with any other tag change neither status nor movement.
        if (target.CompareTag("MineMountain"))
        {
            status = SelfMineStatus.GoMining;
            MoveToPoint(target.transform.localPosition);
        }
        else if (target.CompareTag("Supplieses"))
        {
            status = SelfMineStatus.GoSup;
            MoveToPoint(target.transform.localPosition);
        }
    }

    void StopMove()
    {
        is_rotateto = false;
        is_moveforward = false;
    }

    void MoveToPoint(Vector3 target_point)
    {
        RotateTo(target_point);
        StartMoveForward();
    }

    IEnumerator DoMining()
    {
        StopMove();
        status = SelfMineStatus.DoMining;
        MineMountain mine_script = cur_target.GetComponent<MineMountain>();

        float delay_time;
        // When Mining.is_mining_full is set, the tank takes nothing and heads straight back.
        if (Mining.is_mining_full)
        {
            delay_time = 0;
        }
        else
        {
            // Asks only for the remaining capacity and adds what TankMining actually returns.
            int vol = mining_vol - cur_mine_count;
            cur_mine_count += mine_script.TankMining(vol);
            // delay_time is twice the load fraction. A full load gives 2 growth steps: shown for
            // 0.8 s, then scaled to 1.5 for 0.8 s. A load of 7 of 10 gives 1.4, which is cut to
            // one step. Under half a load gives 0 steps, so the small mine is never shown.
            delay_time = (float)cur_mine_count / (float)mining_vol * 2;
        }

        if (delay_time != 0)
        {
            // mine_size 0, 1 and 2 pick the carried sprite; any other value keeps the previous
            // sprite.
            int mine_type = mine_script.mine_size;
            switch (mine_type)
            {
                case 0:
                    little_mine.GetComponent<tk2dSprite>().SetSprite("red_mine");
                    break;
                case 1:
                    little_mine.GetComponent<tk2dSprite>().SetSprite("yellow_mine");
                    break;
                case 2:
                    little_mine.GetComponent<tk2dSprite>().SetSprite("blue_mine");
                    break;
            }
            PlaySound.Instance.StartSound("game_resourcecollect_01");
            int scale_multiple = (int)delay_time;
            for (int i = 0; i < scale_multiple; i++)
            {
                if (i == 0)
                {
                    little_mine.SetActive(true);
                    yield return new WaitForSeconds(0.8f);
                }
                else
                {
                    little_mine.transform.localScale = new Vector3(i + 0.5f, i + 0.5f, 1);
                    yield return new WaitForSeconds(0.8f);
                }
            }
        }

        status = SelfMineStatus.BackMining;
        // The factory's world position is converted to panel space so it matches the localPosition
        // used for steering.
        Vector3 factory_pos = GetPanelPoint(factroy.gameObject.transform.position);
        MoveToPoint(factory_pos);
    }

    IEnumerator UnLoadMine()
    {
        StopMove();
        status = SelfMineStatus.UnLoadMining;
        if (cur_mine_count > 0)
        {
            PlaySound.Instance.StartSound("game_resourcecollect_01");
            float scale = little_mine.transform.localScale.x;
            // scale holds the value read before the reset. A scale of 1.5 is therefore reset to 1
            // and waited on once, while exactly 1 just waits and hides. Below 1 the sprite stays
            // visible.
            if (scale > 1)
            {
                little_mine.transform.localScale = new Vector3(1, 1, 1);
                yield return new WaitForSeconds(0.8f);
                little_mine.SetActive(false);
            }
            if (scale == 1)
            {
                yield return new WaitForSeconds(0.8f);
                little_mine.SetActive(false);
            }
            // When mining is full, the load is not delivered and cur_mine_count keeps its value.
            if (!Mining.is_mining_full)
            {
                TipsPool.Instance.PlaceTips(m_Transform.localPosition, cur_mine_count, Tips.TipsType.Mine);
                is_enough = ((SelfMineFactory)factroy).ReceiveMine(cur_mine_count);
                cur_mine_count = 0;
            }
        }

        // Goes back to the same mountain while it is active; otherwise stops at the platform.
        if (cur_target != null && cur_target.activeSelf)
        {
            status = SelfMineStatus.GoMining;
            MoveToPoint(cur_target.transform.localPosition);
        }
        else
        {
            status = SelfMineStatus.Stop;
            StopMove();
        }
    }

    IEnumerator TrunAndDragSup(GameObject supplieses)
    {
        GameObject mainbase = GameObject.Find("MainBase");

        StopMove();
        status = SelfMineStatus.DragTurning;


        Vector3 dir = mainbase.transform.localPosition - supplieses.transform.localPosition;
        dir.z = 0;
        dir = dir.normalized;

        // Turn time is the signed angle over rotate_speed with a 1.5 s floor. For example, 90° at
        // 180°/s is 0.5 s, raised to 1.5 s. The wait lets RotateToUpdate finish before dragging
        // starts.
        float angle = angle_360(m_Transform.up, dir);
        if (angle > 180)
            angle -= 360;
        float rotate_time = Mathf.Abs(angle) / rotate_speed;
        if (rotate_time < 1.5)
            rotate_time = 1.5f;

        RotateTo(mainbase.transform.localPosition);
        yield return new WaitForSeconds(rotate_time);

        // The crate can be destroyed during the wait; Unity's null comparison then skips
        // registration.
        if (supplieses != null)
        {
            Supplieses sup = supplieses.GetComponent<Supplieses>();
            sup.RegisterDragTank(gameObject);
            sup.CallBackOtherSelfMine(factroy.gameObject);
        }
        Vector3 factory_pos = GetPanelPoint(factroy.gameObject.transform.position);
        MoveToPoint(mainbase.transform.localPosition);
        // Set after MoveToPoint; Run refuses BackSup, so new orders are ignored while dragging.
        status = SelfMineStatus.BackSup;
    }

    public void DragSupBackAndGo()
    {
        status = SelfMineStatus.Stop;
        StopMove();
    }

    public void ForwardTo()
    {
        status = SelfMineStatus.ForwardSup;
    }

    void ForwardToSup()
    {
        if (is_dead)
            return;
        // In ForwardSup, every 150 frames the tank re-aims at cur_target, which must be set.
        // MoveForward only moves it if is_moveforward is already true.
        if (status == SelfMineStatus.ForwardSup)
        {
            forward_cal++;
            if (forward_cal < 150)
                return;
            forward_cal = 0;
            RotateTo(cur_target.transform.localPosition);
            MoveForward();
        }
    }


    public void BackHome()
    {
        // Clears the target so the tank stays home. CheckMineTank then calls this every 20 frames,
        // and the 15-unit distance check is what ends the trip.
        cur_target = null;
        status = SelfMineStatus.BackMining;

        Vector3 self_pos = GetPanelPoint(transform.position);
        Vector3 factory_pos = GetPanelPoint(factroy.gameObject.transform.position);

        if (Vector3.Distance(self_pos, factory_pos) < 15)
        {
            StopMove();
            status = SelfMineStatus.Stop;
        }
        else
            MoveToPoint(factory_pos);
    }

    public override void Recycle()
    {
        // A dragging tank unregisters from its crate first.
        if (status == SelfMineStatus.BackSup)
        {
            Supplieses sup = cur_target != null ? cur_target.GetComponent<Supplieses>() : null;
            if (null != sup)
                sup.UnRegisterDragTank(gameObject);
        }
        little_mine.SetActive(false);
        // is_dead halts movement, turning and checks while the destruction animation plays. Only
        // when it completes is a shadow placed and the object returned to the factory.
        is_dead = true;

        tk2dSpriteAnimator anima = GetComponent<tk2dSpriteAnimator>();
        anima.Play();
        anima.AnimationCompleted = (sprite, clip) =>
        {
            // The handler clears itself so a reused animator does not run it again.
            anima.AnimationCompleted = null;
            ShadowPool.Instance.PlaceShadow(transform.position,Shadow.Type.Small);
            factroy.Recycle(gameObject);
        };
    }

    private void LastFrame(float a)
    {
        Color color = self_sprite.color;
        color.a = a;
        self_sprite.color = color;
        // At exactly 0 it restores full alpha for reuse before recycling.
        if (a == 0f)
        {
            color.a = 1f;
            self_sprite.color = color;
            factroy.Recycle(gameObject);
        }
    }

    Vector3 GetPanelPoint(Vector3 position)
    {
        // PanelGame is looked up once and cached.
        if (null == game_panel)
            game_panel = GameObject.Find("PanelGame");
        return game_panel.transform.InverseTransformPoint(position);
    }

    /// <summary>
    /// Stores a signed turn in (-180, 180], positive meaning counterclockwise about z. A target 90°
    /// to the left gives +90; one to the right gives 270 from angle_360, which becomes -90.
    /// </summary>
    void RotateTo(Vector3 target)
    {
        guiding_point = target;

        Vector3 dir = target - m_Transform.localPosition;
        dir.z = 0;
        dir = dir.normalized;

        float angle = angle_360(m_Transform.up, dir);
        if (angle > 180)
            angle -= 360;

        rotate_angel = angle;
        rotate_cal = 0;
        is_rotateto = true;
    }

    void RotateToUpdate()
    {
        if (is_dead)
            return;

        if (!is_rotateto)
            return;

        float rotate_angle_temp;
        if (rotate_angel > 0)
            rotate_angle_temp = rotate_speed * Time.deltaTime;
        else
            rotate_angle_temp = -rotate_speed * Time.deltaTime;
        rotate_cal += rotate_angle_temp;

        m_Transform.Rotate(new Vector3(0, 0, rotate_angle_temp));

        // Turns a fixed step per frame until the accumulated turn reaches the stored angle,
        // overshooting by up to one step. If the heading is then still more than 3° off, because
        // the tank kept moving or overshot, another turn starts.
        if (Mathf.Abs(rotate_cal) >= Mathf.Abs(rotate_angel))
        {
            is_rotateto = false;
            rotate_cal = 0;

            Vector3 dir = guiding_point - m_Transform.localPosition;
            dir.z = 0;
            dir = dir.normalized;
            float angle = Vector3.Angle(m_Transform.up, dir);
            if (angle > 3)
                RotateTo(guiding_point);
        }
    }

    float angle_360(Vector3 from_, Vector3 to_)
    {
        // Counterclockwise angle from from_ to to_ in (0, 360]. A positive cross-product z keeps
        // Vector3.Angle; otherwise the result is 360 minus it, so identical directions give 360.
        return Vector3.Cross(from_, to_).z > 0 ? Vector3.Angle(from_, to_) : 360 - Vector3.Angle(from_, to_);
    }

    void StartMoveForward()
    {
        is_moveforward = true;
    }

    void MoveForward()
    {
        if (is_dead)
            return;
        if (!is_moveforward)
            return;

        // Moves along local up, the tank's facing, at speed units per second.
        m_Transform.Translate(Vector3.up * speed * Time.deltaTime);
    }

    protected void StopMoveForward()
    {
        is_moveforward = false;
    }

    int check_count;
    /// <summary>
    /// Runs on every 20th frame. If the tank is more than 150 farther from the target than the
    /// target is from the factory, it gives up and returns. For example, with the target 100 from
    /// the factory, a tank 260 away turns back.
    /// </summary>
    void CheckMineTank()
    {
        if (is_dead)
            return;
        check_count++;
        if (check_count < 20)
            return;
        check_count = 0;
        if (null == cur_target || !cur_target.activeSelf)
        {
            BackHome();
            return;
        }
        float dist_to_target = Vector3.Distance(transform.localPosition, cur_target.transform.localPosition);
        float target_to_factory = Vector3.Distance(cur_target.transform.localPosition, factroy.gameObject.transform.localPosition);
        if (dist_to_target > target_to_factory + 150)
        {
            status = SelfMineStatus.BackMining;
            Vector3 factory_pos = GetPanelPoint(factroy.gameObject.transform.position);
            MoveToPoint(factory_pos);
        }
    }

}
