using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class UnityEventOnModalResolve : UnityEvent<ConfirmationModalResolveResponse>
{
}

/**
 * A generic confirm/reject modal. Great if you have to do single action only.
 * Can also send message to its parent, in case of needing a response.
 */
public class ConfirmationModal : Modal
{
    public Text DialogueText;
    public Text ConfirmText;
    public Text RejectText;

    /**
    * This will allow for spawnable childs to signal parents.
    **/
    public UnityEventOnModalResolve OnConfirmationButtonClickEvent;

    /**
     * By default the modal will deactive itself after a yes/no response
     * This will allow for modal not to disappear even after response.
     * 
     * For example if you want two button confirms on several popups
     * */
    [HideInInspector]
    public bool DeactivateModalOnResponse = true;

    public void SetDialogueText(string text)
    {
        DialogueText.text = text;
    }

    public void SetConfirmText(string text)
    {
        ConfirmText.text = text;
    }

    public void SetRejectText(string text)
    {
        RejectText.text = text;
    }

    public virtual void OnConfirmationButtonClick(bool val)
    {

        // Both the UnityEvent and the parent get the same response, and both are sent before the
        // modal deactivates.
        ConfirmationModalResolveResponse response =
            new ConfirmationModalResolveResponse(this, val);

        OnConfirmationButtonClickEvent.Invoke(response);
        sendMessageToParent<ConfirmationModalResolveResponse, EventFilter>(response, null, false);

        // Negative responses always deactivate the modal.
        if (!val)
        {
            // This sets the flag for good, so after a rejection later confirmations also
            // deactivate the modal.
            DeactivateModalOnResponse = true;
        }

        if (DeactivateModalOnResponse)
            onModalDeactivate();
    }
}
