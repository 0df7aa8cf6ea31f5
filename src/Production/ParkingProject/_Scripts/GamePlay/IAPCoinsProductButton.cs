/*
 * A product button that, when its purchase completes, opens the productPurchaseMessage menu
 * showing the rewinds granted, advances the BuyIAP achievement and adds coins to
 * GameData.totalCoins. Its ProductPurchase override does not call the base method.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.IAP;
using WelbeVel.Menus;

public class IAPCoinsProductButton : vg_IAPProductButton
{
    [MenuName] public int productPurchaseMessage;
    public int coins;
    public Text coinsText;

    protected override void Awake()
    {
        base.Awake();
        if (coinsText != null)
        {
            coinsText.text = coins.ToString();
        }
    }

    protected override void ProductPurchase(vg_IAPManagers.IAPProduct product)
    {
        var message = MenuManager.instance.OpenMenu(productPurchaseMessage).menu.GetComponent<MessageMenu>();
        message.text.text = "You have received " + coins + " rewinds";
        AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.BuyIAP);
        GameData.instance.totalCoins += coins;
    }
}
