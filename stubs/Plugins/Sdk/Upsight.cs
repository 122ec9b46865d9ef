// Stand-in for the Upsight (PlayHaven) ads component: a content request for a placement is
// reported loaded and shown on a later frame, then dismissed. Nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
    // Placements whose content was delivered, in order.
    public readonly List<string> contentShown = new List<string>();

    public void SendContentRequest(string placement)
    {
        Debug.Log("Upsight: content requested for " + placement);
        SdkHost.Later(() =>
        {
            if (this == null) return;
            contentShown.Add(placement);
            Debug.Log("Upsight: content for " + placement + " loaded, shown and dismissed");
        });
    }
}
