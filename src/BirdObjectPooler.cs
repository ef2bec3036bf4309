/*
 * Creates count birds from Prefab and pools them. Each bird gets a reference back to this pooler,
 * the poop pooler and both sound players, so every bird draws its poop from one shared poop pool.
 */
using UnityEngine;

public class BirdObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;
    public BirdPoopObjectPooler _BirdPoopObjectPooler;

    public SoundPlayer PoopSoundEffect;
    public SoundPlayer BirdFlapSoundEffect;
    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Bird b = go.GetComponent<Bird>();
            b._BirdObjectPooler = this;
            b.ParentController = _GameplayController;
            b._BirdPoopObjectPooler = _BirdPoopObjectPooler;
            b._BirdPoopObjectPooler = _BirdPoopObjectPooler;
            b.PoopSoundEffect = PoopSoundEffect;
            b.BirdFlappingSoundEffect = BirdFlapSoundEffect;
            b.RegisterAsChildOfParent(b);
        }
    }
}
