/*
 * Fires rockets from a list of launchers treated as two rows. The first half of the list is the
 * upper row and the second half the lower row, and a column pairs index i with half + i. Start
 * only logs an error when fewer than 12 launchers are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;




public class RocketControllerDivision : MonoBehaviour
{
    public List<RocketLauncher> RocketLauncherList;


    void Start()
    {
        if(RocketLauncherList.Count < 12)
        {
            Debug.LogError("Rocket launcher list cannot be less than 12! " + RocketLauncherList.Count);
        }
    }
   
    public void FireColumn(int index)
    {
        FireIndividual(index);
        // Count / 2 is already integer division. With 12 launchers half is 6, so FireColumn(2)
        // fires 2 and 8.
        FireIndividual(Mathf.FloorToInt(RocketLauncherList.Count / 2) + index);
    }
    public void FireRow(int index)
    {

        // Only 0 selects the upper half. Any other value fires the lower half.
        bool isUpperHalf = index == 0 ? true : false;

        int half = Mathf.FloorToInt(RocketLauncherList.Count / 2);

        if (isUpperHalf)
        {
            for (int i = 0; i < half; i++)
            {
                FireIndividual(i);
            }
        }
        else
        {
            for (int i = half; i < RocketLauncherList.Count; i++)
            {
                FireIndividual(i);
            }
        }
    }

    public void FireAll()
    {
        // One launcher chosen at random is skipped, so with 12 launchers, 11 fire.
        int r = UnityEngine.Random.Range(0, RocketLauncherList.Count);

        for (int i = 0; i < RocketLauncherList.Count; i++)
        {
            if (r == i)
            {

                continue;
            }

            FireIndividual(i);
        }
    }

    public void FireIndividual(int index)
    {
        // Out-of-range indexes go to the nearest end. With 12 launchers, -1 becomes 0 and 20
        // becomes 11.
        index = Mathf.Clamp(index, 0, RocketLauncherList.Count - 1);
        RocketLauncherList[index].LaunchRocket();
    }
}
