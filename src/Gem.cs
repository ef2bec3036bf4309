/*
 * Lets a pooled gem be collected, cleared or expire. OnPoolActivate schedules a timeout after
 * GemTimeout seconds. Collection and clear-all events return the gem to the pool early, and the
 * pending timeout is cancelled.
 */
using UnityEngine;

public class Gem : ShellGameObject {
	public GemObjectPooler _GemObjectPooler;
	public float GemTimeout = 8f;
	public override void OnPoolActivate( ) {
		Invoke( "timeout", GemTimeout );
	}
	/// <summary>
	/// Cancelling first means an early return cannot fire a stale timeout after reuse.
	/// </summary>
	private void timeout( ) {
		CancelInvoke( "timeout" );
		_GemObjectPooler.AddObjectToPool( gameObject );
	}
	private void OnTriggerEnter( Collider other ) {
		ShellPlayer sp = other.GetComponent<ShellPlayer>( );
		if ( sp ) {
			sendMessageToParent<OnGemCollectedEvent<Gem>, EventFilter>( new OnGemCollectedEvent<Gem>( this ) );
			timeout( );
		}
	}
	protected override void listenToParentEvent<T>( T evt ) {
		if ( evt is OnGemClearAllEvent<GameplayController> )
			timeout( );
	}
}
