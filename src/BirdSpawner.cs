/*
 * Takes a bird from its pool and places it at this spawner, facing the spawner's forward
 * direction, which the bird then flies along.
 */
using UnityEngine;

public class BirdSpawner : ShellGameObject
{
    #region public props
    public BirdObjectPooler _BirdObjectPooler;
    #endregion

    #region public methods
    public void Spawn()
    {
        Bird bird = _BirdObjectPooler.RequestObject(true).GetComponent<Bird>();
        bird.transform.position = this.transform.position;
        bird.transform.forward = this.transform.forward;
    }
    #endregion
}
