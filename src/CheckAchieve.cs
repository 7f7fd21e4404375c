/*
 * Tracks achievement progress and unlocks achievements when their configured targets are reached,
 * optionally showing a reward dialog for each one. Init copies each AchievementData row's target
 * into a type-by-kind table once. CheckAchievement then finds the still-locked achievements whose
 * mark equals type * 100 + kind, updates their stored progress in PlayInfor, unlocks those at or
 * above target and saves. The CheckAndShowAchieve overloads run that check and instantiate the
 * Public/AchieveAlertDialog prefab under a parent for every new id. They fill its labels and
 * sprite and add the award to the player's gold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckAchieve : MonoBehaviour {

    /// <summary>
    /// 每种达成方式的种类数
    /// </summary>
    private const int kind_num = 15;

	/// <summary>
	/// Values are row indexes into achieve_data and the hundreds digit of an achievement mark, so
	/// KillEnemy kind 2 has mark 102.
	/// </summary>
	public enum AchieveType{
		KillEnemy = 1, //杀敌累积数量
        Golden = 2,  //金币累积数量
		Survival_Wave = 3,//通关波数
        Building = 4,  //建造建筑物数量
        GameLevel = 5,  //游戏关卡
	}

	/// <summary>
	/// Holds the target count per [type, kind], where zero means no such kind. Kinds must run from
	/// 1 without gaps, since every scan stops at the first zero, and both indexes must stay below
	/// 15.
	/// </summary>
	static int [,] achieve_data = new int[kind_num,kind_num] ; 
	static bool first_time = true;
    /// <summary>
    /// Returns the ids of achievements newly unlocked by num. For Golden, or when is_total is set,
    /// num is a total that replaces the stored progress. For other types it is an increment.
    /// </summary>
    public static List<int> CheckAchievement(AchieveType type, int num, bool is_total = false)
	{
        List<int> unlocked_ids = new List<int>();
		if (first_time) {
			Init();	
		}
        for (int i = 1; i < kind_num; i++)
        {
            if (achieve_data[(int)type, i] != 0)
            {
                for (int j = 1; j <= AchievementData.Instance.GetDataRow(); j++)
                {
                    if (PlayInfor.Instance.getAchieve(j)) //若已解锁，跳过该成迹计数
                    {
                        continue;
                    }
                    if (AchievementData.Instance.GetMark(j) == ((int)type) * 100 + i)
                    {
                        // Golden and total counts overwrite progress, while the other types add to
                        // it. With a kill target of 100 and 95 stored, num 10 gives 105, which
                        // unlocks the achievement.
                        if (type == AchieveType.Golden || is_total)
                        {
                            PlayInfor.Instance.setAchieveData(j, num);
                        }
                        else
                        {
                            PlayInfor.Instance.addAchieveData(j, num);
                        }

                        if (achieve_data[(int)type,i]<= PlayInfor.Instance.getAchieveData(j))
                        {
                            PlayInfor.Instance.addAchieve(j);
                            unlocked_ids.Add(j);
                        }
                    }
                }
            }
            else
            {
                break;
            }
        }
        // Progress is saved on every call, even when nothing changed.
        PlayInfor.Instance.saveAchieveData();
        return unlocked_ids;
	}

    public static void CheckAndShowAchieve(Hashtable ht, GameObject parent)
    {
        if (ht == null || parent == null)
        {
            return;
        }

        List<int> unlocked_ids = new List<int>();
        // Keys must be boxed AchieveType and values boxed int, or the casts throw. Values are
        // increments except for Golden. Hashtable order is not defined, so the order of results
        // across types is not defined either.
        foreach (DictionaryEntry item in ht)
        {
            unlocked_ids.AddRange(CheckAchievement((AchieveType)item.Key, (int)item.Value));
        }

        // Reversed so dialogs are created from the last unlocked id back to the first.
        unlocked_ids.Reverse();

        int count = unlocked_ids.Count;

        if (count <= 0)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            if (unlocked_ids[i] == 0)
                return;

            GameObject dialog = (GameObject)GameObject.Instantiate(Resources.Load("Public/AchieveAlertDialog"));

            dialog.transform.parent = parent.transform;
            dialog.transform.localPosition = new Vector3(0,0,0);
            dialog.transform.localScale = new Vector3(1, 1, 1);

            dialog.transform.FindChild("achieve_name").GetComponent<UILabel>().text = AchievementData.Instance.GetNameById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_desc").GetComponent<UILabel>().text = AchievementData.Instance.GetDescriptionById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_award").GetComponent<UILabel>().text = "获得" + AchievementData.Instance.GetAward(unlocked_ids[i]) + "金币奖励 ！";
            dialog.transform.FindChild("achieve_sprite").GetComponent<UISprite>().spriteName = AchievementData.Instance.GetPicutreNameById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_sprite").GetComponent<UISprite>().MakePixelPerfect();

            dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);

            // The award is credited right away, and the on-screen gold label, if present, is
            // refreshed to match.
            PlayInfor.Instance.addGolden(AchievementData.Instance.GetAward(unlocked_ids[i]));
            GameObject lbl = GameObject.Find("LblGoldNum");
            if (null != lbl)
            {
                lbl.GetComponent<UILabel>().text = PlayInfor.Instance.getGolden().ToString();
            }
        }

    }

    public static void CheckAndShowAchieve(AchieveType type, int num, GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        // Uses increment semantics for every type except Golden, and walks the ids from last to
        // first like the Hashtable overload.
        int[] unlocked_ids = CheckAchievement(type, num).ToArray();

        if (unlocked_ids == null || unlocked_ids.Length <= 0)
        {
            return;
        }

        for (int i = unlocked_ids.Length - 1; i >= 0; i--)
        {
            if (unlocked_ids[i] == 0)
                continue;

            GameObject dialog = (GameObject)GameObject.Instantiate(Resources.Load("Public/AchieveAlertDialog"));


            dialog.transform.parent = parent.transform;
            dialog.transform.localPosition = new Vector3(0, 0, 0);
            dialog.transform.localScale = new Vector3(1, 1, 1);

            dialog.transform.FindChild("achieve_name").GetComponent<UILabel>().text = AchievementData.Instance.GetNameById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_desc").GetComponent<UILabel>().text = AchievementData.Instance.GetDescriptionById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_award").GetComponent<UILabel>().text = "获得" + AchievementData.Instance.GetAward(unlocked_ids[i]) + "金币奖励 ！";
            dialog.transform.FindChild("achieve_sprite").GetComponent<UISprite>().spriteName = AchievementData.Instance.GetPicutreNameById(unlocked_ids[i]);
            dialog.transform.FindChild("achieve_sprite").GetComponent<UISprite>().MakePixelPerfect();

            dialog.GetComponent<AlertDialog>().ControlLayerEvent(true);

            // Gold is credited here, but no gold label is refreshed.
            PlayInfor.Instance.addGolden(AchievementData.Instance.GetAward(unlocked_ids[i]));


        }
    }

    /// <summary>
    /// Re-checks a type from the player's current totals: Golden, KillEnemy and GameLevel pass
    /// their PlayInfor value as a total. Returns null when the type has no kind 1 target or is any
    /// other type, so callers must handle null.
    /// </summary>
    public static List<int> CheckAchievement(AchieveType type)
    {
        if (first_time)
        {
            Init();
        }
        for (int i = 1; i < kind_num; i++)
        {
            if (achieve_data[(int)type, i] != 0)
            {
                switch (type)
                {
                    case AchieveType.Golden:
                        return CheckAchievement(type, PlayInfor.Instance.getGolden());                       
                    case AchieveType.KillEnemy:
                        return CheckAchievement(type, PlayInfor.Instance.getNumOfKillEnemy(), true); 
                    case AchieveType.GameLevel:
                        return CheckAchievement(type, PlayInfor.Instance.getGameLevel(), true); 
                    default:
						  break;
				}
            }
            else
            {
                break;
            }
        }
        return null;
    }


    static void Init()
    {
        // Rows are numbered from 1 to GetDataRow(), and a later row with the same group and kind
        // overwrites an earlier target.
        for (int i = 1; i <= AchievementData.Instance.GetDataRow(); i++)
        {
            achieve_data[AchievementData.Instance.GetGroupById(i), AchievementData.Instance.GetKindById(i)] = AchievementData.Instance.GetNumById(i);
        }
		first_time = false;
	}
}
