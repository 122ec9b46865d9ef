/// <summary>
/// Public fields for an in-app result: gang id, status, gold, cash in hand.
/// </summary>
public class InAppResponseBO
{
	public long gangId;

	public string status;

	public int gold;

	public double CashInHand;
}
