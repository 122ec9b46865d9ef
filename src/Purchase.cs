/*
 * Public fields for one store purchase: order, package, product, time, state, payload and token.
 */
using UnityEngine;

public class Purchase {
	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
}
