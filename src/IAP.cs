/// <summary>
/// Coins of each pack MenuIAP sells (BUY-IAP-1, -3, -5 and -10).
/// </summary>
public class IAP
{
	public static Money MONEY_ID1 = new Money(){ingame=100};
	public static Money MONEY_ID3 = new Money(){ingame=350};
	public static Money MONEY_ID5 = new Money(){ingame=650};
	public static Money MONEY_ID10 = new Money(){ingame=1500};
}
