/*
 * Base for text components that can blank and hide their Text, then restore either a given string
 * or the text captured in Awake.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Text))]
public class ShellText : ShellGameObject
{
    protected Text textUI;

    protected string OldText;

    protected virtual void Awake()
    {
        textUI = GetComponent<Text>();
        OldText = textUI.text;
    }

    public void SetText(string text)
    {
        textUI.text = text;
    }

    public void ClearText()
    {
        textUI.text = string.Empty;
        textUI.enabled = false;
    }

    public void RestoreText(string text = "")
    {
        // An empty argument, which is the default, restores the text saved at Awake.
        if (text.Length == 0)
        {
            textUI.text = OldText;
        }else
        {
            textUI.text = text;
        }
        textUI.enabled = true;
    }
}
