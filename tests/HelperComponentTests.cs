/*
 * Drives five helper components, each added to a fresh object, by setting host input or calling
 * their methods, then advancing the engine one frame with Engine.Step or by seconds with
 * Engine.Run. Mouse and Touch set the pointer state and then step once, so each call is exactly
 * one frame of input. Event listeners collect into plain lists that the assertions read
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The effect and input helpers with logic of their own, each on a bare object run by the engine.
/// </summary>
public class HelperComponentTests : GameTest
{
    static void Mouse(float x, float y, bool held)
    {
        Input.SetMouse(new Vector3(x, y), held);
        Engine.Step();
    }

    static void Touch(float x, float y, TouchPhase phase)
    {
        Input.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
        Engine.Step();
    }

    [Fact]
    public void TouchGuestureTapsOnPressSwipesOnDragAndIgnoresTinyMovesAndUI()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var touch = new GameObject("Touch").AddComponent<TouchGuesture>();
        var taps = new List<TouchData>();
        var swipes = new List<SwipeData>();
        touch.OnTapEvent.AddListener(taps.Add);
        touch.OnSwipeDone.AddListener(swipes.Add);

        // Trace: the press at 0,0 taps, and the release at 10,10 swipes 14.142 (the root of 200)
        // at 45 degrees; the touch from 5,5 to 5,-5 taps and swipes straight down, 270; the press
        // moved only 0.3 taps but gives no swipe; the last press is over a UI object and adds
        // nothing, leaving three taps and two swipes.
        Mouse(0, 0, true);
        Mouse(10, 10, false);
        Touch(5, 5, TouchPhase.Began);
        Touch(5, -5, TouchPhase.Ended);
        Mouse(0, 0, true);
        Mouse(0.3f, 0, false);
        EventSystem.PointerOver = touch.gameObject;
        Mouse(0, 0, true);

        Assert.Equal(3, taps.Count);
        Assert.Equal(new[] { 45f, 270f }, swipes.Select(s => (float)System.Math.Round(s.SwipeAngle)));
        Assert.Equal(14.142f, swipes[0].SwipeDist, 3);
        Assert.Equal(new Vector3(10, 10), swipes[0].TouchEndPos);
        NoExceptions();
    }

    [Fact]
    public void BorderExpanderGrowsToStartScaleShrinksToZeroAndIgnoresCallsWhileRunning()
    {
        var image = new GameObject("Border").AddComponent<Image>();
        image.transform.localScale = new Vector3(2, 3, 1);
        var border = new GameObject("Expander").AddComponent<BorderExpander>();
        border.BorderImage = image;
        border.Speed = 45;
        // The first frame keeps y and z but collapses x to 0, while 2 is remembered as the size
        // Grow returns to.
        Engine.Step();
        Assert.Equal(new Vector3(0, 3, 1), image.transform.localScale);

        // Shrink is called while Grow is still running and is dropped, so after a second x is back
        // at 2, not 0.
        border.Grow();
        border.Shrink();
        Engine.Run(1);
        Assert.Equal(new Vector3(2, 3, 1), image.transform.localScale);

        border.Shrink();
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 3, 1), image.transform.localScale);
        NoExceptions();
    }

    [Fact]
    public void CameraShakerShakesThenEndsOnThePivot()
    {
        var pivot = new GameObject("Pivot");
        pivot.transform.position = new Vector3(1, 2, 3);
        var shaker = new GameObject("Camera").AddComponent<CameraShaker>();
        shaker.Pivot = pivot;
        shaker.transform.position = pivot.transform.position;

        shaker.Shake(Vector3.up, 0.5f, 0.5f);
        Engine.Run(0.5f);
        Assert.NotEqual(pivot.transform.position, shaker.transform.position);
        Engine.Run(1);
        Assert.Equal(pivot.transform.position, shaker.transform.position);
        NoExceptions();
    }

    [Fact]
    public void ShellSliderSetsTheRatioAndItsColour()
    {
        var go = new GameObject("Slider");
        var slider = go.AddComponent<ShellSlider>();
        slider._Slider = go.GetComponent<Slider>();
        slider.ColorizedImageComponent = new GameObject("Fill").AddComponent<Image>();
        Engine.Step();

        // 30 of 120 gives a ratio of 0.25; the expected colour puts 1 - 0.25 in red and 0.25 in
        // green.
        slider.SetValue(30, 120);

        Assert.Equal(0.25f, slider._Slider.value);
        Assert.Equal(new Color(0.75f, 0.25f, 0), slider.ColorizedImageComponent.color);
        NoExceptions();
    }

    [Fact]
    public void ShellTextClearsAndRestoresItsFirstText()
    {
        var go = new GameObject("Label");
        var text = go.AddComponent<Text>();
        text.text = "Score";
        var shell = go.AddComponent<ShellText>();
        Engine.Step();

        // RestoreText() brings back the text seen at start, Score, not the later 12; RestoreText
        // with an argument shows that argument instead.
        shell.SetText("12");
        shell.ClearText();
        Assert.Equal("", text.text);
        Assert.False(text.enabled);

        shell.RestoreText();
        Assert.Equal("Score", text.text);
        Assert.True(text.enabled);
        shell.RestoreText("7");
        Assert.Equal("7", text.text);
    }
}
