using UnityEngine;
using UnityEngine.UI;

/**
 * A modified version of the ConfirmationModal with title UI text for a more
 * long term popup (e.g: Popping up on every screens).
 * */
public class DialogueModal : ConfirmationModal
{
    /// <summary>
    /// Title text added on top of the inherited dialogue, confirm and reject texts.
    /// </summary>
    public Text DialogueTitleUI;

    public void SetTitle(string title)
    {
        DialogueTitleUI.text = title;
    }
}
