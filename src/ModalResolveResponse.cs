/*
 * Event payloads a modal sends when it resolves: the modal it came from, plus a confirm-or-reject
 * flag for confirmation dialogs.
 */
using UnityEngine;

public class ModalResolveResponse {

    public Modal OriginModal;

    public ModalResolveResponse(Modal originModal) {
        OriginModal = originModal;
    }
}

public class ConfirmationModalResolveResponse : ModalResolveResponse {

    public bool IsConfirmed;

    public ConfirmationModalResolveResponse(Modal origModal, bool IsConfirmed) : base(origModal) {
        OriginModal = origModal;
        this.IsConfirmed = IsConfirmed;
    }
}
