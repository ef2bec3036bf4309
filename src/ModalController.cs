/*
 * Holds the base modals. As shown, it allows every new base modal and ignores child events.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModalController : ShellGameObject {

    public List<Modal> BaseModalList;

    protected override void listenToChildEvent<T>(T evt) {
        
    }

    public bool AllowNewBaseModal() {
        return true;
    }
}
