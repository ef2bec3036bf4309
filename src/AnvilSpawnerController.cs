/*
 * Picks an AnvilSpawner from a list, by index or uniformly at random, and tells it to spawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnvilSpawnerController : ShellGameObject
{
    public List<AnvilSpawner> AnvilSpawnerList;

    #region public methods
    public void SpawnRandomly()
    {
        // The upper bound is excluded, so the index stays valid for a non-empty list.
        int index = UnityEngine.Random.Range(0, AnvilSpawnerList.Count);
        Spawn(index);
    }

    public void Spawn(int index)
    {
        AnvilSpawnerList[index].Spawn();
    }

    #endregion
}
