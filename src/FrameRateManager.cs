using UnityEngine;

public class FrameRateManager : MonoBehaviour
{
    public int FrameRate;
	// Use this for initialization
	void Start ()
    {
        // Start sets 25 first, then Update replaces it with FrameRate on the next frame and keeps
        // enforcing it.
        Application.targetFrameRate = 25;
        // vSync is turned off so that targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;
        QualitySettings.antiAliasing = 0;
        Time.timeScale = 1;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(Application.targetFrameRate != FrameRate)
        {
            Application.targetFrameRate = FrameRate;
        }
	}
}
