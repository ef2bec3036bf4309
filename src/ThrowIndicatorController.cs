using System.Collections;
using UnityEngine;

/// <summary>
/// Marks where thrown food will land, and goes back to its pool after Timeout seconds.
/// </summary>
public class ThrowIndicatorController : ShellGameObject
{
    public ThrowIndicatorObjectPooler _ThrowIndicatorObjectPooler;
    public float Timeout = 2f;
    public override void OnPoolActivate()
    {
        StartCoroutine(timeoutLogic());
    }
    private IEnumerator timeoutLogic()
    {
        yield return new WaitForSeconds(Timeout);
        _ThrowIndicatorObjectPooler.AddObjectToPool(gameObject);
    }
}
