using System;
using System.Collections.Generic;
using UnityEngine;
using WelbeVel.Serialize;

namespace WelbeVel.iCloud
{
    // Keeps in iCloud the products bought and, for each, how many times this device has bought it,
    // so that another device can restore what it is missing.
    public class IAPCloudSaving
    {
        const string productsKey = "PurchasedProducts";

        public void PurchasesProduct(string productID)
        {
            List<string> products = Products();
            if (!products.Contains(productID))
            {
                products.Add(productID);
                iCloudGameSaving.SetString(productsKey, SerializeToString.XmlSerializeToString(products));
            }
            iCloudGameSaving.SetInt(productID, PlayerPrefs.GetInt(productID, 0) + 1);
        }

        public void GetPurchasesProducts(Action<Dictionary<string, int>> callback)
        {
            var purchases = new Dictionary<string, int>();
            foreach (string productID in Products())
            {
                purchases[productID] = iCloudGameSaving.GetInt(productID, 0);
            }
            callback(purchases);
        }

        List<string> Products()
        {
            return SerializeToString.XmlDeserializeFromString<List<string>>(iCloudGameSaving.GetString(productsKey, string.Empty)) ?? new List<string>();
        }
    }
}
