using System.Collections;
using UnityEngine;

/// <summary>
/// Base for hazard progressions; gives them the controller of the round.
/// </summary>
public class GameplayDifficultyProgression : ShellGameObject {
	public GameplayController _GameplayController;

	/// <summary>
	/// Registers as a child of the controller, so the despawn events it forwards reach this.
	/// </summary>
	public virtual void StartBehaviour() {
		SetShellGameObjectParent(_GameplayController);
	}

	/// <summary>
	/// The delay as is under 25 meals, three quarters of it from 25 and half from 50, as the eat
	/// timer shortens.
	/// </summary>
	protected float getDelay(float delay) {
		int count = _GameplayController.GetFoodEatenCount();
		if (count >= 50)
			return delay * 0.5f;
		if (count >= 25)
			return delay * 0.75f;
		return delay;
	}

	/// <summary>
	/// Calls spawn after getDelay(delay) seconds.
	/// </summary>
	protected IEnumerator spawnDelayedLogic(float delay, System.Action spawn) {
		yield return new WaitForSeconds(getDelay(delay));
		spawn();
	}
}
