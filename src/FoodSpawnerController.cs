using System.Collections.Generic;
using UnityEngine;

public class FoodSpawnerController : ShellGameObject
{
    public FoodObjectPooler _FoodObjectPooler;
    public List<Transform> FoodSpawnPointList;

    #region public methods
    /// <summary>
    /// Each spawn point is equally likely; an empty list makes the indexer throw.
    /// </summary>
    public void SpawnRandomlyFood()
    {
        int index = UnityEngine.Random.Range(0, FoodSpawnPointList.Count);
        _FoodObjectPooler.RequestObject(true).transform.position = FoodSpawnPointList[index].position;
    }

    #endregion
}
