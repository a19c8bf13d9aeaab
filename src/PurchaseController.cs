using UnityEngine;

/// <summary>
/// Connects the store and buys the hint packs and the ad removal; only a paid purchase grants
/// anything.
/// </summary>
public class PurchaseController : MonoBehaviour
{
    public static PurchaseController Instance;

    public static bool isInitialized = false;

    private void Awake()
    {
        Instance = this;
    }

    public void Initialize()
    {
        AndroidBilling.Connect(() =>
        {
            isInitialized = true;
        });
    }

    public void PurchaseItem(string sku)
    {
        AndroidBilling.Purchase(sku, OnPurchased);
    }

    private void OnPurchased(string sku, bool paid)
    {
        if (!paid)
        {
            return;
        }
        if (sku == "hints_500_managed")
        {
            ControlCenter.Instance.HintsLeft += 500;
        }
        else if (sku == "hints_110_managed")
        {
            ControlCenter.Instance.HintsLeft += 110;
        }
        else if (sku == "remove_ads")
        {
            ControlCenter.Instance.IsAdRemove = true;
        }
    }
}
