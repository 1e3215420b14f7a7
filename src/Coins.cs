/// <summary>
/// 金币，存储在 PlayerPrefs "Earnings"
/// </summary>
public class Coins
{
    public static int earning;
}
