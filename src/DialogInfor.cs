/*
 * Serves dialog text and picture names from the Data/DialogData table through a lazily created,
 * scene-persistent singleton, and also holds a fixed dialog count per level.
 */
using System;
using System.Linq;

public class DialogInfor : IData
{
    static DialogInfor instance = null;
    public static DialogInfor Instance
    {
        get
        {
            if (instance == null)
            {
                UnityEngine.GameObject obj = new UnityEngine.GameObject("DialogInfor");
                UnityEngine.Object.DontDestroyOnLoad(obj);
                instance = obj.AddComponent<DialogInfor>();
                instance.InitData("Data/DialogData");
            }

            return instance;
        }
    }
	/// <summary>
	/// Holds counts for levels 1 to 20, so getNumOfDialog(1) returns 6 and an argument outside
	/// 1..20 throws.
	/// </summary>
	int [] numDialog = new int[]{6,0,2,4,0,0,4,3,0,4,2,0,4,0,0,3,4,0,0,0};
	
	//get the number of dialog ,from 1.....
	public int getNumOfDialog(int num)
	{
	 	return this.numDialog[num-1];	
	}

	public String getDialog(int level,int lid,int happen)
	{
		// The id joins the digits of all three numbers, so level 2, lid 1 and happen 3 give "213",
		// which is row 213.
		string index = string.Empty + level + lid + happen;

		return instance.GetProperty("Content", int.Parse(index));

	}

	public String getDialog(int id)
	{
		return instance.GetProperty("Content", id);
	}
	
	public String getPictureName(int id)
	{
		return instance.GetProperty("picutreName", id);
	}

	public String getPictureName(int level,int lid,int happen)
	{
		string index = string.Empty + level + lid + happen;

		return instance.GetProperty("picutreName", int.Parse(index));
	}
}
