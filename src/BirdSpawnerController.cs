/*
 * Spawns a bird from one spawner chosen uniformly at random; Range excludes the count, which keeps
 * the index in bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdSpawnerController : ShellGameObject 
{
    public List<BirdSpawner> BirdSpawnerList;

    #region public methods
    public void SpawnRandomly()
    {
        int index = UnityEngine.Random.Range(0, BirdSpawnerList.Count);
        BirdSpawnerList[index].Spawn();
    }

    #endregion
}
