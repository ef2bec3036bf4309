/*
 * Keeps inactive instances of Prefab in a FIFO queue and can fill it with InitCount copies in
 * Awake. RequestObject refills the queue by InitCount when it is empty and activates the object it
 * hands out. AddObjectToPool flags an object as pooled, runs its pool hook and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour {

    public GameObject Prefab;
    public bool PreInit;

    public int InitCount = 10;
    public Queue<GameObject> IdleObjectListQueue = new Queue<GameObject>();

    virtual protected void Awake()
    {
        if (PreInit)
            PreInstansiate(InitCount);
    }

    virtual protected void PreInstansiate(int count)
    {
        for(int i=0; i<count; i++)
        {
            GameObject g = GameObject.Instantiate(Prefab);
            AddObjectToPool(g);
        }
    }

    virtual public GameObject RequestObject(bool setActive = true)
    {
        
        // With InitCount at zero, an empty queue stays empty and Dequeue throws
        // InvalidOperationException.
        if (IdleObjectListQueue.Count == 0)
            PreInstansiate(InitCount);

        GameObject g = IdleObjectListQueue.Dequeue();
        ShellGameObject pooledScr = g.GetComponent<ShellGameObject>();

        g.SetActive(setActive);

        // When setActive is false, the object keeps IsPooled true and gets no OnPoolActivate call.
        if(setActive && pooledScr)
        {
            pooledScr.IsPooled = false;
            pooledScr.OnPoolActivate();
        }

        return g;
    }

    virtual public void AddObjectToPool(GameObject go)
    {
        IdleObjectListQueue.Enqueue(go);
        ShellGameObject pooledScr = go.GetComponent<ShellGameObject>();

        if (pooledScr)
        {
            pooledScr.IsPooled = true;
            pooledScr.OnPoolEvent();
        }            

        go.SetActive(false);
    }
}
