using UnityEngine;

/// <summary>
/// ONE store payment for the scene object "IapSample". The window that set itself here (PStore or
/// StoreWindow) gets the result through storePurchaseComplete or storePurchaseError.
/// </summary>
public class IapSample : MonoBehaviour
{
    // 구매창이 Setup에서 지정
    [System.NonSerialized] public StoreWindow kStoreWindow;
    [System.NonSerialized] public PStore kPStore;

    public void RequestPaymenet(string _store_id, string _txid)
    {
        OneStore.OneStoreBilling.RequestPayment(_store_id, _txid, Payment_ok, Payment_fail);
    }

    void Payment_ok(string _product_id, string _tid)
    {
        if (kPStore != null) { kPStore.storePurchaseComplete(_product_id, _tid); }
        else if (kStoreWindow != null) { kStoreWindow.storePurchaseComplete(_product_id, _tid); }
    }

    void Payment_fail(string _reason)
    {
        if (kPStore != null) { kPStore.storePurchaseError(_reason); }
        else if (kStoreWindow != null) { kStoreWindow.storePurchaseError(_reason); }
    }
}
