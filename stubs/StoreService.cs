// Stand-in for the app store's billing service (product list and purchases). It charges no one:
// every purchase is answered as not paid, unless a test's own call sets ApprovePurchasesForTest.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreService
{
    public class Product
    {
        public string productId;
        public string title;
        public string description;
        public string formattedPrice;

        public Product(string productId, string title, string description, string formattedPrice)
        {
            this.productId = productId;
            this.title = title;
            this.description = description;
            this.formattedPrice = formattedPrice;
        }
    }

    /// <summary>
    /// Set only by a test's own call; nothing in the game or the host sets it.
    /// </summary>
    public static bool ApprovePurchasesForTest = false;

    static StoreService() { EngineLoop.OnReset(() => ApprovePurchasesForTest = false); }

    /// <summary>
    /// The products as the store lists them, by the game's product ids.
    /// </summary>
    public static readonly List<Product> Products = new List<Product>()
    {
        new Product("noads", "No Ads", "Removes the ads", "$2.99"),
        new Product("doublecash", "Double Cash", "Doubles the cash of every ride", "$4.99"),
        new Product("iappack1", "Cash Pack 1", "A pack of cash", "$0.99"),
        new Product("iappack2", "Cash Pack 2", "A bigger pack of cash", "$4.99"),
        new Product("iappack3", "Cash Pack 3", "A large pack of cash", "$9.99"),
        new Product("iappack4", "Cash Pack 4", "A huge pack of cash", "$19.99"),
        new Product("premium", "Premium", "No ads and unlimited lives", "$14.99")
    };

    public static Product GetProduct(string productId)
    {
        foreach (Product product in Products)
        {
            if (product.productId == productId)
                return product;
        }
        return null;
    }

    /// <summary>
    /// Answers callback(productId, paid). Paid is false unless ApprovePurchasesForTest is set and
    /// the store lists the product.
    /// </summary>
    public static void Purchase(string productId, Action<string, bool> callback)
    {
        bool paid = ApprovePurchasesForTest && GetProduct(productId) != null;
        if (callback != null)
            callback(productId, paid);
    }
}
