/*
 * Plays a set of particle systems once and returns the object to its pool after the longest
 * duration plus two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShellParticle : ShellGameObject 
{
    [HideInInspector] public ObjectPooler _ObjectPooler;


    public List<ParticleSystem> ParticleSystemList = new List<ParticleSystem>();

    public virtual void PlayParticle()
    {
        float InitMaxDuration = 0; 
        foreach(ParticleSystem p in ParticleSystemList)
        {
            var pMain = p.main;
            pMain.loop = true;
           
            p.Play();

            if (InitMaxDuration < p.main.duration)
                InitMaxDuration = p.main.duration;
        }

        // poll turns looping off before its first yield, so each system finishes its current
        // cycle; with durations of 1.5 and 3, the object returns to the pool after 5 s.
        StartCoroutine(poll(InitMaxDuration + 2));
    }

    virtual protected IEnumerator poll(float dur)
    {
        foreach (ParticleSystem p in ParticleSystemList)
        {
            var pMain = p.main;
            pMain.loop = false;
        }

        yield return new WaitForSeconds(dur);
        _ObjectPooler.AddObjectToPool(gameObject);
    }
}
