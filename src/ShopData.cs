/// <summary>
/// The bank table, "Data/ShopData", rows 1 to GetDataRow(). kind is "Money" or "Golden" (the bank
/// lists only money packs); money is the amount a pack gives and cost its price in yuan.
/// </summary>
public class ShopData : IData
{
    static ShopData instance = null;
    public static ShopData Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("ShopData");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<ShopData>();
                instance.InitData("Data/ShopData");
            }

            return instance;
        }
    }

    public string GetKindById(int id)
    {
        return GetProperty("kind", id);
    }

    public string GetIconPictureById(int id)
    {
        return GetProperty("icon", id);
    }

    public int GetMoneyById(int id)
    {
        return GetInt("money", id);
    }

    public int GetCostById(int id)
    {
        return GetInt("cost", id);
    }
}
