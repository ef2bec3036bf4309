/*
 * Creates count bugs from Prefab and pools each one. Each gets this pooler and the gameplay
 * controller as parent, then registers there.
 */
using UnityEngine;

public class BugObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Bug b = go.GetComponent<Bug>();
            b._BugObjectPooler = this;
            b.ParentController = _GameplayController;
            b.RegisterAsChildOfParent(b);
        }
    }
}
