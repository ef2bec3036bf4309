using UnityEngine;

/// <summary>
/// Spawns a bug at start and, after each bug dies, maybe another one SpawnDelay seconds later.
/// </summary>
public class BugDifficultyProgression : GameplayDifficultyProgression {
	public BugSpawnerController _BugSpawnerController;
	public float SpawnDelay = 3f;

	public override void StartBehaviour() {
		base.StartBehaviour();
		_BugSpawnerController.SpawnRandomly();
	}

	protected override void listenToParentEvent<T>(T evt) {
		if (evt is OnBugDiedEvent<Bug>)
			_BugSpawnerController.SpawnRandomlyDelayed(getDelay(SpawnDelay));
	}
}
