/*
 * Enemy that chases the player with a NavMeshAgent every frame while the agent is on a navmesh. It
 * tells its parent when it touches the player. Damage down to zero or being jumped over sends a
 * died event. A clear event from the parent returns it to the pool silently.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class Bug : ShellGameObject
{
    #region public props
    public NavMeshAgent _NavMeshAgent;
    public BugObjectPooler _BugObjectPooler;
    public float Speed = 8f;
    #endregion

    #region private fields
    GameplayController gameplayController;
    #endregion

    #region lifecycle methods
    void Start()
    {
        // Update reads the player through this, so the parent is expected to be a
        // GameplayController.
        gameplayController = ParentController as GameplayController;
        _NavMeshAgent.speed = Speed;
    }

    void Update()
    {
        // Re-targets every frame so the path follows the moving player.
        if (_NavMeshAgent.isOnNavMesh)
        {
            _NavMeshAgent.SetDestination(gameplayController.Player.transform.position);
        }
    }
    #endregion

    /// <summary>
    /// Empty override: the bug ignores events from its children.
    /// </summary>
    protected override void listenToChildEvent<T>(T evt)
    {
    }

    #region public methods
    public override void takeDamage(int damageValue, bool autoDestroy = false)
    {
        Health -= damageValue;

        // Keeps Health in 0..BaseHealth; for example, 3 health taking 5 damage ends at 0, not -2.
        Health = Mathf.Clamp(Health, 0, BaseHealth);
        // When autoDestroy is set the object is destroyed instead of pooled; the death event is
        // still sent.
        if (isDead() && autoDestroy)
        {
            GameObject.Destroy(this.gameObject);
        }

        // Both paths send the death event, but only the non-destroy path pools the object.
        if (isDead())
        {
            if (!autoDestroy)
                _BugObjectPooler.AddObjectToPool(this.gameObject);

            sendMessageToParent<OnBugDiedEvent<Bug>, EventFilter>(new OnBugDiedEvent<Bug>(this));
        }
    }
    #endregion

    protected override void listenToParentEvent<T>(T evt)
    {
        if(evt is OnBugClearEvent<GameplayController>)
        {
            // On a clear the bug is pooled without any died event.
            _BugObjectPooler.AddObjectToPool(this.gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        ShellPlayer player = other.GetComponent<ShellPlayer>();

        if (player)
        {
            sendMessageToParent<OnPlayerTouchBugEvent<Bug>, EventFilter>(new OnPlayerTouchBugEvent<Bug>(this));
        }
    }

    public void OnJumpedOver()
    {
        // The died event goes out before pooling here; takeDamage pools first.
        sendMessageToParent<OnBugDiedEvent<Bug>, EventFilter>(new OnBugDiedEvent<Bug>(this));
        _BugObjectPooler.AddObjectToPool(this.gameObject);
    }
}
