/// <summary>
/// The story dialogs, "Data/DialogData" (the file DialogInfor reads too). Ids are level*100 + wave;
/// wave is the wave that shows the row's Content, or 0 when the row only holds the EndContent of
/// its level. Content and EndContent are in the form DialogItem parses.
/// </summary>
public class DialogData : IData
{
    static DialogData instance = null;
    public static DialogData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("DialogData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<DialogData>();
                instance.InitData("Data/DialogData");
            }

            return instance;
        }
    }

    public string GetContentByID(int id)
    {
        return GetProperty("Content", id);
    }

    public string GetEndContent(int id)
    {
        return GetProperty("EndContent", id);
    }

    /// <summary>
    /// 0 for an id with no row, so no wave matches it.
    /// </summary>
    public int GetWaveByID(int id)
    {
        return GetInt("wave", id);
    }
}
