/*
 * A pooled trail effect that follows a rocket while attached and plays out after detaching. Play
 * parents it to the rocket's trail seat, sets it to loop with a 2.5 second duration, and starts
 * it. Detach unparents it, switches it to a one-second run without looping, and schedules
 * poolTimeout to return it to the pool after that duration.
 */
using UnityEngine;

public class RocketTrailParticle : ShellGameObject
{
    public ParticleSystem _ParticleSystem;
    public RocketTrailObjectPooler _RocketTrailObjectPooler;
    private bool isAttached;
    private Rocket rocketFollow;

    public override void OnPoolEvent()
    {
        isAttached = false;
    }
    public void Play(Rocket rocket)
    {
        // Stopping first lets the main module's loop and duration be changed, since Unity rejects
        // duration changes while a system is playing.
        _ParticleSystem.Stop();

        if (!_ParticleSystem.isPlaying)
        {
            var main = _ParticleSystem.main;
            main.loop = true;
            main.duration = 2.5f;
        }
        isAttached = true;
        this.transform.SetParent(rocket.RocketTrailSeat.transform);

        // Sits at the seat's origin, turned 180 degrees about the seat's local x axis.
        this.transform.localEulerAngles = new Vector3(180, 0, 0);
        this.transform.localPosition = Vector3.zero;

        rocketFollow = rocket;
        _ParticleSystem.Play();
    }

    private void poolTimeout()
    {
        _RocketTrailObjectPooler.AddObjectToPool(gameObject);
        _ParticleSystem.Stop();
    }
    public void Detach()
    {
        isAttached = false;
        _ParticleSystem.Stop();
        
        var main = _ParticleSystem.main;

        if (!_ParticleSystem.isPlaying)
        {
            main.duration = 1;
            main.loop = false;
        }
        _ParticleSystem.Play();

        transform.localScale = Vector3.one;
        this.transform.SetParent(null);
        // The delay uses the main module's duration, which is 1 second when the branch above ran.
        Invoke("poolTimeout", main.duration);
    }
}
