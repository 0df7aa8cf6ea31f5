/*
 * Backs a message dialog whose titel and message wrap optional text components; they read as empty
 * and ignore writes when the component is missing. Callers add listeners to onConformClick or
 * onCancelClick. The buttons wired in Awake invoke the matching event once and then clear it, so
 * each use needs fresh listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using WelbeVel.Menus;
public class MessageMenu : MonoBehaviour {
    public Text titelText;
    public Text text;
    public Button conformButton;
    public Button cancelButton;

    public MessageType messageType;

    [HideInInspector]
    public UnityEvent onConformClick;
    [HideInInspector]
    public UnityEvent onCancelClick;

    public string titel {
        get {
            if (titelText == null) {
                return string.Empty;
            }
            return titelText.text;
        }
        set {
            if (titelText == null) {
                return;
            }
            titelText.text = value;
        }
    }


    public string message
    {
        get
        {
            if (text == null)
            {
                return string.Empty;
            }
            return text.text;
        }
        set
        {
            if (text == null)
            {
                return;
            }
            text.text = value;
        }
    }
    void Awake()
    {
        if (conformButton != null)
        {
			
            // Listeners are removed right after invoking, so a confirm callback such as
            // GarageMenu's purchase runs only once.
            conformButton.onClick.AddListener(() => {
                if (onConformClick != null)
                {
                    onConformClick.Invoke();
                    onConformClick.RemoveAllListeners();
                }
            });
        }
        if (cancelButton != null)
        {
            // Cancel also clears the confirm listeners, so a cancelled action does not carry over
            // to the dialog's next use.
            cancelButton.onClick.AddListener(() => {
                if (onCancelClick != null)
                {
                    onCancelClick.Invoke();
                    onCancelClick.RemoveAllListeners();
                    onConformClick.RemoveAllListeners();
                }
            });
        }
    }
}
