/*
 * A product button that, when its purchase completes, opens the productPurchaseMessage menu
 * announcing the in-game currency granted, advances the BuyIAP achievement and adds money through
 * GameData.AddMoney. AddMoney persists the total and notifies listeners. The override does not
 * call the base ProductPurchase.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.IAP;
using WelbeVel.Menus;

public class IAPMoneyProductButton : vg_IAPProductButton
{
    [MenuName] public int productPurchaseMessage;
    public int money;
    public Text moneyText;

    protected override void Awake()
    {
        base.Awake();
        if (moneyText != null)
        {
            moneyText.text = money.ToString();
        }
    }

    protected override void ProductPurchase(vg_IAPManagers.IAPProduct product)
    {
        var message = MenuManager.instance.OpenMenu(productPurchaseMessage).menu.GetComponent<MessageMenu>();
        message.text.text = "You have received " + money + " in-game currency";
        AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.BuyIAP);
        GameData.instance.AddMoney(money);
    }
}
