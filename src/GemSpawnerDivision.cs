/*
 * Groups one division's gem spawners and spawns at a given index. On start it logs an error unless
 * there are 7 or 4 spawners.
 */
using System.Collections.Generic;
using UnityEngine;

public class GemSpawnerDivision : ShellGameObject
{
    public List<GemSpawner> GemSpawnerList;

	// Use this for initialization
	void Start ()
    {
        if(GemSpawnerList.Count != 7 && GemSpawnerList.Count != 4)
        {
            Debug.LogError("Gem spawner count must be at 7");
        }
	}

    public void SpawnGemAt(int index)
    {
        GemSpawnerList[index].Spawn();
    }
}
