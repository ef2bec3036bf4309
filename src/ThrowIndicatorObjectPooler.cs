/*
 * Creates count throw indicator controllers from Prefab and pools them, giving each a reference
 * back to this pooler.
 */
using UnityEngine;

public class ThrowIndicatorObjectPooler : ObjectPooler
{
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            ThrowIndicatorController t = go.GetComponent<ThrowIndicatorController>();
            t._ThrowIndicatorObjectPooler = this;
        }
    }
}
