/// <summary>
/// The achievement table, "Data/AchievementData", rows 1 to GetDataRow() (40). group is the
/// CheckAchieve.AchieveType value, kind counts 1, 2, 3... within a group, num is the target and
/// award the gold it pays.
/// </summary>
public class AchievementData : IData
{
    static AchievementData instance = null;
    public static AchievementData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("AchievementData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<AchievementData>();
                instance.InitData("Data/AchievementData");
            }

            return instance;
        }
    }

    /// <summary>
    /// group*100 + kind, e.g. group 4 kind 3 gives 403.
    /// </summary>
    public int GetMark(int id)
    {
        return GetGroupById(id) * 100 + GetKindById(id);
    }

    public int GetGroupById(int id)
    {
        return GetInt("group", id);
    }

    public int GetKindById(int id)
    {
        return GetInt("kind", id);
    }

    public int GetNumById(int id)
    {
        return GetInt("num", id);
    }

    public int GetAward(int id)
    {
        return GetInt("award", id);
    }

    public string GetNameById(int id)
    {
        return GetProperty("name", id);
    }

    public string GetDescriptionById(int id)
    {
        return GetProperty("description", id);
    }

    public string GetPicutreNameById(int id)
    {
        return GetProperty("picutreName", id);
    }
}
