/*
 * Spawns a bug from a chosen or random spawner. The delayed variant waits in a coroutine and then
 * spawns only on a roughly even chance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BugSpawnerController : MonoBehaviour
{
    public List<BugSpawner> BugSpawnerList;

    #region public methods
    public void Spawn(int index)
    {
        BugSpawnerList[index].Spawn();
    }

    public void SpawnRandomly()
    {
        int index = UnityEngine.Random.Range(0, BugSpawnerList.Count);
        Spawn(index);
    }

    public void SpawnRandomlyDelayed(float delayTime)
    {
        // Each call starts its own coroutine, so several delayed spawns can be pending at once.
        StartCoroutine(delayedSpawnLogic(delayTime));
    }


    IEnumerator delayedSpawnLogic(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        // Integer Range gives 0..99, so 0..50 pass: 51 of 100, slightly over half.
        if(UnityEngine.Random.Range(0,100) <= 50)
        {
            SpawnRandomly();
        }

    }


    #endregion
}
