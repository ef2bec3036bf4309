/*
 * Declares the random division launch modes and a launcher. The launcher takes a rocket from its
 * pool, gives it the launcher's own position and facing, and colours it by Level.
 */
using UnityEngine;

public enum RandomDivisionRocketLaunchMode
{
    All, Row, Col, Any, Single
}
public class RocketLauncher : ShellGameObject
{
    public RocketObjectPooler _RocketObjectPooler;
    [Range(0f, 1)]
    public int Level;
    public void LaunchRocket()
    {
        // The pool refills itself when empty, so each call yields a rocket.
        GameObject go = _RocketObjectPooler.RequestObject(true);
        Rocket rocket = go.GetComponent<Rocket>();

        rocket.gameObject.transform.forward = transform.forward;

        rocket.gameObject.transform.position = transform.position;

        // Level 1 gives yellow; 0 or any other value gives red.
        if(Level == 1)
        {
            rocket.SetColor(Color.yellow);
        }
        else
        {
            rocket.SetColor(Color.red);
        }
    }

}
