/*
 * Takes a bug from its pool and places it at this spawner with the spawner's facing; it derives
 * from MonoBehaviour directly.
 */
using UnityEngine;

public class BugSpawner : MonoBehaviour
{
    #region public props
    public BugObjectPooler _BugObjectPooler;
    #endregion


    #region public methods
    public void Spawn()
    {
        Bug bug = _BugObjectPooler.RequestObject(true).GetComponent<Bug>();
        bug.transform.position = this.transform.position;
        bug.transform.forward = this.transform.forward;
    }
    #endregion
}
