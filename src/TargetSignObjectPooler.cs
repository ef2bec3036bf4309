/*
 * Creates count target signs from Prefab and pools them, giving each a reference back to this
 * pooler.
 */
using UnityEngine;

public class TargetSignObjectPooler : ObjectPooler
{
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            TargetSign s = go.GetComponent<TargetSign>();
            s._TargetSignObjectPooler = this;
        }
    }
}
