/// <summary>
/// The enemy table, "Data/EnemyData". Ids are type*1000 + variant*100 + kind*10 + level, and the
/// group column is id/100. Type 1 cars, 2 tanks, 3 mechs, 4 bosses (kind 1-3 is the armour class
/// DamageCalculator reads; an even id carries a shield), 5 ore mines (the last digit 1-3 is the
/// size), 6 supply crates, 7 UFOs. An enemy's own id is also its bullet's attacker id.
/// </summary>
public class EnemyData : IData
{
    static EnemyData instance = null;
    public static EnemyData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("EnemyData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<EnemyData>();
                instance.InitData("Data/EnemyData");
            }

            return instance;
        }
    }

    public float GetBloodById(int id)
    {
        return GetFloat("blood", id);
    }

    public float GetSpeedById(int id)
    {
        return GetFloat("speed", id);
    }

    public float GetHurtById(int id)
    {
        return GetFloat("hurt", id);
    }

    public float GetProtectById(int id)
    {
        return GetFloat("protect", id);
    }

    public float GetCoolTimeById(int id)
    {
        return GetFloat("coolTime", id);
    }

    public float GetHealById(int id)
    {
        return GetFloat("heal", id);
    }

    public int GetExperienceById(int id)
    {
        return GetInt("experience", id);
    }

    public int GetMoneyById(int id)
    {
        return GetInt("money", id);
    }

    public int GetGoldenById(int id)
    {
        return GetInt("golden", id);
    }

    public int GetGroupByID(int id)
    {
        return GetInt("group", id);
    }

    public int GetTypeByID(int id)
    {
        return GetInt("type", id);
    }

    public int GetMineValueById(int id)
    {
        return GetInt("mineValue", id);
    }

    public string GetSpriteNameById(int id)
    {
        return GetProperty("sprite", id);
    }

    public string GetBulletImageById(int id)
    {
        return GetProperty("bullet", id);
    }
}
