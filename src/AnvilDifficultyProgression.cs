using UnityEngine;

/// <summary>
/// Drops one hazard at start and another SpawnDelay seconds after each one despawns.
/// </summary>
public class AnvilDifficultyProgression : GameplayDifficultyProgression {
	public AnvilSpawnerController _AnvilSpawnerController;
	public float SpawnDelay = 1f;

	public override void StartBehaviour() {
		base.StartBehaviour();
		_AnvilSpawnerController.SpawnRandomly();
	}

	protected override void listenToParentEvent<T>(T evt) {
		if (evt is OnAnvilDespawnEvent<Anvil>)
			StartCoroutine(spawnDelayedLogic(SpawnDelay, _AnvilSpawnerController.SpawnRandomly));
	}
}
