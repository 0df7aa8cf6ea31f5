/*
 * Shows and hides menus held in one indexed list and keeps a history of opened indexes, so closing
 * the top menu goes back to the one opened before it. OpenMenu shows a menu, moves its index to
 * the end of the history and calls its IMenuActive components. Hiding calls IMenuInActive
 * components, but only when the menu was actually visible. MessageBox finds the menu whose
 * MessageMenu has the wanted type, opens it and adds the callbacks. Awake seeds the history with
 * the menus that are active at that moment, in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.Menus
{
    // Marks an int field as an index into MenuManager.menus.
    public class MenuNameAttribute : Attribute
    {
    }

    public enum MessageType
    {
        Default
    }

    public interface IMenuActive
    {
        void MenuActive();
    }

    public interface IMenuInActive
    {
        void MenuInActive();
    }

    public class MenuManager : Singleton<MenuManager>
    {
        [Serializable]
        public class Menu
        {
            public string name;
            public GameObject menu;
        }

        public List<Menu> menus = new List<Menu>();

        List<int> history = new List<int>();

        protected override void Awake()
        {
            base.Awake();
            // The menus shown when the scene starts begin the history.
            for (int i = 0; i < menus.Count; i++)
            {
                // activeSelf reads the menu object's own flag, whatever its parents' state.
                if (menus[i].menu.activeSelf)
                {
                    history.Add(i);
                }
            }
        }

        public Menu OpenMenu(int menuIndex, bool closeAllMenu = false, bool saveToHistory = true)
        {
            if (closeAllMenu)
            {
                HideAllMenus();
            }
            Menu menu = menus[menuIndex];
            menu.menu.SetActive(true);
            if (saveToHistory)
            {
                // Removing and then adding keeps each index at most once, at the end: a history of
                // [0,1,2] becomes [0,2,1] after OpenMenu(1).
                history.Remove(menuIndex);
                history.Add(menuIndex);
            }
            foreach (IMenuActive menuActive in menu.menu.GetComponents<IMenuActive>())
            {
                menuActive.MenuActive();
            }
            return menu;
        }

        public void CloseMenu(int menuIndex)
        {
            HideMenu(menuIndex);
            history.Remove(menuIndex);
        }

        public void CloseAllMenus()
        {
            HideAllMenus();
            history.Clear();
        }

        // Closes the menu opened last and goes back to the one before it.
        public void CloseCurrentMenu()
        {
            if (history.Count == 0)
            {
                return;
            }
            CloseMenu(history[history.Count - 1]);
            // The new top menu is reopened only if it is hidden, and without saving to the
            // history, so its place stays the same. For example, with a history of [0,1], closing
            // 1 leaves [0] and shows menu 0 again if it was hidden.
            if (history.Count > 0 && !menus[history[history.Count - 1]].menu.activeSelf)
            {
                OpenMenu(history[history.Count - 1], false, false);
            }
        }

        // Opens the message menu of that type with the text; its buttons run the actions.
        public void MessageBox(string message, MessageType messageType, UnityAction onConform, UnityAction onCancel)
        {
            // FindIndex returns -1 when no menu has a MessageMenu of this type, and OpenMenu's
            // menus[-1] then throws ArgumentOutOfRangeException.
            int index = menus.FindIndex(m => m.menu.GetComponent<MessageMenu>() is MessageMenu menu && menu.messageType == messageType);
            MessageMenu messageMenu = OpenMenu(index).menu.GetComponent<MessageMenu>();
            messageMenu.message = message;
            if (onConform != null)
            {
                messageMenu.onConformClick.AddListener(onConform);
            }
            if (onCancel != null)
            {
                messageMenu.onCancelClick.AddListener(onCancel);
            }
        }

        void HideAllMenus()
        {
            for (int i = 0; i < menus.Count; i++)
            {
                HideMenu(i);
            }
        }

        void HideMenu(int menuIndex)
        {
            GameObject menu = menus[menuIndex].menu;
            // A menu that is already hidden is skipped, so HideAllMenus calls IMenuInActive only
            // on the menus that were shown.
            if (!menu.activeSelf)
            {
                return;
            }
            menu.SetActive(false);
            foreach (IMenuInActive menuInActive in menu.GetComponents<IMenuInActive>())
            {
                menuInActive.MenuInActive();
            }
        }
    }
}
