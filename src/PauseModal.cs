/*
 * Pause menu modal that pauses sound while it is shown and can open settings or a quit
 * confirmation as child modals. Activation and deactivation broadcast pause and unpause events to
 * the sound channel. A confirmed quit answer from the child confirmation closes this modal and
 * then asks the scene channel to load QuitDestinationScene.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * A custom modal controller for pausing the game,
   Also with info button to improve UI/UX. This is a great example
   on how to extend default Modal class.
*/
public class PauseModal : Modal
{
    public string QuitDestinationScene;

    public void OnResumeClick()
    {
        Resolve();
    }

    public void OnSettingsClick()
    {
        Modal modal = activateChildModal<Modal>("settings");
        modal.VisiblityMode = ModalVisibilityAtStart.Visible;
        modal.OnModalActivate();
    }

    protected override void onModalActivateDone()
    {
        broadcastEventToChannel<OnSoundPauseEvent<PauseModal>, SoundController>(new OnSoundPauseEvent<PauseModal>(this));
    }

    protected override void onModalDeactivateDone()
    {
        broadcastEventToChannel<OnSoundUnPauseEvent<PauseModal>, SoundController>(new OnSoundUnPauseEvent<PauseModal>(this));
    }

    protected override void listenToChildEvent<T>(T evt)
    {
        if (evt is ConfirmationModalResolveResponse)
        {
            if ((evt as ConfirmationModalResolveResponse).IsConfirmed)
            {
                Resolve();
                broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, QuitDestinationScene));
            }
        }
    }

    public void OnQuitClick() {
        ConfirmationModal confirmation = activateChildModal<ConfirmationModal>("confirmation_modal");
        confirmation.SetDialogueText("You will lose any progress. Continue?");
        // Kept open after a yes, so the confirmation stays up while the scene change is requested.
        // A no still closes it, because ConfirmationModal forces deactivation on negative answers.
        confirmation.DeactivateModalOnResponse = false;
        confirmation.VisiblityMode = ModalVisibilityAtStart.Visible;
        confirmation.OnModalActivate();
    }
}
