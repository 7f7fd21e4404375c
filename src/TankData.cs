/// <summary>
/// The building table, "Data/TankData". Ids are group*100 + kind*10 + level: the main base is 11x
/// (group column 0), cars 12x-16x, tanks 2xx, mechs 3xx, mining 4xx, cannons 51x-53x and lasers
/// 54x. A row holds the building (name, cost in ore, hp, sprites, shop price) and the units it
/// makes: attack units in num/rebuild/tankHp/speed/attack/delay/range (for a cannon: damage,
/// cooldown and blast range), mining units in the mine* columns.
/// </summary>
public class TankData : IData
{
    static TankData instance = null;
    /// <summary>
    /// Created on first access and kept across scene loads; the table is loaded on creation, and
    /// InitData may load it again.
    /// </summary>
    public static TankData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("TankData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<TankData>();
                instance.InitData("Data/TankData");
            }

            return instance;
        }
    }

    public int GetAttackTankNumById(int id)
    {
        return GetInt("num", id);
    }

    public int GetBuildingBuyCostById(int id)
    {
        return GetInt("buyCost", id);
    }

    public int GetBuildingCostById(int id)
    {
        return GetInt("cost", id);
    }

    public int GetBuildingHpById(int id)
    {
        return GetInt("hp", id);
    }

    public int GetBuildingLockLevelById(int id)
    {
        return GetInt("lockLevel", id);
    }

    public int GetBuildingMaxLevelById(int id)
    {
        return GetInt("maxLevel", id);
    }

    public int GetBuildingMinOpenLevelById(int id)
    {
        return GetInt("openLevel", id);
    }

    public int GetCanonNum(int id)
    {
        return GetInt("num", id);
    }

    public int GetGroupById(int id)
    {
        return GetInt("group", id);
    }

    public int GetHasMineById(int id)
    {
        return GetInt("mine", id);
    }

    public int GetInitMiningById(int id)
    {
        return GetInt("initMine", id);
    }

    public int GetMaxMiningById(int id)
    {
        return GetInt("mine", id);
    }

    public int GetMiningTankNumById(int id)
    {
        return GetInt("mineNum", id);
    }

    public int GetTankMineVolById(int id)
    {
        return GetInt("mineVol", id);
    }

    public float GetAttackTankRebuildTime(int id)
    {
        return GetFloat("rebuild", id);
    }

    public float GetCannonCooldownTime(int id)
    {
        return GetFloat("delay", id);
    }

    public float GetCannonDamage(int id)
    {
        return GetFloat("attack", id);
    }

    public float GetCannonRange(int id)
    {
        return GetFloat("range", id);
    }

    public float GetMiningTankHP(int id)
    {
        return GetFloat("mineHp", id);
    }

    public float GetMiningTankRebuildTime(int id)
    {
        return GetFloat("mineRebuild", id);
    }

    public float GetMiningTankSpeed(int id)
    {
        return GetFloat("mineSpeed", id);
    }

    public float GetTankAttackById(int id)
    {
        return GetFloat("attack", id);
    }

    public float GetTankAttackDelay(int id)
    {
        return GetFloat("delay", id);
    }

    public float GetTankAttackRang(int id)
    {
        return GetFloat("range", id);
    }

    public float GetTankHpById(int id)
    {
        return GetFloat("tankHp", id);
    }

    public float GetTankSpeedById(int id)
    {
        return GetFloat("speed", id);
    }

    public string GetBuildingBuyTypeById(int id)
    {
        return GetProperty("buyType", id);
    }

    public string GetBuildingDescriById(int id)
    {
        return GetProperty("desc", id);
    }

    public string GetBuildingNameById(int id)
    {
        return GetProperty("name", id);
    }

    public string GetBuildingSpriteNameById(int id)
    {
        return GetProperty("sprite", id);
    }

    public string GetBulletImageById(int id)
    {
        return GetProperty("bullet", id);
    }

    public string GetPaoDanBodyNameById(int id)
    {
        return GetProperty("paoBody", id);
    }

    public string GetPaoDanHeadNameById(int id)
    {
        return GetProperty("paoHead", id);
    }

    public string GetTankNameById(int id)
    {
        return GetProperty("name", id);
    }

    public string GetTankSpriteNameById(int id)
    {
        return GetProperty("tankSprite", id);
    }

    public string GetTankSpritePhotoById(int id)
    {
        return GetProperty("tankPhoto", id);
    }

    public bool GetCanCreateAttackTankById(int id)
    {
        return GetBool("attackTank", id);
    }

    public bool GetCanCreateMiningTankById(int id)
    {
        return GetBool("mineTank", id);
    }
}
