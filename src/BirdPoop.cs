/*
 * Dropped poop that returns to its pool Timeout seconds after landing on a Tower-tagged object. A
 * Player-tagged trigger makes it return at once and report the touch to its parent.
 */
using UnityEngine;

public class BirdPoop : ShellGameObject
{
    #region public props
    public BirdPoopObjectPooler _BirdPoopObjectPooler;
    public float Timeout = 10f;
    #endregion

    #region private methods
    protected void OnTimeout()
    {
        // Cancelling first stops any timer that a landing started when a player touch calls this
        // directly.
        CancelInvoke("OnTimeout");
        _BirdPoopObjectPooler.AddObjectToPool(this.gameObject);
    }
    #endregion

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.CompareTag("Tower"))
        {
            // Each Tower collision schedules another timeout; the CancelInvoke in OnTimeout clears
            // all of them.
            Invoke("OnTimeout", Timeout);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            OnTimeout();
            sendMessageToParent<OnPlayerTouchPoopEvent<BirdPoop>, EventFilter>(new OnPlayerTouchPoopEvent<BirdPoop>(this));

        }
    }
}
