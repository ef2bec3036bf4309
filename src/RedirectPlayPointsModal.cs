/*
 * On opening, shows a confirmation dialog that offers a trip to the shop. Confirming closes this
 * modal and opens the shop.
 */
using UnityEngine;

public class RedirectPlayPointsModal : Modal {

    public ShopModal _ShopModal;

    protected override void onModalActivateDone() {
        // Needs a ConfirmationModal prefab with this ShellName in PrefabChildModalList; otherwise
        // activateChildModal returns null.
        ConfirmationModal modal = activateChildModal<ConfirmationModal>("confirmation_modal");
        modal.SetDialogueText("You have insufficient play points to be able to play the game. Watch an ad at the store to gain free play points?");
        modal.SetConfirmText("Alright.");
        modal.SetRejectText("Sorry.");
    }

    protected override void listenToChildEvent<T>(T evt) {
        if (evt is ConfirmationModalResolveResponse) {
            ConfirmationModalResolveResponse md = evt as ConfirmationModalResolveResponse;
            // A rejection is not handled here.
            if (md.IsConfirmed) {
                print("Resolving!");
                Resolve();
                _ShopModal.OnModalActivate();
            }
        }
    }
}
