/*
 * Bird hazard that flies along its forward axis and counts entries into BirdAirspaceBoundary
 * triggers. On the first entry it schedules a poop drop 1 to 5 seconds later. A BirdDespawnerBlock
 * hit after exactly two entries reports the despawn to the parent and returns the bird to its
 * pool. Pool activation resets the flag and the counter and starts the flapping sound. A pool
 * event or a clear-all parent event cancels any pending drop.
 */
using UnityEngine;

public class Bird : ShellGameObject
{
    #region public props
    public BirdObjectPooler _BirdObjectPooler;
		public BirdPoopObjectPooler _BirdPoopObjectPooler;
    public SoundPlayer PoopSoundEffect;
		public SoundPlayer BirdFlappingSoundEffect;

    public bool IsEnteredAirspace;

    public float Speed = 8f;
    #endregion

    #region private props
    /// <summary>
    /// Counts boundary entries since activation; only the values 1 and 2 change behaviour.
    /// </summary>
    int airBoundaryTriggerCount;
    #endregion

    #region PoolableObject
    override public void OnPoolActivate()
    {
        IsEnteredAirspace = false;
        airBoundaryTriggerCount = 0;
				if (BirdFlappingSoundEffect)
				{
						BirdFlappingSoundEffect.Play(false);
					}
    }

    override public void OnPoolEvent()
    {
        // Cancels a pending drop so a pooled bird cannot poop later.
        CancelInvoke("DropPoop");
				if (BirdFlappingSoundEffect)
				{
					BirdFlappingSoundEffect.Stop();
				}
    }
    #endregion

    #region lifecycle methods
    void Update()
    {
        // Scaled by frame time, so Speed is in units per second.
        this.transform.position += this.transform.forward * Speed * Time.deltaTime;
    }
    #endregion

    #region public methods
    public void DespawnBird()
    {
        _BirdObjectPooler.AddObjectToPool(this.gameObject);
    }

    public void SetOnAirspace(bool onAirspace)
    {
        this.IsEnteredAirspace = onAirspace;
    }
    #endregion

    void OnBoundaryTrigger(BirdAirspaceBoundary bounds)
    {
        // Runs right after the first entry flips the flag; it proceeds only if that flip left the
        // bird inside the airspace.
        if (IsEnteredAirspace == false)
        {
            return;
        }

        // The float Range gives a delay between 1 and 5 seconds.
        float random = UnityEngine.Random.Range(1f, 5f);

        Invoke("DropPoop", random);

    }

    public void DropPoop()
    {
        BirdPoop birdPoop = _BirdPoopObjectPooler.RequestObject(true).GetComponent<BirdPoop>();
        birdPoop.transform.position = this.transform.position;
         
        PoopSoundEffect.Play(true);
    }

    protected override void listenToParentEvent<T>(T evt)
    {
        if (evt is OnClearAllBirdsEvent<GameplayController>)
        {
            CancelInvoke("DropPoop");
            _BirdObjectPooler.AddObjectToPool(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        BirdAirspaceBoundary bounds = other.GetComponent<BirdAirspaceBoundary>();
        if (bounds)
        {
            // Each entry flips the flag; because activation sets it false, the first entry marks
            // the bird as inside.
            SetOnAirspace(!IsEnteredAirspace);
            airBoundaryTriggerCount++;

            if(airBoundaryTriggerCount == 1)
            {
                OnBoundaryTrigger(bounds);
            }
        }

        BirdDespawnerBlock despawnblock = other.GetComponent<BirdDespawnerBlock>();
        // Despawn needs exactly two boundary entries; at any other count the block is ignored and
        // the bird keeps flying.
        if (despawnblock && airBoundaryTriggerCount == 2)
        {
            SetOnAirspace(!IsEnteredAirspace);
            // The parent is told before the bird goes back to its pool.
            sendMessageToParent<OnBirdDespawnEvent<Bird>, EventFilter>(new OnBirdDespawnEvent<Bird>(this));
            DespawnBird();
        }
    }
}
