/*
 * Base for UI modals. A modal shows or hides a list of content objects, sets the time scale while
 * open and reports activation changes to its parent through events. It can spawn child modals from
 * its prefab list: the child is placed over it on the same canvas and its own contents are hidden.
 * When the child closes, the parent destroys it and shows its contents again. Keys can also open
 * and close a base modal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Modal : ShellGameObject {

    public Canvas _Canvas;

    public ModalController _ModalController;

    public KeyCode DeactivateKey = KeyCode.Escape;
    public KeyCode ActivateKey;

    public ModalVisibilityAtStart VisiblityMode = ModalVisibilityAtStart.Hidden;

    [Tooltip("The modal's contents - the children - which to be enabled/disabled with the modal.")]
    public List<GameObject> ModalContentList = new List<GameObject>();

    public float TimeScaleOnModalActive = 1f;
    public float retainedTimeScale = 1f;

    //is this modal being a child modal?
    [HideInInspector]
    public Modal ParentModal;

    [Tooltip("All prefab child modal attached to be instansiated in this modal should be registered/added here.")]
    public List<Modal> PrefabChildModalList;

    [HideInInspector]
    public List<Modal> ChildModalList;

    protected bool isModalActive;

    protected virtual void Start() {
        RegisterAsChildOfParent(this);
        if (VisiblityMode == ModalVisibilityAtStart.Visible) {
            OnModalActivate();
        } else if (VisiblityMode == ModalVisibilityAtStart.Hidden) {
            isModalActive = false;
            setModalVisiblitiy(false);
        }
    }

    private void LateUpdate() {
        // If both keys are set to the same key, that key toggles the modal.
        if (Input.GetKeyDown(DeactivateKey) && isModalActive) {
            onModalDeactivate();
        } else if (Input.GetKeyDown(ActivateKey) && !isModalActive && _ModalController.AllowNewBaseModal()) {
            OnModalActivate();
        }
    }

    public bool IsModalActive() {
        return isModalActive;
    }

    public void OnModalActivate() {
        //retain time
        retainedTimeScale = Time.timeScale;
        Time.timeScale = TimeScaleOnModalActive;
        setModalVisiblitiy(true);
        sendOnModalActivateEvent();
        onModalActivateDone();
    }

    protected virtual void onModalActivateDone() {

    }

    protected void setModalVisiblitiy(bool isVisible) {
        for (int c = 0; c < ModalContentList.Count; c++) {
            ModalContentList[c].SetActive(isVisible);
        }
    }
    protected void sendOnModalActivateEvent() {
        sendMessageToParent<OnModalActivateEvent<Modal>, EventFilter>(new OnModalActivateEvent<Modal>(this));
        // The flag changes only after the event is sent, so listeners still see the old state
        // through IsModalActive.
        isModalActive = true;
    }

    protected void sendOnModalDeactivateEvent() {
        sendMessageToParent<OnModalDeactivateEvent<Modal>, EventFilter>(new OnModalDeactivateEvent<Modal>(this));
        isModalActive = false;
    }


    protected T activateChildModal<T>(string id) where T : Modal{
        int len = PrefabChildModalList.Count;
        T modal = null;
        for (int c = 0; c < len; c++) {
            // Matches by ShellName. The as-cast gives null when the matching prefab is not a T,
            // and then no child is made.
            if (PrefabChildModalList[c].ShellName == id) {
                modal = PrefabChildModalList[c] as T;
                break;
            }
        }
        if (modal) {
            T childModal = Instantiate(modal, Vector3.zero, Quaternion.identity);
            childModal._Canvas = _Canvas;

            childModal.transform.SetParent(_Canvas.gameObject.transform);

            //anchor to parent controller
            //need to provide this since parent's visiblity is disabled, catching the event via messsage will be futile.

            var childModalRt = childModal.GetComponent<RectTransform>();
            var modalRt = GetComponent<RectTransform>();
            // Copying the parent's offsets makes the child cover the same rectangle.
            childModalRt.offsetMax = modalRt.offsetMax;
            childModalRt.offsetMin = modalRt.offsetMin;
            childModalRt.localScale = Vector3.one;

            childModal.ParentModal = this;

            //establish parent controller of child modal: need for event trasfer
            childModal.ParentController = this;

            childModal.setModalVisiblitiy(true);

            //hide content child modal activator
            setModalVisiblitiy(false);

            ChildModalList.Add(childModal);
            return childModal;
        }
        return null;
    }

    /// <summary>
    /// Subclasses may override this. By default, resolving just closes the modal.
    /// </summary>
    public virtual void Resolve() {
        onModalDeactivate();
    }

    public void DestroyChildModal(Modal md) {
        ChildModalList.Remove(md);
        Destroy(md.gameObject);
        setModalVisiblitiy(true);
    }

    protected void onModalDeactivate() {

        if (ParentModal) {
            // Unity delays Destroy until the end of the frame, so the remaining steps below still
            // run for this child.
            ParentModal.DestroyChildModal(this);
        } else {
            setModalVisiblitiy(false);
        }

        Time.timeScale = retainedTimeScale;
        sendOnModalDeactivateEvent();
        onModalDeactivateDone();

    }

    protected virtual void onModalDeactivateDone() { }
}
