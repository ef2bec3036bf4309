/*
 * Creates count barrels from Prefab and pools each one. Each gets the gameplay controller, this
 * pooler as its dropper pool and the barrel drop sound, then registers with its parent.
 */
using UnityEngine;

public class BarrelObjectPooler : ObjectPooler
{
    public SoundPlayer BarrelDropSound;
    public GameplayController _GameplayController;
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Barrel b = go.GetComponent<Barrel>();
            b.ParentController = _GameplayController;
            b.DropperObjectPooler = this;
            b.DropSFXSoundPlayer = BarrelDropSound;
            b.RegisterAsChildOfParent(b);
        }
    }
}
