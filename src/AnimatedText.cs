/*
 * Wraps a UI Text together with a legacy Animation component on the same object. It offers play
 * and stop controls and the length of a named clip. Awake fills the inherited text reference and
 * the saved text before anything else relies on them.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text), typeof(Animation))]
public class AnimatedText : ShellText
{
    public string TargetAnimationClipName;

    [HideInInspector]
    public Animation _Animation;

    protected override void Awake()
    {
        textUI = GetComponent<Text>();
        _Animation = GetComponent<Animation>();
        OldText = textUI.text;
    }

    public void PlayAnimation()
    {
        _Animation.Play();
    }

    public void StopAnimation()
    {
        _Animation.Stop();
    }

    public void ResetAnimation()
    {
        _Animation.Stop();
    }

    public float GetAnimationTime()
    {
        if(TargetAnimationClipName.Length == 0)
        {
            Debug.LogError("TargetAnimationClipName is not set and you're retriving animation time!");
        }

        return _Animation.GetClip(TargetAnimationClipName).length;
    }
}
