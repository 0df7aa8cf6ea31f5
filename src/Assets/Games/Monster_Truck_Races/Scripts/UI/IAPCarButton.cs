using WelbeVel.IAP;

// Buys the garage's store car.
public class IAPCarButton : vg_IAPProductButton
{
    public GarageMenu garageMenu;

    protected override void ProductPurchase(vg_IAPManagers.IAPProduct product)
    {
        garageMenu.BuyItemIAP();
    }
}
