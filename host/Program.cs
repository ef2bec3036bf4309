using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads "Main Menu", then reads commands from stdin, one a line, running frames
/// meanwhile. Engine logs go to stdout through Engine.Log.
/// </summary>
public static class Program
{
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Scenes.RegisterAll();
        Engine.LoadFirstScene("Main Menu");
        Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Command(line)) break;
            }
            catch (Exception e)
            {
                // As Unity's event system does, an exception from a script is logged and the game goes on.
                Engine.Log("[Exception] " + e);
            }
        }
    }

    /// <summary>
    /// Runs one command, then one frame (wait runs its seconds); returns false on quit.
    /// </summary>
    public static bool Command(string line)
    {
        line = line.Trim();
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "": return true;
            case "quit": return false;
            case "show": Show(); break;
            case "click": Click(arg); break;
            case "key":
                if (Enum.TryParse(arg, true, out KeyCode key)) Input.PressKey(key);
                else Engine.Log("no key " + arg);
                break;
            case "stick":
                var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Joystick.Hold(float.Parse(xy[0], inv), float.Parse(xy[1], inv));
                break;
            case "slide":
                int last = arg.LastIndexOf(' ');
                var slider = Find<Slider>(arg.Substring(0, last));
                if (slider) slider.value = float.Parse(arg.Substring(last + 1), inv);
                else Engine.Log("no slider " + arg.Substring(0, last));
                break;
            case "wait":
                int loads = Kit.Loads;
                Engine.Run(float.Parse(arg, inv));
                if (Kit.Loads != loads) Engine.Step();
                return true;
            case "where":
                foreach (var go in Engine.Objects())
                    if (go.activeInHierarchy && go.name.StartsWith(arg))
                        Engine.Log(go.name + " " + Vec(go.transform.position));
                break;
            default: Engine.Log("commands: show, click NAME, key KEYCODE, stick X Y, slide NAME VALUE, wait SECONDS, where NAME, quit"); return true;
        }
        Step();
        return true;
    }

    /// <summary>
    /// One frame; a frame that loaded a scene is followed by one more, so that the new scene has started
    /// (as when Unity first draws it) before the user acts on it.
    /// </summary>
    static void Step()
    {
        int loads = Kit.Loads;
        Engine.Step();
        if (Kit.Loads != loads) Engine.Step();
    }

    /// <summary>
    /// Prints the active scene's name, then each active text, button and slider in creation order.
    /// </summary>
    static void Show()
    {
        Engine.Log("scene: " + SceneManager.GetActiveScene().name);
        foreach (var go in Engine.Objects())
        {
            if (!go.activeInHierarchy) continue;
            var text = go.GetComponent<Text>();
            if (text && text.enabled) Engine.Log("text " + go.name + ": \"" + text.text + "\"");
            var button = go.GetComponent<Button>();
            if (button) Engine.Log("button " + go.name + (button.interactable ? "" : " [not interactable]"));
            var slider = go.GetComponent<Slider>();
            if (slider) Engine.Log("slider " + go.name + ": " + slider.value.ToString("0.##", inv));
        }
    }

    /// <summary>
    /// Pointer down on the named button's handlers, then its onClick when interactable; the pointer stays
    /// over the button for the coming frame.
    /// </summary>
    static void Click(string name)
    {
        var button = Find<Button>(name);
        if (!button)
        {
            Engine.Log("no button " + name);
            return;
        }
        EventSystem.PointerOver = button.gameObject;
        foreach (var c in button.GetComponents<MonoBehaviour>())
            if (c is IPointerDownHandler handler)
                handler.OnPointerDown(new PointerEventData(EventSystem.current));
        if (button.interactable)
            button.onClick.Invoke();
    }

    static T Find<T>(string name) where T : Component
    {
        foreach (var go in Engine.Objects())
            if (go.activeInHierarchy && go.name == name && go.GetComponent<T>())
                return go.GetComponent<T>();
        return null;
    }

    static string Vec(Vector3 v)
    {
        return string.Format(inv, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }
}
