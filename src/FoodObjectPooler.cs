/*
 * Pools a mix of foods rather than one prefab: each refill clones every FoodList entry, and each
 * request hands out a random idle clone. The pooler keeps its own idle list, so an object leaves
 * the list when requested and returns through AddObjectToPool, which marks it pooled and
 * deactivates it. Each clone is wired to this pooler, the gameplay controller and the collect
 * particle pooler.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodObjectPooler : ObjectPooler
{
    public GameplayController _GameplayController;

    public OnCollectFoodParticleObjectPooler OnCollectFoodObjectPooler;

    public List<Food> FoodList;

    //only for the food!
    List<GameObject> IdleObjectList = new List<GameObject>();

    protected override void PreInstansiate(int count)
    {
        for (int index = 0; index < count; index++)
        {
            // Each outer pass adds one clone of every FoodList entry, so count 3 with 4 foods
            // makes 12 objects.
            for(int foodIndex = 0; foodIndex < FoodList.Count; foodIndex++)
            {
                var go = FoodList[foodIndex].gameObject;
                var clone = GameObject.Instantiate(go);

                AddObjectToPool(clone);

                Food f = clone.GetComponent<Food>();
                f._FoodObjectPooler = this;
                f.ParentController = _GameplayController;
                f.OnFoodCollectParticleObjectPooler = OnCollectFoodObjectPooler;
                f.RegisterAsChildOfParent(f);
            }
            
        }
    }

    public override GameObject RequestObject(bool setActive = true)
    {
        if (IdleObjectList.Count == 0)
        {
            // An empty idle list is refilled with InitCount passes before the random pick.
            PreInstansiate(InitCount);
        }

        GameObject requestedObject = IdleObjectList[UnityEngine.Random.Range(0, IdleObjectList.Count)];
        ShellGameObject sso = requestedObject.GetComponent<ShellGameObject>();

        requestedObject.SetActive(setActive);

        // When setActive is false, the object stays marked as pooled and gets no activation call.
        if (setActive)
        {
            if (sso)
            {
                sso.IsPooled = false;
                sso.OnPoolActivate();
            }
        }

        IdleObjectList.Remove(requestedObject);

        return requestedObject;
    }

    public override void AddObjectToPool(GameObject go)
    {
        IdleObjectList.Add(go);

        ShellGameObject sso = go.GetComponent<ShellGameObject>();

        if (sso)
        {
            sso.IsPooled = true;
            sso.OnPoolEvent();
        }
        go.SetActive(false);
    }

}
