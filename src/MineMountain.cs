/*
 * Models a mineable deposit whose remaining amount lives in its DamageCalculator's hp, so attacks
 * and mining draw from the same pool. SetData loads the value and sprite for an id and fills the
 * health bar. TankMining then removes up to the requested volume per call, updates the bar, and
 * calls Destroy once the deposit is empty. Nothing is mined while Mining.is_mining_full is set.
 */
using UnityEngine;

public class MineMountain : ResourceBase
{
    public int mine_size;
    public int mine_value;
    public int max_mine_value;
    private int cur_mine;

    public UISlider blood;



    private void Start()
    {
        sprite = this.GetComponent<tk2dSprite>();
        damage_cal = this.GetComponent<DamageCalculator>();
    }


    public override void SetData(int mine_id)
    {
        id = mine_id;
        mine_value = EnemyData.Instance.GetMineValueById(id);
        hp = mine_value;
        max_mine_value = mine_value;
        // For example, id 1023 gives 3 - 1 = 2.
        mine_size = id % 10 - 1;

        string sprite_name = EnemyData.Instance.GetSpriteNameById(id);

        if (null == damage_cal)
        {
            damage_cal = this.GetComponent<DamageCalculator>();
        }
        damage_cal.self_id = id;
        damage_cal.max_hp = hp;
        damage_cal.hp = hp;
        damage_cal.blood = null;
        damage_cal.protect_percent = 1;
        damage_cal.blood = blood;

        if (null == sprite)
        {
            sprite = this.GetComponent<tk2dSprite>();
        }
        sprite.SetSprite(sprite_name);

        blood.value = 1;
    }



    /// <summary>
    /// A tank mines this deposit; returns the amount mined
    /// </summary>
    public int TankMining(int mine_vol)
    {

        if (Mining.is_mining_full)
        {
            return 0;
        }
        // Re-read on each call because damage may have lowered hp since the last mining step.
        mine_value = (int)damage_cal.hp;
        if (mine_value > mine_vol)
        {
            cur_mine = mine_vol;
            mine_value -= mine_vol;
            blood.value = mine_value / (float)max_mine_value;
        }
        else
        {
            cur_mine = mine_value;
            mine_value = 0;
            blood.value = 0;
            Destroy();
        }
        damage_cal.hp = mine_value;
        return cur_mine;
    }

}
