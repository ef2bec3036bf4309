/*
 * Spawns one falling hazard at this spawner's position, taking an anvil, crate or barrel from its
 * pool. If a downward raycast hits layer 12 within 25 units and at most 65 food have been eaten,
 * it also places a target sign from its pool at the hit point.
 */
using UnityEngine;

public class AnvilSpawner : ShellGameObject
{
    public AnvilObjectPooler _AnvilObjectPooler;

    public CrateObjectPooler _CrateObjectPooler;

    public BarrelObjectPooler _BarrelObjectPooler;

    public TargetSignObjectPooler TargetSignObjectPooler;

    public GameplayController _GameplayController;

    public float SpawnDelay = 0.8f;

    #region public methods

    public void Spawn()
    {
        ShellGameObject gm = null;



        // Integer Range excludes 100, so 55 of 100 values pass here; the else-if rolls again,
        // giving about 55% anvil, 24.75% crate and 20.25% barrel.
        if(UnityEngine.Random.Range(0, 100) >= 45)
        {
            gm = _AnvilObjectPooler.RequestObject(true).GetComponent<Anvil>();
        }

        else if (UnityEngine.Random.Range(0, 100) >= 45)
        {
            gm = _CrateObjectPooler.RequestObject(true).GetComponent<Crate>();
        }

        else
        {
            gm = _BarrelObjectPooler.RequestObject(true).GetComponent<Barrel>();
        }


        gm.transform.position = this.transform.position;


        RaycastHit hit;

        // Only bit 12 is set, so the ray tests layer 12 alone.
        int layer = (1 << 12);

        if (Physics.Raycast(this.transform.position, Vector3.down, out hit, 25, layer))
        {
            // Past 65 eaten food the hazard still drops, but no sign is shown.
            if(_GameplayController.GetFoodEatenCount() <= 65)
            {
                TargetSign targetSign = TargetSignObjectPooler.RequestObject(true).GetComponent<TargetSign>();
                Vector3 v = hit.point;
                // Raised 0.1 so the sign sits just above the hit surface.
                v.y += 0.1f;
                targetSign.gameObject.transform.position = v;
            }    
        }
    }

    #endregion
}
