/*
 * Creates count rockets from Prefab and pools them. Each rocket gets the gameplay controller, this
 * pooler, the explosion and trail poolers and both sound players, so it can fetch a trail and an
 * explosion and later return itself here.
 */
using UnityEngine;

public class RocketObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;
    public MissleExplosionObjectPooler _MissleExplosionObjectPooler;
    public RocketTrailObjectPooler RocketTrailObjectPooler;
    public SoundPlayer RocketSoundEffect;
    public SoundPlayer RocketExplosionEffect;

    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            var go = GameObject.Instantiate(Prefab);
            AddObjectToPool(go);

            Rocket r = go.GetComponent<Rocket>();
            r._GameplayController = _GameplayController;
            r._RocketObjectPooler = this;
            r._MissleExplosionObjectPooler = _MissleExplosionObjectPooler;
            r.ParentController = _GameplayController;
            r.RegisterAsChildOfParent(_GameplayController);
            r.RocketTrailObjectPooler = this.RocketTrailObjectPooler;
            r.RocketSoundEffect = RocketSoundEffect;
            r.RocketExplosionEffect = RocketExplosionEffect;
        }
    }
}
