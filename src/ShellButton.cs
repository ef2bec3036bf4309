/*
 * Exposes a Button's press and click as two Inspector events. The pointer-down handler fires
 * OnMouseDownButtonClick, and the button's onClick, hooked up in Start, fires
 * OnMouseUpButtonClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ShellButton : ShellGameObject, IPointerDownHandler
{
    public UnityEvent OnMouseDownButtonClick;
    public UnityEvent OnMouseUpButtonClick;

    private Button button;

    // Use this for initialization
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnMouseDownButtonClick.Invoke();
    }

    public void OnClick()
    {
        OnMouseUpButtonClick.Invoke();
    }
}
