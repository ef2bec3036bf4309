/*
 * Moves a pooled rocket straight along its forward axis and handles what it touches. A player
 * touching an unmounted rocket is placed on PlayerSeat and parented to the rocket, the parent is
 * told of the mount, and later triggers are then ignored. An unmounted rocket that touches another
 * rocket or an anvil goes back to its pool with an explosion. Both destroy paths first send a game
 * over event when a player is aboard. Each activation takes a fresh trail from the trail pool.
 */
using UnityEngine;

public class Rocket : ShellGameObject
{
    public GameplayController _GameplayController;
    public RocketObjectPooler _RocketObjectPooler;
    public MissleExplosionObjectPooler _MissleExplosionObjectPooler;
    public RocketTrailObjectPooler RocketTrailObjectPooler;
    public GameObject PlayerSeat;
    public GameObject RocketTrailSeat;
    public SoundPlayer RocketSoundEffect;
    public SoundPlayer RocketExplosionEffect;
    public GameObject RocketModel;
    Material targetMaterial;
    public float Speed = 10.0f;
    bool hasPlayerMountedToRocket;
    RocketTrailParticle rocketTrail;
    // Update is called once per frame
    void Update()
    {
        // Speed is in units per second, and scaling by deltaTime keeps it frame-rate independent:
        // 10 at 0.02 s per frame moves 0.2 units.
        this.transform.position += this.transform.forward * Speed * Time.deltaTime;
    }

    public override void OnPoolActivate()
    {
        // The mount flag is reset because pooled rockets are reused and may still hold it from an
        // earlier flight.
        hasPlayerMountedToRocket = false;

        rocketTrail = RocketTrailObjectPooler.RequestObject().GetComponent<RocketTrailParticle>();
        rocketTrail.Play(this);

        if(RocketExplosionEffect)
        {
            RocketSoundEffect.Play(true);
        }
    }

    protected void summonExplosion()
    {
        ShellParticle mep = _MissleExplosionObjectPooler.RequestObject().GetComponent<ShellParticle>();
        mep.transform.position = this.transform.position;
        mep.PlayParticle();

        rocketTrail.Detach();


        RocketSoundEffect.Stop();
        RocketExplosionEffect.Play(true);
    }

    void destroyRocket()
    {
        if (hasPlayerMountedToRocket)
        {
            this.sendMessageToParent<OnGameOverEvent<Rocket>, EventFilter>(new OnGameOverEvent<Rocket>(this));
        }
        
        _RocketObjectPooler.AddObjectToPool(this.gameObject);
        summonExplosion();
        rocketTrail.Detach();
    }

    public void forceDestroyRocket()
    {
        if (hasPlayerMountedToRocket)
        {
            this.sendMessageToParent<OnGameOverEvent<Rocket>, EventFilter>(new OnGameOverEvent<Rocket>(this));
        }

        _RocketObjectPooler.AddObjectToPool(this.gameObject);
        rocketTrail.Detach();
    }

    void OnTriggerEnter(Collider other)
    {
        // Once a player is mounted, triggers are ignored, so this handler cannot destroy a rocket
        // that carries the player.
        if (hasPlayerMountedToRocket)
        {
            return;
        }


        ShellPlayer player = other.gameObject.GetComponent<ShellPlayer>();

        if (player && !player.GetIsPlayerDisabled())
        {
            player.gameObject.transform.position = PlayerSeat.transform.position;
            player.gameObject.transform.forward = PlayerSeat.transform.forward;
            player.gameObject.transform.SetParent(this.transform);

            hasPlayerMountedToRocket = true;
            this.sendMessageToParent<OnPlayerMountRocketEvent<Rocket>, EventFilter>(new OnPlayerMountRocketEvent<Rocket>(this));
            return;
        }

        Rocket otherRocket = other.gameObject.GetComponent<Rocket>();

        if (otherRocket)
        {
            destroyRocket();
            return;
        }

        Anvil anvil = other.gameObject.GetComponent<Anvil>();

        if (anvil)
        {
            destroyRocket();
            return;
        }
    }

    public void SetColor(Color col)
    {
        Renderer render = RocketModel.GetComponent<Renderer>();

        // The search stops once the material is found, and the result is cached in targetMaterial,
        // so later calls skip the search.
        for (int index = 0; index < render.materials.Length && targetMaterial == null; index++)
        {
            Material mat = render.materials[index];

            if (mat.name == "red (Instance)")
            {
                targetMaterial = mat;
            }
        }

        targetMaterial.color = col;
    }
}
