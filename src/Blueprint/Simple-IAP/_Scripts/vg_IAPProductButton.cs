/*
 * In Awake, each button subscribes to the IAP manager's onPurchase and filters by its own
 * productID, so only matching buttons run ProductPurchase. A click starts a purchase of productID.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace WelbeVel.IAP
{
    // A click buys productID; its purchase calls ProductPurchase.
    public class vg_IAPProductButton : MonoBehaviour, IPointerClickHandler
    {
        public string productID;

        protected virtual void Awake()
        {
            // vg_IAPManagers.instance must already exist when this Awake runs.
            vg_IAPManagers.instance.onPurchase.AddListener((product) =>
            {
                if (product.productID == productID)
                {
                    ProductPurchase(product);
                }
            });
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            vg_IAPManagers.instance.BuyProduct(productID);
        }

        /// <summary>
        /// Subclasses override this to deliver the product; the base does nothing.
        /// </summary>
        protected virtual void ProductPurchase(vg_IAPManagers.IAPProduct product)
        {
        }
    }
}
