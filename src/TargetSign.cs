/*
 * Pooled marker that returns itself to its pool Timeout seconds (2 by default) after the pool
 * activates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetSign : ShellGameObject
{
    public TargetSignObjectPooler _TargetSignObjectPooler;
    public float Timeout = 2f;
    public override void OnPoolActivate()
    {
        StartCoroutine(timeoutLogic());
    }
    private IEnumerator timeoutLogic()
    {
        yield return new WaitForSeconds(Timeout);
        _TargetSignObjectPooler.AddObjectToPool(gameObject);
    }
}
