using UnityEngine;

/// <summary>
/// In the order of PlatformData.IAPs, whose strings are the store's product ids.
/// </summary>
public enum eIAP
{
    NoAds = 0,
    DoubleCash,
    IAPPack1,
    IAPPack2,
    IAPPack3,
    IAPPack4,
    Premium_NC
}

/// <summary>
/// Facade over the app store's billing service. A purchase is recorded in User only when the
/// store confirms it was paid.
/// </summary>
public class IAPManager
{
    /// <summary>
    /// The store's product for this IAP, or null when the store does not list it.
    /// </summary>
    public IAPProduct GetIAPProduct(eIAP iap)
    {
        StoreService.Product product = StoreService.GetProduct(PlatformData.IAPs[(int)iap]);
        if (product == null)
            return null;
        return new IAPProduct(product.title, product.description, product.formattedPrice);
    }

    public void PurchaseProduct(eIAP iap)
    {
        StoreService.Purchase(PlatformData.IAPs[(int)iap], (productId, paid) =>
        {
            if (paid)
            {
                User.SetPurchased(iap);
                User.SaveData();
                Debug.Log("Purchased " + productId);
            }
            else
            {
                Debug.Log("The purchase of " + productId + " did not go through");
            }
        });
    }
}
