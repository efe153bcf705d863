/*
 * Wraps the Voxel Busters billing plugin. Init asks the store for its products, caches each by
 * identifier and reports through its callback once. An optional timeout reports failure if the
 * store has not answered in time. Buy looks up a cached product, fails at once if there is none,
 * and reports Success only when the transaction state is PURCHASED. So Buy finds nothing until
 * Init has received products.
 */
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

public class GVBBillingManager : GSingletonMono<GVBBillingManager>
{
    public enum E_BILLING_RESULT
    {
        Success,
        Failed,
    }

    #region Parameter
    public delegate void funcInit(bool success);
    public delegate void funcBuy(E_BILLING_RESULT eResult, BillingTransaction transaction);

    Dictionary<string, BillingProduct> m_hashProduct = new Dictionary<string, BillingProduct>();
    funcInit m_onInitCallback;
    #endregion

    // 상품 정보 요청
    public void Init(funcInit onCallback, float fTimeOut = 0)
    {
        m_onInitCallback = onCallback;

        // A new Init cancels a timeout still pending from an earlier one; an fTimeOut of 0 means
        // no timeout.
        this.CancelInvoke("OnInitTimeOut");
        if (0 < fTimeOut) this.Invoke("OnInitTimeOut", fTimeOut);

        NPBinding.Billing.RequestForBillingProducts(OnRequestProductsCB);
    }

    public BillingProduct GetProduct(string strID)
    {
        BillingProduct product = null;
        m_hashProduct.TryGetValue(strID, out product);
        return product;
    }

    // 구매
    public void Buy(string strID, funcBuy onCallback)
    {
        BillingProduct product = GetProduct(strID);
        if (null == product)
        {
            if (null != onCallback) onCallback(E_BILLING_RESULT.Failed, null);
            return;
        }

        NPBinding.Billing.BuyProduct(product, (BillingTransaction transaction) =>
        {
            // Any other transaction state gives Failed.
            E_BILLING_RESULT eResult = eBillingTransactionState.PURCHASED == transaction.TransactionState ? E_BILLING_RESULT.Success : E_BILLING_RESULT.Failed;
            if (null != onCallback) onCallback(eResult, transaction);
        });
    }

    #region billing callback
    /// <summary>
    /// Goes through the same path as a store answer, with no products and an error text, so the
    /// callback gets false.
    /// </summary>
    void OnInitTimeOut()
    {
        OnRequestProductsCB(null, "Billing products request time out");
    }

    void OnRequestProductsCB(BillingProduct[] products, string error)
    {
        // The callback is cleared below, so it fires only once. If the store answers after a
        // timeout, its products are still cached but no callback runs.
        this.CancelInvoke("OnInitTimeOut");

        if (null != products)
        {
            for (int i = 0; i < products.Length; ++i)
            {
                // A repeated identifier overwrites its entry, so a later Init refreshes products
                // without duplicates.
                m_hashProduct[products[i].ProductIdentifier] = products[i];
            }
        }

        if (!string.IsNullOrEmpty(error)) Debug.LogError(error);
        if (null != m_onInitCallback) m_onInitCallback(string.IsNullOrEmpty(error));
        m_onInitCallback = null;
    }
    #endregion
}
