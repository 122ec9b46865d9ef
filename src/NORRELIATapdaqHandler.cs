using UnityEngine;

/// <summary>
/// Holds the Tapdaq error panel and its text, which the cross-promo checks fill and show.
/// </summary>
public class NORRELIATapdaqHandler : SingeltonBase<NORRELIATapdaqHandler>
{
	public TextMesh errorText;
	public GameObject errorPanel;
}
