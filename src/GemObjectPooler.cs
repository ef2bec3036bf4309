/*
 * Creates count gems from Prefab and pools them. Each gets this pooler and the gameplay controller
 * as its shell parent.
 */
using UnityEngine;

public class GemObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;

    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Gem gem = go.GetComponent<Gem>();
            gem._GemObjectPooler = this;
            gem.SetShellGameObjectParent(_GameplayController);

        }
    }
}
