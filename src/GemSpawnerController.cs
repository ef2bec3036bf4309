/*
 * Spawns one gem by picking a random division and then a random spawner in it. Each division is
 * equally likely, whatever its spawner count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GemSpawnerController : ShellGameObject
{
    public List<GemSpawnerDivision> GemDivisionList;

    public void SpawnRandomlyGem()
    {
        int index = UnityEngine.Random.Range(0, GemDivisionList.Count);
        GemSpawnerDivision gemDivision = GemDivisionList[index];

        index = UnityEngine.Random.Range(0, gemDivision.GemSpawnerList.Count);
        gemDivision.GemSpawnerList[index].Spawn();
    }
}
