/*
 * Creates count food collect particles from Prefab and pools them, giving each a reference back to
 * this pooler.
 */
using UnityEngine;

public class OnCollectFoodParticleObjectPooler : ObjectPooler
{
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);
            ShellParticle sp = go.GetComponent<ShellParticle>();
            sp._ObjectPooler = this;
        }
    }
}
