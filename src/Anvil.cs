/*
 * Drives a pooled falling block. Each activation resets its state, turns it to a random yaw and
 * lets it fall straight down. A timer then returns it to DropperObjectPooler and sends a despawn
 * event. Trigger contacts decide what happens: touching a player while falling ends the game,
 * landing on the tower or on a landed anvil stops it, and a rocket despawns it at once.
 */
using UnityEngine;

public class Anvil : ShellGameObject
{
    public ObjectPooler DropperObjectPooler;
    public SoundPlayer DropSFXSoundPlayer;

    public float Timeout = 10f;

    public bool HasHitTheGround;

    bool hasFoodSquashed, squashedFoodAlreadyRepositioned;
    GameObject foodSquashed;

    public override void OnPoolActivate() {
        // Despawn timer. OnPoolEvent and the clear-all handler cancel it.
        Invoke("anvilTimeout", Timeout);
        HasHitTheGround = false;
        squashedFoodAlreadyRepositioned = hasFoodSquashed = false;

        Vector3 targetEuler = transform.eulerAngles;
        targetEuler.y = Random.Range(0, 360);
        transform.eulerAngles = targetEuler;

        var rig = GetComponent<Rigidbody>();
        rig.constraints = RigidbodyConstraints.None;
        // Only vertical movement stays free, so the block falls along a straight line without
        // tipping or turning.
        rig.constraints =
            RigidbodyConstraints.FreezePositionX |
            RigidbodyConstraints.FreezePositionZ |
            RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationZ;
        rig.isKinematic = false;
    }

    public override void OnPoolEvent() {
        CancelInvoke("anvilTimeout");
    }

    void anvilTimeout() {
        DropperObjectPooler.AddObjectToPool(gameObject);
        sendMessageToParent<OnAnvilDespawnEvent<Anvil>, EventFilter>(new OnAnvilDespawnEvent<Anvil>(this));
    }

    protected override void listenToParentEvent<T>(T evt) {
        if (evt is OnClearAllAnvils<GameplayController>) {
            CancelInvoke("anvilTimeout");
            DropperObjectPooler.AddObjectToPool(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other) {
        var targetPl = other.GetComponent<ShellPlayer>();
        // A player hit counts only while the block is still falling. A landed anvil does no harm
        // to the player.
        if (targetPl && !HasHitTheGround) {
            sendMessageToParent<OnGameOverEvent<Anvil>, EventFilter>(new OnGameOverEvent<Anvil>(this));
            return;
        } else if (other.CompareTag("Tower") || other.CompareTag("Anvil")) {
            if (!HasHitTheGround) {
                var anvil = other.GetComponent<Anvil>();
                // Anvils stack from the tower upward: touching another anvil lands this one only
                // if that anvil has already landed.
                if ((anvil != null && anvil.HasHitTheGround) || other.CompareTag("Tower")) {
                    HasHitTheGround = true;
                    GetComponent<Rigidbody>().isKinematic = true;
                    DropSFXSoundPlayer.Play(true);

                    if (hasFoodSquashed) {

                        // Lifts the squashed food onto the top of the anvil. For example, an anvil
                        // at y 2 with scale y 1 puts the food at y 3.
                        var p = transform.position;
                        var sc = transform.localScale;
                        foodSquashed.transform.position = new Vector3(
                            foodSquashed.transform.position.x, p.y + sc.y, foodSquashed.transform.position.z);
                    }
                }
            }
        } else if (other.CompareTag("Food")) {

            // Food at or above the anvil's centre is ignored, so only food underneath gets
            // squashed.
            if (other.transform.position.y >= transform.position.y) {
                return;
            }

            hasFoodSquashed = true;
            foodSquashed = other.gameObject;
            if (HasHitTheGround) {

                var p = transform.position;
                var sc = transform.localScale;
                foodSquashed.transform.position = new Vector3(
                    foodSquashed.transform.position.x, p.y + sc.y, foodSquashed.transform.position.z);
                
            }
        }

        // Every branch reaches this check except the player hit, which returns early.
        var rocket = other.gameObject.GetComponent<Rocket>();
        if (rocket) {
            anvilTimeout();
        }
    }
}
