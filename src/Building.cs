/*
 * Manages one placed building: the main base, or a unit factory, mine, cannon or laser that sits
 * in a BuildingFactory slot. SetData reads stats for a numeric id from TankData, adjusts the
 * shared mining counter and fills the DamageCalculator. For non-base ids it then plays a fog clip
 * whose completion callback, BuildPlatform, attaches the platform prefab and sprites. Recycle
 * tears this down and hands the slot back to the factory once the explosion finishes; the main
 * base instead runs a slow-motion destruction that can end in the game-failure box, and
 * ReBuildMainbase rewinds it. Id ranges steer every branch.
 */
using UnityEngine;
using System.Collections;

public class Building : MonoBehaviour {
    tk2dSpriteAnimator anima;
    BuildingFactory building_factory;
    GameObject blood_obj;
    int id;
    public tk2dSprite building_sprite;
    int max_hp;
    int order;
    bool can_create_mining_tank;
    bool can_create_attack_tank;
    TankFactory tank_factory;
    SelfMineFactory mine_factory;
    Mining mining_script;
    DamageCalculator damage_calculator;
    public GameObject game_fail_box_obj;

    public tk2dSprite shadow;
    private GameObject platform;
    private GameObject building_fog;
    private UISprite building_fog_sprite;
    GameObject panel_game;
    GameObject mainbase_mine_platform;
    GameObject mainbase_tank_platform;

    string[] building_explosion_sprite_name = {"building_explosion01","building_explosion02","building_explosion03",
                                              "building_explosion04","building_explosion05","building_explosion06","building_explosion07"
                                                  };
	void Start () {
        Init();
        // The main base id is "11" followed by the stored level, e.g. level 3 gives 113, which
        // matches the factory's 110 + level for levels 0–9.
        if (gameObject.CompareTag("MainBase")) {
            int levelID = TankStatusInfor.Instance.getTankStatus(1, 1);
            SetData("11"+levelID, 0);
        }
        // For the main base SetData takes the id below 120 branch, which never uses anima, so
        // fetching it after SetData is enough here.
        anima = GetComponent<tk2dSpriteAnimator>();
	}

    /// <summary>
    /// Can be called repeatedly: BuildingFactory calls it before any SetData so that
    /// damage_calculator and mining_script exist, and Start calls it again.
    /// </summary>
    public void Init()
    {
        if (damage_calculator == null) {
            damage_calculator = transform.GetComponent<DamageCalculator>();
        }
        if (mining_script == null)
        {
            mining_script = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();
        }
        
    }
    
    public void SetFactory(BuildingFactory factory) {
        building_factory = factory;
    }

    /// <summary>
    /// Falls back to a BuildingFactory on this object when SetFactory was never called; the factory
    /// then heals every occupied slot.
    /// </summary>
    public void addAllFacotryBlood(float bloodValue)
    {
        if (building_factory == null)
        {
            building_factory = GetComponent<BuildingFactory>();
        }
        building_factory.AddBuildingHP(bloodValue);
    }

    public void ResetMainbase()
    {
        StartCoroutine(ReBuildMainbase());
    }

    public void SetData(string id_temp, int order_temp) {
        id = int.Parse(id_temp);//获取当前造的是何物
        order = order_temp;
        max_hp = TankData.Instance.GetBuildingHpById(id);//当前建筑物或坦克的最大血量
        can_create_attack_tank = TankData.Instance.GetCanCreateAttackTankById(id);//是否能够创造攻击坦克
        can_create_mining_tank = TankData.Instance.GetCanCreateMiningTankById(id);//是否能够创造采矿坦克
        
        // Mining-capable buildings raise the maximum mining by their mine value; Recycle subtracts
        // it again.
        if (TankData.Instance.GetCanCreateMiningTankById(id)) {
            mining_script.AddTheMostMining(TankData.Instance.GetHasMineById(id));
        }
        //减去建造物需要的矿工数目
        if (id > 120) {
            mining_script.CostMining(TankData.Instance.GetBuildingCostById(id));

        }
        // Health is reset to full each time, which is what lets ReBuildMainbase restore the base
        // by calling SetData again.
        damage_calculator.hp = max_hp;
        damage_calculator.max_hp = max_hp;
        damage_calculator.self_id = id;
        damage_calculator.ShowBlood();  //血量显示
        
        if (panel_game == null)
        {
            panel_game = GameObject.Find("PanelGame");
        }


        // The main base uses fixed child platforms found by name instead of instantiated ones, and
        // skips the fog construction.
        if (id < 120)
        {//创造根据地
            mainbase_mine_platform = transform.FindChild("MinePlatform").gameObject;
            mainbase_tank_platform = transform.FindChild("SelfCarPlatform").gameObject;
            tank_factory = mainbase_tank_platform.GetComponent<TankFactory>();
            mine_factory = mainbase_mine_platform.GetComponent<SelfMineFactory>();
            blood_obj = transform.FindChild("MainBaseBlood").gameObject;

        }
        else
        {
            // The blood bar stays hidden until construction ends; the alpha tween snaps to 0 and
            // then fades to 1 over 0.5 s.
            if (blood_obj == null)
                {
                    blood_obj = transform.FindChild("Blood").gameObject;
                }
                blood_obj.SetActive(false);
                TweenAlpha.Begin(gameObject, 0, 0);
                TweenAlpha.Begin(gameObject, 0.5f, 1);

                // Scale and z are reset because the same slot object is reused for later
                // buildings.
                transform.localScale = new Vector3(1, 1, 1);
                Vector3 pos_temp = transform.localPosition;
                pos_temp.z = 0;
                transform.localPosition = pos_temp;

                if (null == anima)
                {
                    anima = GetComponentInChildren<tk2dSpriteAnimator>();
                }
                anima.Play("BuildingFog");

                // Assigning replaces any earlier callback, such as Recycle's explosion handler, so
                // a reused slot does not recycle itself when the fog ends.
                anima.AnimationCompleted = BuildPlatform;
               
        }
    }
    /// <summary>
    /// Runs once the BuildingFog clip completes and turns the placeholder into a working building.
    /// </summary>
    void BuildPlatform(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
        blood_obj.SetActive(true);
        building_sprite.gameObject.animation.Stop();
        building_sprite.gameObject.transform.rotation = Quaternion.identity;
        // e.g. id 215 gets a tank platform, and id 330 gets a plane platform and also plays the
        // sprite's legacy animation (ids 321–349); unit platforms sit 40 units below the building.
        if (id >= 100 && id <= 400) {
            if (id < 200) {
                platform = (GameObject)Instantiate(Resources.Load("GameScene/SelfTank/SelfCarPlatform"));
            } else if (id < 300) {
                platform = (GameObject)Instantiate(Resources.Load("GameScene/SelfTank/SelfTankPlatform"));
            } else if (id < 400) {
                platform = (GameObject)Instantiate(Resources.Load("GameScene/SelfTank/SelfPlanePlatform"));
            }
            platform.transform.parent = transform;
            platform.transform.localPosition = new Vector3(0, -40, 0);
            platform.transform.localScale = new Vector3(1, 1, 1);
            tank_factory = platform.GetComponent<TankFactory>();
            tank_factory.SetFactory(id);
            if ( (320 < id) && (id < 350)) {
                building_sprite.gameObject.animation.Play();
            }
        } else if (id < 500) {//矿工采矿车
            platform = (GameObject)Instantiate(Resources.Load("GameScene/SelfTank/MinePlatform"));
            platform.transform.parent = transform;
            platform.transform.localPosition = new Vector3(0, -40, 0);
            platform.transform.localScale = new Vector3(1, 1, 1);
            mine_factory = platform.GetComponent<SelfMineFactory>();
            mine_factory.SetFactory(id);
        }else if (id > 500) {   //炮台platform
            // Ids above 540 get a laser platform; ids 501–540 get a cannon whose head sprite comes
            // from TankData.
            if (id > 540) {//激光platform
                platform = (GameObject)Instantiate(Resources.Load("GameScene/LaserPlatform"));
                platform.transform.parent = transform;
                platform.transform.localPosition = new Vector3(0, 0, 0);
                platform.transform.localScale = new Vector3(1, 1, 1);
                LaserPlatform laser_platform = platform.GetComponent<LaserPlatform>();
                laser_platform.SetData(id);
            } else {
                platform = (GameObject)Instantiate(Resources.Load("GameScene/CannonPlatform"));
                platform.transform.parent = transform;
                platform.transform.localPosition = new Vector3(0, 0, 0);
                platform.transform.localScale = new Vector3(1, 1, 1);
                tk2dSprite cannon_sprite = platform.GetComponent<tk2dSprite>();
                cannon_sprite.SetSprite(TankData.Instance.GetPaoDanHeadNameById(id));
                Cannon cannon = platform.GetComponent<Cannon>();
                cannon.SetData(id);
            }
        }
 
        if (building_sprite == null) {
            building_sprite = gameObject.GetComponentInChildren<tk2dSprite>();
        }
        // Ids up to 499 use the building sprite name and defenses use the body name; the laser
        // body is drawn at sorting order 1.
        if (id < 500) {//不是防御建筑
            string sprite_name = TankData.Instance.GetBuildingSpriteNameById(id);
            building_sprite.SetSprite(sprite_name);        
            shadow.SetSprite(sprite_name);
        } else {
            string sprite_name = TankData.Instance.GetPaoDanBodyNameById(id);
            building_sprite.SetSprite(sprite_name);        
            shadow.SetSprite(sprite_name);
            if (id > 540) {
                building_sprite.SortingOrder = 1;
            }
        }
        // Creator disables the collider before SetData, so the building has no collisions until
        // construction has finished.
        transform.collider.enabled = true;
    }

    //  回收
    public void Recycle()
    {
        // Slot 0 always holds the main base in BuildingFactory.
        if (order == 0)
        {//回收主城
            StartCoroutine(RecycleMainBase());
            return;
        }
        // Unit factories destroy their units; mines destroy their miners and give back the
        // capacity that SetData added.
        if (100 <= id && id <= 400)
        {
            tank_factory.DestoryAllTank();
        }
        else if (id < 500)
        {
            mine_factory.DestroyAllTank();
            mining_script.ReduceTheMostMining(TankData.Instance.GetHasMineById(id));
        }
        blood_obj.SetActive(false);
        platform.SetActive(false);
        transform.collider.enabled = false;
        PlaySound.Instance.StartSound("game_explosion_02",false,1.3f);
        ShadowPool.Instance.PlaceShadow(transform.position, Shadow.Type.Big);
        if (null == anima) {
            anima = GetComponentInChildren<tk2dSpriteAnimator>();
        }
        anima.Play("BuildingExplosion");
        // The factory deactivates the slot only after the explosion clip has finished.
        anima.AnimationCompleted = ((tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) => {
            building_factory.Recycle(order);
        });
    }



    /// <summary>
    /// Time runs at 0.3 and WaitForSeconds is scaled, so the first 0.8 + 1.5 s of waiting lasts
    /// about 7.7 s in real time.
    /// </summary>
    IEnumerator RecycleMainBase() {
        PlaySound.Instance.StartSound("game_spc_death_01", false, 1.0f);
        transform.collider.enabled = false;
        tank_factory.DestoryAllTank();
        mine_factory.DestroyAllTank();
        blood_obj.SetActive(false);
        mainbase_mine_platform.SetActive(false);
        mainbase_tank_platform.SetActive(false);
        Time.timeScale = 0.3f;

        transform.FindChild("MainBase_Explosion").GetComponent<MainBaseExplosion>().NormalPlay();
        transform.FindChild("MainBase_Explosion_Step").gameObject.SetActive(true);
        transform.FindChild("MainBase_Explosion_Step").GetComponent<tk2dSpriteAnimator>().Play("Base_Explosion_Step");

        // The legacy damage animation is reset to its start and played forward; ReBuildMainbase
        // plays it backward.
        animation["Mainbase_damage"].time = 0.0f;
        animation["Mainbase_damage"].speed = 1.0f;
        animation.Play("Mainbase_damage");

        yield return new WaitForSeconds(0.8f);
        ShadowPool.Instance.PlaceShadow(transform.position, Shadow.Type.Big);

        yield return new WaitForSeconds(1.5f);
        Time.timeScale = 1;

        yield return new WaitForSeconds(0.2f);
        
        // The failure box appears only if one is assigned; GameRoot is first moved back to the
        // origin.
        if(game_fail_box_obj!=null)
        {
            transform.FindChild("MainBase_Explosion").gameObject.SetActive(false);
            GameObject.Find("GameRoot").transform.position = Vector3.zero;
            game_fail_box_obj.SetActive(true);
            GameFailBox failbox_script = game_fail_box_obj.GetComponent<GameFailBox>();
            failbox_script.ShowGameFailBox();
        }

    }

    /// <summary>
    /// SetData with the same id and order restores full HP. The next ReduceTheMostMining offsets
    /// the capacity SetData adds again for a mining-capable base, since RecycleMainBase never
    /// removed it.
    /// </summary>
    IEnumerator ReBuildMainbase()
    {
        SetData(id.ToString(), order);
        mine_factory.Active();

        mining_script.ReduceTheMostMining(TankData.Instance.GetHasMineById(id));

        // Only grandchildren of Damage are hidden; children with no children of their own are
        // skipped.
        Transform damage_part = transform.FindChild("Damage");
        for (int i = 0; i < damage_part.childCount; i++)
        {
            if (damage_part.GetChild(i).childCount == 0)
            {
                continue;
            }
            for (int j = 0; j < damage_part.GetChild(i).childCount; j++)
            {
                damage_part.GetChild(i).GetChild(j).gameObject.SetActive(false);
            }
        }
        transform.FindChild("MainBase_Explosion_Step").GetComponent<tk2dSpriteAnimator>().Play("Base_Explosion_Step_Flashback");

        // Running from the clip's end at speed -1 replays the damage in reverse.
        animation["Mainbase_damage"].time = animation["Mainbase_damage"].clip.length;
        animation["Mainbase_damage"].speed = -1.0f;
        animation.Play("Mainbase_damage");

        yield return new WaitForSeconds(2.0f);

        // After 2 s the sprite fades back in, a full-screen explosion spawns and VisualEnemy on
        // "Loading" clears all enemies.
        StartCoroutine(MainbaseRecovery());
        PlayExplosion();
        GameObject.Find("Loading").GetComponent<VisualEnemy>().DestoryAllEnemy();

        blood_obj.SetActive(true);
        mainbase_mine_platform.SetActive(true);
        mainbase_tank_platform.SetActive(true);
    }

    /// <summary>
    /// Five steps of +0.2 alpha add 1.0 in total over about 0.5 s. The sprite draws at order 1
    /// during the fade and returns to 0 afterwards.
    /// </summary>
    IEnumerator MainbaseRecovery()
    {
        building_sprite.SetSprite("MainBase");
        building_sprite.SortingOrder = 1;

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.1f);
            building_sprite.color += new Color(0, 0, 0, 0.2f);
        }
        transform.FindChild("Damage").gameObject.SetActive(false);
        transform.FindChild("MainBase_Explosion_Step").gameObject.SetActive(false);
        building_sprite.SortingOrder = 0;
    }

    /// <summary>
    /// The explosion is parented to PanelGame at its local origin with unit scale.
    /// </summary>
    void PlayExplosion()
    {
        GameObject allExplorsion_go = (GameObject)Instantiate(Resources.Load("GameScene/AllExplorsion_Sprite"));
        GameObject panelGame = GameObject.Find("PanelGame");
        allExplorsion_go.transform.parent = panelGame.transform;
        allExplorsion_go.transform.localPosition = new Vector3(0, 0, 0);
        allExplorsion_go.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Appends "_damaged" to the current sprite name, so the sprite collection needs that variant.
    /// For defenses (501–599) the platform is looked up as child index 2.
    /// </summary>
    public void Damaged()
    {
        string spriteName = building_sprite.CurrentSprite.name;
        spriteName += "_damaged";
        building_sprite.SetSprite(spriteName);
        if (500 < id && id < 600) {
            if (id > 540) {
                transform.GetChild(2).GetComponent<LaserPlatform>().Damaged() ;
            } else {
                tk2dSprite cannon_sprite = transform.GetChild(2).GetComponent<tk2dSprite>();
                string cannon_sprite_name = cannon_sprite.CurrentSprite.name;
                cannon_sprite_name += "_damaged" ;
                cannon_sprite.SetSprite(cannon_sprite_name);
            }
        }
    }
}
