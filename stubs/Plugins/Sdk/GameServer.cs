// Stand-in for the game's server calls (ServerCallHandler, ServerConstants): no network. Receipt
// verification accepts a purchase receipt that the billing stand-in signed and answers the SKU in
// it; it refuses any other. The answer comes on a later frame, as a server's would.
using System;
using System.Collections;
using System.Text.Json;
using UnityEngine;

public static class ServerConstants
{
    public enum ResponceStatusCodes { Success, InvalidReceipt }
}

public static class ServerCallHandler
{
    public static void VerifyInappPurchase(MonoBehaviour caller, string purchaseData, string signature, Action<ServerConstants.ResponceStatusCodes, string, string> callback)
    {
        string sku = null;
        string message;
        ServerConstants.ResponceStatusCodes code = ServerConstants.ResponceStatusCodes.InvalidReceipt;
        if (!Prime31.PlayStoreSignature.Verify(purchaseData, signature)) message = "receipt signature is not valid";
        else
        {
            sku = SkuOf(purchaseData);
            if (sku == null) message = "receipt names no product";
            else { code = ServerConstants.ResponceStatusCodes.Success; message = "receipt verified for " + sku; }
        }
        if (caller != null && caller.isActiveAndEnabled) caller.StartCoroutine(Answer(callback, code, message, sku));
        else SdkHost.Later(() => callback(code, message, sku));
    }

    public static void PrintMessageInLog(string message)
    {
        Debug.Log("ServerCallHandler: " + message);
    }

    static IEnumerator Answer(Action<ServerConstants.ResponceStatusCodes, string, string> callback, ServerConstants.ResponceStatusCodes code, string message, string sku)
    {
        yield return null;
        callback(code, message, sku);
    }

    static string SkuOf(string receipt)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(receipt))
                return doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty("productId", out JsonElement id) && id.ValueKind == JsonValueKind.String ? id.GetString() : null;
        }
        catch (JsonException) { return null; }
    }
}
