/// <summary>
/// Pay settings. With is_MM_pay the bank pays through the MM channel with the code
/// pay_code_base followed by the shop item id; otherwise it pays the item's price directly.
/// </summary>
public class ItemBuy
{
    public static bool is_MM_pay = false;
    public static string pay_code_base = string.Empty;
}
