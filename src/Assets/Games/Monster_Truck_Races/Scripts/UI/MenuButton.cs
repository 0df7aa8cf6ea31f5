/*
 * Forwards a click, or a press of its hotkey, to MenuManager as one of four actions chosen by
 * buttonType. Opening passes menuIndex, closeParentMenu and saveMenuToHistory; closing a specific
 * menu uses menuIndex alone.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelbeVel.Menus;

public class MenuButton : MonoBehaviour , IPointerClickHandler
{
    public int menuIndex;
    public ButtonType buttonType;
    public KeyCode hotkey;
    public bool closeParentMenu = true;
    public bool saveMenuToHistory = true;

    public enum ButtonType
    {
        OpenMenu,
        CloseMenu,
        CloseAllMenus,
        CloseCurrentMenu
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Without a MenuManager the click is ignored.
        if (MenuManager.instance == null) {
            return;
        }
        switch (buttonType)
        {
            case ButtonType.OpenMenu:
                MenuManager.instance.OpenMenu(menuIndex, closeParentMenu, saveMenuToHistory);
                break;
            case ButtonType.CloseMenu:
                MenuManager.instance.CloseMenu(menuIndex);
                break;
            case ButtonType.CloseAllMenus:
                MenuManager.instance.CloseAllMenus();
                break;
            case ButtonType.CloseCurrentMenu:
                MenuManager.instance.CloseCurrentMenu();
                break;
        }

    }


    /// <summary>
    /// Polls the hotkey every frame and reuses the click handler with null event data, which the
    /// handler never reads.
    /// </summary>
    public void Update()
    {
        if (Input.GetKeyDown(hotkey)) {
            OnPointerClick(null);
        }
    }
}
