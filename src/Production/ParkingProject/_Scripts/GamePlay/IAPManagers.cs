/*
 * A game-specific IAP manager. A failure also opens failPurchaseMenu, closing other menus, and
 * shows the error text there. Every recognized purchase runs the base bookkeeping, then sets
 * noAds, turns off ads on LoadingScreen and saves GameData.
 */
using WelbeVel;
using WelbeVel.IAP;
using WelbeVel.Menus;

public class IAPManagers : vg_IAPManagers
{
    [MenuName]
    public int failPurchaseMenu;

    protected override void FailPurchaseProduct(string errorMessage, IAPProduct product)
    {
        base.FailPurchaseProduct(errorMessage, product);
        var failPurchaseProductMenu = MenuManager.instance.OpenMenu(failPurchaseMenu, closeAllMenu: true).menu.GetComponent<MessageMenu>();
        failPurchaseProductMenu.text.text = errorMessage;
    }

    protected override void ProductPurchase(IAPProduct product)
    {
        base.ProductPurchase(product);

            GameData.instance.noAds = true;
            LoadingScreen.instance.EnableAd = false;
            GameData.instance.Save();
        
    }
}
