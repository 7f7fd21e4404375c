/// <summary>
/// The dialogs shown on losing a level, "Data/LoseTipsData", in the form DialogItem parses. Id 0 is
/// the default for a level without its own row.
/// </summary>
public class LoseTipsData : IData
{
    static LoseTipsData instance = null;
    public static LoseTipsData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("LoseTipsData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<LoseTipsData>();
                instance.InitData("Data/LoseTipsData");
            }

            return instance;
        }
    }

    public string GetDiaStr(int level)
    {
        string str = GetProperty("Content", level);
        if (str.Length == 0)
            str = GetProperty("Content", 0);
        return str;
    }
}
