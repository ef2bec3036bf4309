using UnityEngine;

/// <summary>
/// Base for hazard progressions; gives them the controller of the round.
/// </summary>
public class GameplayDifficultyProgression : ShellGameObject {
	public GameplayController _GameplayController;
}
