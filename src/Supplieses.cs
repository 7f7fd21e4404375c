using UnityEngine;
using System.Collections.Generic;

public class Supplieses : ResourceBase
{
    public int tool_size;
    public bool is_moving;
    public Vector3 direction;
    /// <summary>
    /// Supply tool id, the default value is 7061
    /// </summary>
    public int tool_id = 7061;
    /// <summary>
    /// Supplies can be  backfill the sum of the blood
    /// </summary>
    public float heal_hp = 10;

    private GameObject main_base;
    //moving speed
    private float speed;
    public UISlider blood;

    // to Mark whether drag supply tank
    private List<GameObject> DragingTankList = new List<GameObject>();

    void Start()
    {
        sprite = this.GetComponent<tk2dSprite>();
        damage_cal = this.GetComponent<DamageCalculator>();

    }

    /// <summary>
    /// Supplies can be  backfill the sum of the blood
    /// </summary>
    void OnTriggerEnter(Collider obj)
    {
        // Only objects tagged as supplies heal, and only on touching a mine platform.
        if (this.gameObject.CompareTag("Supplieses") && (obj.CompareTag("MinePlatform")))
        {
            if (null == main_base)
            {
                main_base = GameObject.Find("MainBase");
            }
            Building factory_base = main_base.GetComponent<Building>();
            // Adds this crate's heal amount to every factory via the main base.
            factory_base.addAllFacotryBlood(heal_hp);

            this.gameObject.SetActive(false);
            // The crate is removed outright, but lines and tanks are still rerouted afterwards in
            // the same call.
            Object.Destroy(this.gameObject);
            ClearAllLineAndFineTheNearest();
        }
    }

    /// <summary>
    /// 添加临时资源的信息
    /// </summary>
    public override void SetData(int tool_id)
    {
        id = tool_id;
        hp = EnemyData.Instance.GetBloodById(id);
        heal_hp = EnemyData.Instance.GetHealById(id);
        string sprite_name = EnemyData.Instance.GetSpriteNameById(id);
        is_moving = false;
        if (null == damage_cal)
        {
            damage_cal = this.GetComponent<DamageCalculator>();
        }
        // The bar is reset to full before the damage calculator takes the new values.
        blood.value = 1;
        damage_cal.hp = hp;
        damage_cal.max_hp = hp;
        damage_cal.self_id = id;
        damage_cal.protect_percent = 1;
        damage_cal.blood = blood;

        if (null == sprite)
        {
            sprite = this.GetComponent<tk2dSprite>();
        }
        sprite.SetSprite(sprite_name);
    }

    /// <summary>
    /// 当新资源创建的时候其他基地就应该撤回
    /// </summary>
    /// <param name="obj"></param>
    public void CallBackOtherSelfMine(GameObject obj)
    {
        // Every linked base except the caller, and skipping null entries, has its tanks recalled.
        for (int i = 0; i < baseList.Count; ++i)
        {
            if (baseList[i] != obj && null != baseList[i])
            {
                baseList[i].GetComponent<SelfMineFactory>().CallBackAllTank();
            }
        }

    }

    /// <summary>
    /// 把存储资源飞向该处资源  (比如补给)
    /// </summary>
    /// <param name="base_pos">基地的位置</param>
    public void MoveToBase(Vector3 base_pos, float speed)
    {
        // Movement is flattened to the map plane and normalized so speed alone sets the pace.
        direction = base_pos - this.transform.localPosition;
        direction.z = 0;
        direction = direction.normalized;
        this.speed = speed;
        is_moving = true;
    }

    public void StopMove()
    {
        is_moving = false;
    }

    //if supplies moveing to some direcion
    void Update()
    {
        if (this.is_moving)
        {
            // Moves along the fixed direction set at start; it does not re-aim if the base moves.
            this.transform.Translate(direction * speed * Time.deltaTime);
            ReDrawLine();
        }

    }


    /// <summary>
    /// if NO mining area , tank will move to supply 
    /// </summary>
    /// <param name="tank">usely to say tank</param>
    public void RegisterDragTank(GameObject tank)
    {
        if (null == tank)
        {
            return;
        }
        // Only the first towing tank starts the move, using its factory position and speed; later
        // tanks just join the list.
        if (DragingTankList.Count == 0)
        {
            SelfMine selfmine = tank.GetComponent<SelfMine>();
            Vector3 factory_base_pos = selfmine.factroy.gameObject.transform.localPosition;
            float speed = selfmine.speed;
            MoveToBase(factory_base_pos, speed);
        }
        DragingTankList.Add(tank);
    }

    //unregisted the dragging tank
    public void UnRegisterDragTank(GameObject tank)
    {
        if (DragingTankList.Contains(tank))
        {
            DragingTankList.Remove(tank);
            // The crate stops once the last towing tank lets go.
            if (DragingTankList.Count == 0)
            {
                StopMove();
            }
        }
    }
}
