/*
 * Creates count rocket trail particles from Prefab and pools them, giving each a reference back to
 * this pooler.
 */
using UnityEngine;

public class RocketTrailObjectPooler : ObjectPooler
{
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            RocketTrailParticle r = go.GetComponent<RocketTrailParticle>();
            r._RocketTrailObjectPooler = this;
        }
    }
}
