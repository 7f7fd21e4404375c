/*
 * Provides a lazily created, scene-persistent lookup of the "effect" property from the
 * Data/AlterData2 table, keyed by game level and level.
 */
using System;

public class AlterInfor : IData
{
    static AlterInfor instance = null;
    public static AlterInfor Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("AlterInfor");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<AlterInfor>();
                instance.InitData("Data/AlterData2");
            }

            return instance;
        }
    }

    public string getAlterInfo(int gameLevel, int level)
    {
        // The key joins the decimal digits of both numbers and parses them, so game level 3 and
        // level 5 give "35", which is row 35.
        string index = string.Empty + gameLevel + string.Empty + level;

        return instance.GetProperty("effect", int.Parse(index));
    }   
}
