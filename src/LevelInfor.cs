/*
 * Looks up an area name or description by level id in the Data/LevelInforData2 table. The table is
 * held by a single GameObject created on first Instance access and kept across scene loads.
 */
using System;

public class LevelInfor : IData
{
    static LevelInfor instance = null;
    public static LevelInfor Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("LevelInfor");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<LevelInfor>();
                instance.InitData("Data/LevelInforData2");
            }

            return instance;
        }
    }

    public string getLevelName(int id)
    {
        return instance.GetProperty("areaName", id);
    }

    public string getLevelDescript(int id)
    {
        return instance.GetProperty("description", id);
        
    }
}
