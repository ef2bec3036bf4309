using UnityEngine;

/**
 * A way to abstract away Unity <Animator> for fast hooking.
 * */
public class AnimatorController : ShellGameObject
{
    public Animator _Animator;

    public void SetBool(string id, bool val)
    {
        _Animator.SetBool(id, val);
    }

    /// <summary>
    /// Returns the length of the state playing now on the layer, not the state a transition is
    /// heading to.
    /// </summary>
    public float GetCurrentAnimationLength(int layer = 0)
    {
        return _Animator.GetCurrentAnimatorStateInfo(layer).length;
    }
}
