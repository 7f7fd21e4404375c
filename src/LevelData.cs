/// <summary>
/// The level table, "Data/LevelData", one row per level 1-30. Column waveN is wave N as
/// "enemyId*count&enemyId*count"; the waves after waveNum are empty. The position columns are
/// '|'-separated start points, 1-based indexes into EnemyRoad: position has one entry per wave
/// (1-8), ufoPosition one per UFO the level sends (1, 3, 5 or 7), minePosition eight (1-8) and
/// toolPosition four (1-4).
/// </summary>
public class LevelData : IData
{
    static LevelData instance = null;
    public static LevelData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("LevelData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<LevelData>();
                instance.InitData("Data/LevelData");
            }

            return instance;
        }
    }

    public string GetLevelNameById(int id)
    {
        return GetProperty("name", id);
    }

    public int GetWaveNumByID(int id)
    {
        return GetInt("waveNum", id);
    }

    public string GetPositionByID(int id)
    {
        return GetProperty("position", id);
    }

    public string GetUFOPositionByID(int id)
    {
        return GetProperty("ufoPosition", id);
    }

    public string GetMineMountainPositionByID(int id)
    {
        return GetProperty("minePosition", id);
    }

    public string GetToolPositionByID(int id)
    {
        return GetProperty("toolPosition", id);
    }
}
