/*
 * Shows a message panel with an optional confirm button and runs a stored callback only on
 * confirm. OpenPopUp sets the text, picks the layout by popup type and raises Globals.isPopupOpen.
 * Both buttons close the panel and clear that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour  {

    public delegate void Callback();
    
    public GameObject popUpObject;

    public GameObject confirmButton;
    public Text txtConfirm;

    public Text txtMessage;

    /// <summary>
    /// The shorter text area leaves room for the confirm button; the taller one fills that space
    /// when the button is hidden.
    /// </summary>
    const float minorTextHeight = 280f;
    const float majorTextHeight = 345f;

    Callback callback = null;

    public void OpenPopUp(string message, PopUpType popUpType, int cost, Callback receiver)
    {
        txtMessage.text = message;
        callback = receiver;

        RectTransform myRect = txtMessage.gameObject.GetComponent<RectTransform>();
        switch(popUpType)
        {
            case PopUpType.Warning:
                confirmButton.SetActive(false);
                myRect.sizeDelta = new Vector2(myRect.sizeDelta.x, majorTextHeight);
                break;
            case PopUpType.Decision:
                txtConfirm.text = "Unlock";
                confirmButton.SetActive(true);
                myRect.sizeDelta = new Vector2(myRect.sizeDelta.x, minorTextHeight);
                break;
        }

        popUpObject.SetActive(true);

        Globals.isPopupOpen = true;
    }

    public void ConfirmClicked()
    {
        // Closes first, then runs the callback once and clears it, so a repeat click does nothing.
        CloseClicked();

        if (callback != null)
        {
            callback();
            callback = null;
        }
    }
        
    public void CloseClicked()
    {
        popUpObject.SetActive(false);

        Globals.isPopupOpen = false;
    }
}
