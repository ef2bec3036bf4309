using UnityEngine;

public enum RandomDivisionRocketLaunchMode
{
    All, Row, Col, Any, Single
}
public class RocketLauncher : ShellGameObject
{
    public RocketObjectPooler _RocketObjectPooler;
    /// <summary>
    /// The attribute limits the inspector value to 0 or 1; only 1 gives yellow rockets, and
    /// everything else gives red.
    /// </summary>
    [Range(0f, 1)]
    public int Level;
    public void LaunchRocket()
    {
        // forceReturn asks the pool for a rocket even when it is exhausted, so each call yields
        // one.
        GameObject go = _RocketObjectPooler.RequestObject(forceReturn: true);
        Rocket rr = go.GetComponent<Rocket>();

        rr.gameObject.transform.forward = transform.forward;

        rr.gameObject.transform.position = transform.position;

        if(Level == 1)
        {
            rr.SetColor(Color.yellow);
        }
        else
        {
            rr.SetColor(Color.red);
        }
    }

}
