/*
 * Places a gem taken from the pool at this spawner's position.
 */
using UnityEngine;

public class GemSpawner : MonoBehaviour {
	public GemObjectPooler _GemObjectPooler;
	public void Spawn( ) {
		Gem gem = _GemObjectPooler.RequestObject( true ).GetComponent<Gem>( );
		gem.gameObject.transform.position = transform.position;
	}

}
