using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The objects every scene has, made by Kit.Basics.
/// </summary>
public class SceneBasics
{
    public SaveController Save;
    public SceneController Scene;
    public LoadingSceneBlocker Loading;
    public SoundController Sound;
    public SceneOnLoadController OnLoad;
    public Camera Camera;
    /// <summary>The Canvas object; UI goes under it.</summary>
    public GameObject UI;
    public Canvas Canvas;
    public ModalController Modals;
}

/// <summary>
/// Builder helpers shared by the scene builders: plain objects, UI, sound, prefabs and the modals
/// several scenes reuse. Art and sound are blank placeholders.
/// </summary>
public static class Kit
{
    static GameObject prefabs;

    /// <summary>How many scenes Basics has built; the host watches it to tell a frame that loaded a scene.</summary>
    public static int Loads;

    /// <summary>A new active object, under parent if given, at a world position if given.</summary>
    public static GameObject Obj(string name, GameObject parent = null, Vector3? position = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        if (position.HasValue)
            go.transform.position = position.Value;
        return go;
    }

    /// <summary>A UI object with an enabled Text.</summary>
    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A UI object with an Image.</summary>
    public static Image Image(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Image>();
    }

    /// <summary>A UI object with Image and Button; onClick is added as a listener; label makes a child Text "NAME Text".</summary>
    public static Button Button(string name, GameObject parent, UnityAction onClick, string label = null)
    {
        var b = Image(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
            b.onClick.AddListener(onClick);
        if (label != null)
            Label(name + " Text", b.gameObject, label);
        return b;
    }

    /// <summary>A UI object with a Slider from 0 to 1; onChange listens to its value.</summary>
    public static Slider Slider(string name, GameObject parent, UnityAction<float> onChange)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        s.minValue = 0;
        s.maxValue = 1;
        if (onChange != null)
            s.onValueChanged.AddListener(onChange);
        return s;
    }

    /// <summary>An object with a BoxCollider of that size (placeholder art), optionally a trigger.</summary>
    public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, bool trigger = false)
    {
        var go = Obj(name, parent, position);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>A silent AudioClip of that length.</summary>
    public static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, Math.Max(1, (int)(seconds * 44100)), 1, 44100, false);
    }

    /// <summary>An object with an AudioSource (a one second clip) and a SoundPlayer of that type.</summary>
    public static SoundPlayer Sound(string name, GameObject parent, SoundType type, bool loop = false)
    {
        return Sound<SoundPlayer>(name, parent, type, loop);
    }

    /// <summary>As Sound, with a SoundPlayer subclass such as MusicPlayer.</summary>
    public static T Sound<T>(string name, GameObject parent, SoundType type, bool loop = false) where T : SoundPlayer
    {
        var go = Obj(name, parent);
        var src = go.AddComponent<AudioSource>();
        src.clip = Clip(name, 1f);
        src.loop = loop;
        var sp = go.AddComponent<T>();
        sp._AudioSource = src;
        sp._SoundType = type;
        sp.IsLoop = loop;
        return sp;
    }

    /// <summary>This scene's inactive "Prefabs" root; prefabs are built under it.</summary>
    public static GameObject Prefabs()
    {
        if (prefabs == null)
        {
            prefabs = Obj("Prefabs");
            prefabs.SetActive(false);
        }
        return prefabs;
    }

    /// <summary>
    /// The per-scene objects: SaveController, SceneController with its LoadingSceneBlocker, SoundController
    /// (tag "SoundController"), SceneOnLoadController, EventSystem, main Camera, Canvas with a ModalController.
    /// </summary>
    public static SceneBasics Basics(params string[] tips)
    {
        Loads++;
        var b = new SceneBasics();
        b.Save = Obj("Save Controller").AddComponent<SaveController>();

        var cam = Obj("Main Camera", null, new Vector3(0, 1, -10));
        cam.tag = "MainCamera";
        b.Camera = cam.AddComponent<Camera>();
        Obj("EventSystem").AddComponent<EventSystem>();

        b.Canvas = Obj("Canvas").AddComponent<Canvas>();
        b.UI = b.Canvas.gameObject;
        b.Modals = b.UI.AddComponent<ModalController>();

        var sound = Obj("Sound Controller");
        sound.tag = "SoundController";
        b.Sound = sound.AddComponent<SoundController>();
        b.Sound._SaveController = b.Save;
        b.Sound.AutoSearch = true;

        b.Loading = Obj("Loading Blocker", b.UI).AddComponent<LoadingSceneBlocker>();
        b.Loading.Content = Image("Loading", b.Loading.gameObject).gameObject;
        b.Loading.TipTextUI = Label("Tip", b.Loading.Content);
        b.Loading.TipsList.AddRange(tips.Length > 0 ? tips : new[] {
            "Tip: eat fast, the timer does not wait.",
            "Tip: gems buy hats and upgrades.",
            "Tip: watch the sky for rockets and birds." });

        b.Scene = Obj("Scene Controller").AddComponent<SceneController>();
        b.Scene.LoadingSceneBlocker = b.Loading;
        b.OnLoad = Obj("Scene On Load Controller").AddComponent<SceneOnLoadController>();
        return b;
    }

    /// <summary>A modal of type T on a UI object under parent, parented to the scene's ModalController, with one content object "NAME Content".</summary>
    public static T Modal<T>(string name, GameObject parent, SceneBasics b) where T : Modal
    {
        var m = Image(name, parent).gameObject.AddComponent<T>();
        m._Canvas = b.Canvas;
        m._ModalController = b.Modals;
        m.ParentController = b.Modals;
        m.VisiblityMode = ModalVisibilityAtStart.Hidden;
        m.ModalContentList.Add(Image(name + " Content", m.gameObject).gameObject);
        return m;
    }

    /// <summary>
    /// The settings modal: sliders "SFX" and "BGM" with labels "SFX Level" and "BGM Level", and the button
    /// "Close Settings" which saves and closes it. Escape closes it without saving.
    /// </summary>
    public static SettingsModal Settings(GameObject parent, SceneBasics b, string name = "Settings Modal")
    {
        var m = Modal<SettingsModal>(name, parent, b);
        var content = m.ModalContentList[0];
        m._SaveController = b.Save;
        m._SoundController = b.Sound;
        Label("Settings Title", content, "Settings");
        m.SFXVolumeLevelText = Label("SFX Level", content);
        m.SoundSFXVolumeSlider = Slider("SFX", content, v => m.OnSFXVolumeChange());
        m.BGMVolumLevelText = Label("BGM Level", content);
        m.SoundBGMVolumeSlider = Slider("BGM", content, v => m.OnBGMVolumeChange());
        Button("Close Settings", content, m.Resolve, "Close");
        return m;
    }

    /// <summary>The settings modal as a prefab child modal (ShellName "settings") under Prefabs().</summary>
    public static SettingsModal SettingsPrefab(SceneBasics b)
    {
        var m = Settings(Prefabs(), b);
        m.ShellName = "settings";
        return m;
    }

    /// <summary>
    /// A ConfirmationModal prefab (ShellName "confirmation_modal") under Prefabs(): texts "Confirmation Text",
    /// buttons "Yes" and "No" calling OnConfirmationButtonClick(true/false).
    /// </summary>
    public static ConfirmationModal ConfirmationPrefab(SceneBasics b)
    {
        var m = Modal<ConfirmationModal>("Confirmation Modal", Prefabs(), b);
        m.ShellName = "confirmation_modal";
        var content = m.ModalContentList[0];
        m.DialogueText = Label("Confirmation Text", content);
        m.ConfirmText = Label("Yes Text", Button("Yes", content, () => m.OnConfirmationButtonClick(true)).gameObject, "Yes");
        m.RejectText = Label("No Text", Button("No", content, () => m.OnConfirmationButtonClick(false)).gameObject, "No");
        return m;
    }

    /// <summary>
    /// A DialogueModal in the scene: texts "Dialogue Title" and "Dialogue Text", its confirm button "OK"
    /// (label text "OK Text", set by the game) resolves it.
    /// </summary>
    public static DialogueModal Dialogue(SceneBasics b, string name = "Dialogue Modal")
    {
        var m = Modal<DialogueModal>(name, b.UI, b);
        var content = m.ModalContentList[0];
        m.DialogueTitleUI = Label("Dialogue Title", content);
        m.DialogueText = Label("Dialogue Text", content);
        m.ConfirmText = Label("OK Text", Button("OK", content, m.Resolve).gameObject, "OK");
        return m;
    }

    /// <summary>
    /// An Ads on object "Ads" under parent, reporting to parentController, with its blocker (type blockerType,
    /// default AdLoadingBlocker) under the canvas: hidden "Ad Content" with "Ad Description", "Ad Timer" and
    /// button "Cancel Ad" (Ads.OnAdCancel). A slave Ads starts from the blocker's ControllerChildDependenciesOnReady.
    /// </summary>
    public static Ads Ads(GameObject parent, SceneBasics b, ShellGameObject parentController, AdType type,
        bool showAtStart = false, bool slave = true, Type blockerType = null)
    {
        var ads = Obj("Ads", parent).AddComponent<Ads>();
        ads._AdType = type;
        ads.showAdAtStart = showAtStart;
        ads.IsSlave = slave;
        ads.ParentController = parentController;

        var blocker = (AdLoadingBlocker)Obj("Ad Blocker", b.UI).AddComponent(blockerType ?? typeof(AdLoadingBlocker));
        blocker.Content = Image("Ad Content", blocker.gameObject).gameObject;
        blocker.DescriptionUI = Label("Ad Description", blocker.Content);
        blocker.CancelAdButtonTimer = Label("Ad Timer", blocker.Content);
        blocker.CancelAdButton = Button("Cancel Ad", blocker.Content, ads.OnAdCancel, "Cancel");
        blocker.Content.SetActive(false);
        ads.AdLoadingBlocker = blocker;
        if (slave)
            blocker.ControllerChildDependenciesOnReady.AddListener(ads.ManualStart);
        return ads;
    }
}
