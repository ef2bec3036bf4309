/*
 * Creates count bird poop objects from Prefab and pools them. Each gets this pooler and the
 * gameplay controller, then registers with that parent.
 */
using UnityEngine;

public class BirdPoopObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            BirdPoop p = go.GetComponent<BirdPoop>();

            p.ParentController = _GameplayController;
            p._BirdPoopObjectPooler = this;
            p.RegisterAsChildOfParent(p);
        }
    }
}
