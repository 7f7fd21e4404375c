/*
 * Tracks the player's mined resource against a storage cap and shows both values in two labels. A
 * repeating timer adds one unit every three seconds, AddMining and CostMining change the amount on
 * request, and two methods move the cap. Each change sets or clears the static is_mining_full
 * flag, which MineMountain.TankMining reads to stop tanks mining.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// The general minning
/// </summary>
public class Mining : MonoBehaviour
{
    public static bool is_mining_full = false;

    private int base_id;
    private int d_cur_mining = 0;
    private int d_max_mining = 0;

    private UILabel cur_mining_lb;
    private UILabel max_mining_lb;
    StringBuilder string_temp = new StringBuilder();
    float increase_mining_interval = 3;
    /// <summary>
    /// Writes go through DesCode.IntToMomey into the backing field and reads go through
    /// DesCode.IntToView, so d_cur_mining should only be touched through this property.
    /// </summary>
    private int cur_mining
    {
        get { return DesCode.IntToView(d_cur_mining); }
        set { d_cur_mining = DesCode.IntToMomey(value); }
    }
    private int max_mining
    {
        get { return DesCode.IntToView(d_max_mining); }
        set { d_max_mining = DesCode.IntToMomey(value); }
    }

    private void Awake()
    {
        cur_mining = 0;
        max_mining = 0;
    }
    void Start()
    {
        base_id = 110 + TankStatusInfor.Instance.getTankStatus(1, 1);

        cur_mining = TankData.Instance.GetInitMiningById(base_id);

        cur_mining_lb = this.gameObject.GetComponent<UILabel>();

        RefreshMining();

        // The first tick comes after 2 seconds, then one every increase_mining_interval seconds.
        InvokeRepeating("IncreasingMining", 2, increase_mining_interval);
        is_mining_full = false;
    }

    private void IncreasingMining()
    {
        if (cur_mining == max_mining)
        {
            is_mining_full = true;
            return;
        }
        cur_mining++;
        RefreshMining();
    }

    // raise mining resource
    public bool AddMining(int mining_num)
    {
        if (cur_mining == max_mining)
        {
            is_mining_full = true;
            return true;
        }
        // Overflow clamps to the cap: with cur 8, max 10 and add 5, cur becomes 10, the flag is
        // set and the method returns true.
        if (mining_num + cur_mining > max_mining)
        {
            cur_mining = max_mining;
            RefreshMining();
            is_mining_full = true;
            return true;
        }
        cur_mining += mining_num;
        is_mining_full = false;
        RefreshMining();
        return false;
    }
    /// <summary>
    /// spent mining resource
    /// </summary>
    public void CostMining(int mining_num)
    {
        if (cur_mining == 0)
            return;
        // For example, cur 3 with cost 5 gives 0 rather than a negative amount.
        if (cur_mining - mining_num < 0)
        {
            cur_mining = 0;
        }
        else
        {
            cur_mining -= mining_num;
        }
        is_mining_full = false;
        RefreshMining();
    }

    /// <summary>
    /// return how many mining resource;
    /// </summary>
    /// <returns></returns>
    public int GetMining()
    {
        return cur_mining;
    }
    //store up mining
    public void AddTheMostMining(int count)
    {
        max_mining += count;
        RefreshMining();
    }
    //reduce the mining store up
    public void ReduceTheMostMining(int count)
    {
        // A reduction that reaches or passes the whole cap is ignored: max 10 with count 10 leaves
        // max at 10.
        if (max_mining <= count)
        {
            return;
        }
        max_mining -= count;
        // The current amount is cut to the new cap: max 10, cur 9, reduce 4 gives max 6 and cur 6.
        if (cur_mining > max_mining)
        {
            cur_mining = max_mining;
        }
        RefreshMining();
    }

    /// <summary>
    /// Labels are found by name on first use; the max label shows "/" and the cap, reusing one
    /// StringBuilder.
    /// </summary>
    void RefreshMining()
    {
        if (cur_mining_lb == null)
        {
            cur_mining_lb = GameObject.Find("Lb_Cur_Mining").GetComponent<UILabel>();
        }
        cur_mining_lb.text = cur_mining.ToString();
        if (max_mining_lb == null)
        {
            max_mining_lb = GameObject.Find("Lb_Max_Mining").GetComponent<UILabel>();
        }
        max_mining_lb.text = string_temp.Remove(0,string_temp.Length).Append("/").Append(max_mining).ToString();
    }
}
