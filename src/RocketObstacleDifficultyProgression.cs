using System.Collections;
using UnityEngine;

/// <summary>
/// Fires rockets every FireDelay seconds: single ones under 25 meals, any pattern after.
/// </summary>
public class RocketObstacleDifficultyProgression : GameplayDifficultyProgression {
	public override void StartBehaviour() {
		base.StartBehaviour();
		StartCoroutine(fireLogic());
	}

	IEnumerator fireLogic() {
		RocketLaunchersController launchers = _GameplayController.RocketLauncherController;
		while (true) {
			yield return new WaitForSeconds(getDelay(launchers.FireDelay));
			launchers.FireRandomlyRocketDivision(_GameplayController.GetFoodEatenCount() < 25 ? RandomDivisionRocketLaunchMode.Single : RandomDivisionRocketLaunchMode.Any);
		}
	}
}
