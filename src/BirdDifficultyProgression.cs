using UnityEngine;

/// <summary>
/// Sends one bird at start and another SpawnDelay seconds after each one despawns.
/// </summary>
public class BirdDifficultyProgression : GameplayDifficultyProgression {
	public BirdSpawnerController _BirdSpawnerController;
	public float SpawnDelay = 1f;

	public override void StartBehaviour() {
		base.StartBehaviour();
		_BirdSpawnerController.SpawnRandomly();
	}

	protected override void listenToParentEvent<T>(T evt) {
		if (evt is OnBirdDespawnEvent<Bird>)
			StartCoroutine(spawnDelayedLogic(SpawnDelay, _BirdSpawnerController.SpawnRandomly));
	}
}
