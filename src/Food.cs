using UnityEngine;

/// <summary>
/// Pooled food: eaten, or caught when thrown, as the player touches it; missed when thrown food
/// lands on the tower; lost when it falls into a GameOverTrigger.
/// </summary>
public class Food : ShellGameObject
{
    public FoodObjectPooler _FoodObjectPooler;
    public OnCollectFoodParticleObjectPooler OnFoodCollectParticleObjectPooler;
    public bool IsThrown;

    public override void OnPoolActivate()
    {
        // A reused food must not keep an earlier throw's speed.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public override void OnPoolEvent()
    {
        base.OnPoolEvent();
        IsThrown = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // The bowl of the catch mode is a child of the player, so the player is looked up in the
        // parents too.
        if (other.gameObject.GetComponentInParent<ShellPlayer>())
        {
            ShellParticle particle = OnFoodCollectParticleObjectPooler.RequestObject(true).GetComponent<ShellParticle>();
            particle.transform.position = transform.position;
            particle.PlayParticle();
            if (IsThrown)
                sendToParentAndPool(new OnFoodCatchEvent<Food>(this));
            else
                sendToParentAndPool(new OnFoodCollectEvent<Food>(this));
        }
        else if (IsThrown && other.gameObject.CompareTag("Tower"))
        {
            sendToParentAndPool(new OnFoodCatchFailedEvent<Food>(this));
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<GameOverTrigger>())
            sendToParentAndPool(new OnFoodFellEvent<Food>(this));
    }

    protected override void listenToParentEvent<T>(T evt)
    {
        // The pool's idle list takes duplicates, so food already in it is not added again.
        if (evt is OnFoodClearAllEvent<GameplayController> && !IsPooled)
            _FoodObjectPooler.AddObjectToPool(gameObject);
    }

    void sendToParentAndPool<E>(E evt)
    {
        sendMessageToParent<E, EventFilter>(evt);
        _FoodObjectPooler.AddObjectToPool(gameObject);
    }
}
