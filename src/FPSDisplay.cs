using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/**
 * Shows the FPS from Unity on the screen
 * */
public class FPSDisplay : MonoBehaviour
{
	float deltaTime;

	public Text FPSDisplayText;


	void Update()
	{
		// Moves 10% of the way to each new frame time, smoothing the readout; e.g. from 0.040 and
		// a 0.020 frame it becomes 0.038.
		this.deltaTime += (Time.deltaTime - this.deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		// At first deltaTime is 0, so fps is infinite until Update has run.
		float fps = 1.0f / this.deltaTime;
		FPSDisplayText.text = Mathf.RoundToInt(fps) + " fps.";
	}
}
