/*
 * Shows or hides every hat in HatList whose identifier matches the given one and leaves hats with
 * other identifiers unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class HatController : MonoBehaviour
{
    public List<Hat> HatList;

    public void ActivateHat(HatIdentifier hatID, bool isActive = true)
    {
        for(int index = 0; index < HatList.Count; index++)
        {
            if(HatList[index].HatId == hatID)
            {
                HatList[index].gameObject.SetActive(isActive);
            }
        }
    }

}
