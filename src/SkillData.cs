/// <summary>
/// The skill table, "Data/SkillData": a skill's name and what it lets the player do.
/// </summary>
public class SkillData : IData
{
    static SkillData instance = null;
    public static SkillData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("SkillData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<SkillData>();
                instance.InitData("Data/SkillData");
            }

            return instance;
        }
    }

    public string GetNameById(int id)
    {
        return GetProperty("name", id);
    }

    public string GetTextById(int id)
    {
        return GetProperty("text", id);
    }
}
