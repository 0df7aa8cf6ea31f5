/*
 * Drives the car garage screen. On Awake it builds a hidden preview object for each car in
 * GameData, and every preview's camera targets the shared render texture. Only the preview at
 * currentShopItemIndex is active. ShowItem hides the old preview, shows the new one and refreshes
 * the info panel, the price and which of buy, select or selected is visible. Buying starts in
 * BuyItemConfirm, which opens a confirm dialog whose confirm action calls BuyItem. BuyItem deducts
 * money, records the index in purchasedCars and selects the car, and selecting stores the car in
 * GameData and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.Menus;
using WelbeVel.IAP;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class GarageMenu : MonoBehaviour , IMenuActive
{
    /// <summary>
    /// Optional; when set, ShowItem hands it the shown car's ShopItem so it can refresh the name
    /// and stat bars.
    /// </summary>
    [Header ("UI")]
    public ItemInfo itemInfo;

    /// <summary>
    /// Optional price label, filled with the shown car's softCost passed through ConvertToMoney.
    /// </summary>
    public Text price;

    [Header ("Buttons")]
    public CameraTouchPanel cameraTouchPanel;
    public Button nextButton;
    public Button previousButton;
    public Button buyButton;
    public Button selectButton;
    public Button selectedButton;
    /// <summary>
    /// Awake gives it a back reference to this menu. ShowItem always hides it and shows it again
    /// only for a locked, unpurchased car flagged isIAP.
    /// </summary>
    public IAPCarButton iapButton;

    /// <summary>
    /// Previews are parented under shopItemsSpawn at its local origin. Their cameras all target
    /// renderTexture, and only the current preview is active, so the texture shows one car at a
    /// time.
    /// </summary>
    [Header("Shop")]
    public Transform shopItemsSpawn;
    public ShopItemSpawn shopItemPrefab;
    public RenderTexture renderTexture;
    
    /// <summary>
    /// These menu indices are passed to MenuManager.OpenMenu for the not-enough-money and
    /// confirm-purchase dialogs.
    /// </summary>
    [MenuName][Header("Menu's")]
    public int insufficientFunds;

    [MenuName]
    public int buyConfirm;


    [Header("Audio")]
    public AudioClip buySound;

    /// <summary>
    /// Filled by CreateShopItem. A car's position in this list is the number used with
    /// purchasedCars, SetCar and currentCarNumber.
    /// </summary>
    [HideInInspector]
    public List<ShopItemSpawn> shopItems;

    /// <summary>
    /// Index of the visible preview; ShowItem clamps it into the list range.
    /// </summary>
    [HideInInspector]
    public int currentShopItemIndex;

    public float itemsSpace = 10.0f;

    public enum ButtonType
    {
        buy,
        select,
        selected
    }


    /// <summary>
    /// The clamp lets a stale index still return an entry. With an empty list the clamp yields -1
    /// and the indexer throws, so at least one car must exist.
    /// </summary>
    public ShopItemSpawn currentShopItem
    {
        get
        {
            return shopItems[Mathf.Clamp(currentShopItemIndex, 0, shopItems.Count - 1)];
        }
    }

	
    /// <summary>
    /// Previews are built here so shopItems exists before Update first runs. The next and previous
    /// buttons are forced visible, and the selected badge stays hidden until ShowItem picks a
    /// state.
    /// </summary>
    void Awake()
    {
        iapButton.garageMenu = this;
        CreateShopItem(GameData.instance.cars);
        if (nextButton != null){
            nextButton.gameObject.SetActive(true);
            nextButton.onClick.AddListener(() => { ShowNextItem(); });
        }
        if (previousButton != null){
            previousButton.gameObject.SetActive(true);
            previousButton.onClick.AddListener(() => { ShowPreviousItem(); });
        }
        //Buy
        if (buyButton != null){
            buyButton.onClick.AddListener(() => { BuyItemConfirm(); });
        }
        //Select
        if (selectButton != null){
            selectButton.onClick.AddListener(() => { SelectItem(); });
        }
        //Selected
        if (selectedButton != null){
            selectedButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After the call, exactly one of the three buttons is active, and unassigned buttons are
    /// skipped.
    /// </summary>
    public void ShowButton(ButtonType buttonType)
    {
        //Buy
        if (buyButton != null){
            buyButton.gameObject.SetActive(buttonType == ButtonType.buy);
        }
        //Select
        if (selectButton != null){
            selectButton.gameObject.SetActive(buttonType == ButtonType.select);
        }
        //Selected
        if (selectedButton != null){
            selectedButton.gameObject.SetActive(buttonType == ButtonType.selected);
        }
    }

    /// <summary>
    /// Replaces the list. For each car it spawns a hidden holder under shopItemsSpawn and puts a
    /// copy of the car's shopCar model at the holder's spawnPoint. A car without a ShopItem
    /// component only logs a warning and gets no list entry, so every later car moves down one
    /// index.
    /// </summary>
    public void CreateShopItem(CarPlayer[] items)
    {
        shopItems = new List<ShopItemSpawn>();
        for (int i = 0; i < items.Length; i++)
        {
            ShopItemSpawn itemSpawn = Instantiate(shopItemPrefab);
            itemSpawn.transform.parent = shopItemsSpawn;
            itemSpawn.transform.localPosition = Vector3.zero;
            itemSpawn.transform.localRotation = Quaternion.identity;
            itemSpawn.gameObject.SetActive(false);
            itemSpawn.shopCamera.targetTexture = renderTexture;

            ShopItem shopItem = items[i].GetComponent<ShopItem>();

            if (shopItem == null){
                Debug.LogWarning("ShopItem Component is missing!!!!");
                continue;
            }
            GameObject shopCar = Instantiate(shopItem.shopCar);
            shopCar.transform.parent = itemSpawn.spawnPoint.transform;
            shopCar.transform.localPosition = Vector3.zero;
            shopCar.transform.localRotation = Quaternion.identity;

            itemSpawn.shopItem = shopItem;

            shopItems.Add(itemSpawn);
        }
    }

    /// <summary>
    /// Hides the current preview while the garage is disabled, so its camera no longer renders into
    /// the shared texture.
    /// </summary>
    void OnDisable()
    {
        if (shopItems[currentShopItemIndex] != null) {
            shopItems[currentShopItemIndex].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// On opening, the menu jumps to the player's current car, which therefore shows with the
    /// selected button.
    /// </summary>
    public void MenuActive()
    {
        ShowItem(GameData.instance.currentCarNumber);
    }
	
    void Update()
    {
        if (currentShopItem.isActiveAndEnabled) {
            currentShopItem.spawnPoint.localRotation = cameraTouchPanel.GetRotation();
        }
    }

    public void ShowCurrentItem()
    {
        ShowItem(currentShopItemIndex);
    }

    /// <summary>
    /// Navigation wraps: with 5 cars, next from index 4 goes to 0, and previous from 0 goes to 4.
    /// </summary>
    public void ShowNextItem()
    {
        if (currentShopItemIndex + 1 < shopItems.Count)
            ShowItem(currentShopItemIndex + 1);
        else
            ShowItem(0);
    }
    public void ShowPreviousItem()
    {
        if (currentShopItemIndex - 1 >= 0)
            ShowItem(currentShopItemIndex - 1);
        else
            ShowItem(shopItems.Count - 1);
    }


    public void ShowItem(int value)
    {
        // The old preview must be hidden before the index changes; otherwise two previews would
        // stay active.
        shopItems[currentShopItemIndex].gameObject.SetActive(false);
        // An out-of-range value shows the nearest end, for example 7 with 5 cars shows index 4.
        // The ownership checks below still compare the unclamped value.
        currentShopItemIndex = Mathf.Clamp(value, 0, shopItems.Count - 1);
        shopItems[currentShopItemIndex].gameObject.SetActive(true);

        ShopItem shopItem  = shopItems[currentShopItemIndex].shopItem;


        if (itemInfo != null){
            itemInfo.ItemChanged(shopItem);
        }

        if (price != null){
            price.text =  string.Empty + UtilityFunctions.ConvertToMoney(shopItem.softCost);

        }

        iapButton.gameObject.SetActive(false);


        // A car counts as owned if it was purchased or is not locked. An owned car shows selected
        // when it is the current car and select otherwise; any other car shows buy.
        if (GameData.instance.purchasedCars.Contains(value) || !shopItem.locked)
        {
            if (GameData.instance.currentCarNumber == value) {
                ShowButton(ButtonType.selected);
            } else {
                ShowButton(ButtonType.select);
            }
        }
        else
        {
            ShowButton(ButtonType.buy);
            if (shopItem.isIAP)
                iapButton.gameObject.SetActive(true);

        }
    }
    public void BuyItemConfirm()
    {
        BuyItemConfirm(currentShopItemIndex);
    }

    /// <summary>
    /// An already owned car returns silently. The funds check passes when money minus cost is zero
    /// or more, for example 500 - 500 = 0. With enough money the confirm dialog opens and its
    /// confirm action calls BuyItem with this index; otherwise the insufficient-funds menu opens.
    /// </summary>
    public void BuyItemConfirm(int value)
    {
        if(GameData.instance.purchasedCars.Contains(value)){
            return;
        }


        var shopItem = shopItems[value].shopItem;
        if (GameData.instance.totalmoney - shopItem.softCost >= 0)
        {
            MessageMenu message = MenuManager.instance.OpenMenu(buyConfirm, false, true).menu.GetComponent<MessageMenu>();
            message.message = "Do you want to spend $" + shopItem.softCost;
            message.onConformClick.AddListener(() => { BuyItem(value); });
        }
        else
        {
            MenuManager.instance.OpenMenu(insufficientFunds, false, true);
        }
    }

    public void BuyCurrentItem()
    {
        BuyItem(currentShopItemIndex);
    }

    /// <summary>
    /// Repeats the ownership and funds checks, since it can also run through BuyCurrentItem or from
    /// a dialog that was opened earlier.
    /// </summary>
    public void BuyItem(int value)
    {
        if (GameData.instance.purchasedCars.Contains(value))
        {
            return;
        }

        var shopItem = shopItems[value].shopItem;
        if (GameData.instance.totalmoney - shopItem.softCost >= 0){

            // Money and the purchase record are both updated before SelectItem, so the Save inside
            // SelectItem runs after both changes.
            GameData.instance.AddMoney(-shopItem.softCost);
            GameData.instance.purchasedCars.Add(value);
            AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.BuyACar, 1);
            AudioManager.instance.PlayOneShot(buySound);

			SelectItem(value);
            ShowButton(ButtonType.selected);
            iapButton.gameObject.SetActive(false);

        }
        else
        {
            MenuManager.instance.OpenMenu(insufficientFunds, false, true);
        }
    }
    /// <summary>
    /// Walks the list and grants each car flagged isIAP without spending money. For each one it
    /// records the index as purchased, selects the car and shows a message box. It stops at the
    /// first isIAP car that is already owned.
    /// </summary>
    public void BuyItemIAP()
    {
        print("HELLO!");
        int shopIndex = 0;
        foreach (ShopItemSpawn shopItem in shopItems)
        {
            if (shopItem.shopItem.isIAP)
            {
                print("HELLO!");
                int value = shopIndex;
                if (GameData.instance.purchasedCars.Contains(value))
                {
                    return;
                }
                var _shopItem = shopItem.shopItem;
                GameData.instance.purchasedCars.Add(value);
                AudioManager.instance.PlayOneShot(buySound);

                SelectItem(value);
                ShowButton(ButtonType.selected);
                iapButton.gameObject.SetActive(false);

                MenuManager.instance.MessageBox("You have revieced " + _shopItem.itemName + "!", 
                                                MessageType.Default, 
                                                null,
                                                null);


            }
            shopIndex++;
            // The cap only matters after the last element, so inside the loop shopIndex always
            // equals the element's position.
            shopIndex = Mathf.Min(shopIndex, shopItems.Count - 1);
        }
    }

    public void SelectItem()
    {
        SelectItem(currentShopItemIndex);
    }

    /// <summary>
    /// Stores the car as the current one in GameData, saves immediately and shows the selected
    /// state.
    /// </summary>
    public void SelectItem(int value)
    {
        GameData.instance.SetCar(value);
        GameData.instance.Save();
        ShowButton(ButtonType.selected);
    }


}
