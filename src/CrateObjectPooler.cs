/*
 * Creates count crates from Prefab and pools each one. Each gets the gameplay controller, this
 * pooler as its dropper pool and the crate drop sound, then registers with its parent.
 */
using UnityEngine;

public class CrateObjectPooler : ObjectPooler
{
    public SoundPlayer CrateDropSound;
    public GameplayController _GameplayController;
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Crate c = go.GetComponent<Crate>();
            c.ParentController = _GameplayController;
            c.DropperObjectPooler = this;
            c.DropSFXSoundPlayer = CrateDropSound;
            c.RegisterAsChildOfParent(c);
        }
    }
}
