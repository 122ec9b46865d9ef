/*
 * Checks once, at start, that the TapdaqManager singleton has a default CP URL and a large CP
 * image, logging each problem and showing it in the NORRELIATapdaqHandler error panel.
 */
using UnityEngine;

public class NORRELIADefaultCPChecker : MonoBehaviour
{
    private void Start()
    {
        // Cleared first so each failing check appends its own message.
        SingeltonBase<NORRELIATapdaqHandler>.Instance.errorText.text = string.Empty;
        if (string.IsNullOrEmpty(SingeltonBase<TapdaqManager>.Instance.DefaultCPURL))
        {
            Debug.LogError("Default CP URL is empty or null");
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorText.text += "Default CP URL is empty or null";
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorPanel.SetActive(true);
        }
        // The size check below runs only when an image is set.
        if (SingeltonBase<TapdaqManager>.Instance.DefaultCPImageLarge == null)
        {
            Debug.LogError("Default CP image is not set");
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorText.text += "\nDefault CP image is not set";
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorPanel.SetActive(true);
        }
        else if(SingeltonBase<TapdaqManager>.Instance.DefaultCPImageLarge.rect.height != 750)
        {
            Debug.LogError("Default CP image size should be 750x750");
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorText.text += "\nDefault CP image size should be 750x750";
            SingeltonBase<NORRELIATapdaqHandler>.Instance.errorPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Empty; checks run only in Start.
    /// </summary>
    private void Update()
    {
    }
}
