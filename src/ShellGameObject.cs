using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Base for every shell component: singleton handling, parent and child messaging, channel
/// broadcast and health.
/// </summary>
public class ShellGameObject : MonoBehaviour
{
    public string ShellName;
    public ShellGameObject ParentController;

    [Tooltip("Setting this to true will make the component persistent throughout the application runtime. Make sure the required callback filter in the broadcastChannel is implemented. If the broadcastChannel is overridden, re-implement the singleton callback.")]
    public bool IsSingleton;
    /// <summary>
    /// Makes sure the logic inside happens only once.
    /// </summary>
    [HideInInspector]
    public bool IsSingletonAlreadyStarted;
    [HideInInspector]
    public bool IsPooled;
    [HideInInspector]
    public bool IsSingletonDestroyed;

    /// <summary>
    /// Set only in OnDestroy, so subclasses can check it and skip work after destruction.
    /// </summary>
    protected bool objectHasBeenDestroyed = false;


    public int Health = 100;
    public int BaseHealth = 100;

    /// <summary>
    /// Filled by registerChild, which does not check for duplicates, so a child registered twice
    /// receives each message twice.
    /// </summary>
    protected List<ShellGameObject> childList = new List<ShellGameObject>();


    public virtual void ManualStart(){}

    /// <summary>
    /// Removes duplicate singleton that has same type based on order.
    /// This means that it will keep the first singleton found in the heirarchy.
    /// It will destroy all singletons that has duplicate GENERIC Type. You cannot destroy third party script singletons with this. 
    /// </summary>
    /// <returns></returns>
    protected bool removeDuplicateSingletonsOfType()
    {
        //If singleton already started, destroy the duplicate! singleton! :)
        var singletonExists = singletonOfTypeExistsCheck(this.GetType());
        // Another instance counts as a duplicate only after it has started as a singleton.
        // Instances that have not started yet are ignored.
        if (this.IsSingleton && singletonExists)
        {
            // If this is the only ShellGameObject on its GameObject, the whole object is
            // destroyed. Otherwise only this component goes, and its siblings survive.
            var length = this.gameObject.GetComponents<ShellGameObject>().Length;
            if(length - 1 <= 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Destroy(this);                
            }
            // Destroy takes effect at the end of the frame, so this flag lets
            // findSingletonComponentByTag skip the object in the meantime.
            IsSingletonDestroyed = true;
            return true;
        }
        //If singleton does not exist and is not already started, create it as a singleton
        else if (this.IsSingleton && !singletonExists && !this.IsSingletonAlreadyStarted)
        {
            Debug.LogWarning($"Singleton [{ShellName}]  from {gameObject.name} is now a singleton. Make sure there's no duplicate TYPE of a singleton existing in the game world or else it will be deleted according by heirarchy.");
            // Keeps the whole GameObject that holds this component alive across scene loads.
            DontDestroyOnLoad(this);
            // Setting this makes the first instance to reach here the survivor. Later instances of
            // the same type find it and remove themselves.
            IsSingletonAlreadyStarted = true;
            return false;
        }
        return false;
    }

    /// <summary>
    /// Generic type message
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    protected bool singletonOfTypeExistsCheck(System.Type type)
    {
        // Also returns subclass instances, so a started singleton of a derived type counts as a
        // duplicate of this type.
        var arrayObjects = FindObjectsOfType(type);
        for (int i = 0; i < arrayObjects.Length; i++)
        {
            var currentSingleton = arrayObjects[i] as ShellGameObject;
            if (currentSingleton != this && currentSingleton.IsSingletonAlreadyStarted)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only use this for unique components! If there is a duplicate, it will return the first one found.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="tag"></param>
    /// <returns></returns>
    protected T findSingletonComponentByTag<T>(string tag) where T : ShellGameObject
    {
        // Only active tagged objects are searched. For each one, only its first ShellGameObject is
        // checked. If the first match is not a T, the cast gives null and the search ends there.
        var findObjectsWithTagGO = GameObject.FindGameObjectsWithTag(tag);

        foreach (var item in findObjectsWithTagGO)
        {
            var component = item.GetComponent<ShellGameObject>();
            if (component == null) continue;

            if (component.IsSingleton && !component.IsSingletonDestroyed)
                return component as T;
        }
        return null;
    }

    /// <summary>
    /// Register this gameobject as a child of this controller.
    /// </summary>
    /// <param name="child"></param>
    public void registerChild(ShellGameObject child)
    {
        this.childList.Add(child);
    }

    /// <summary>
    /// Remove the child from this controller.
    /// </summary>
    /// <param name="child"></param>
    public void removeChild(ShellGameObject child)
    {
        this.childList.Remove(child);
    }

    /// <summary>
    /// Register this shell gameobject as a child of its parent
    /// </summary>
    /// <param name="child"></param>
    public void RegisterAsChildOfParent(ShellGameObject child)
    {
        // With no parent set, nothing is registered and no warning is logged.
        if (!ParentController)
            return;
        ParentController.registerChild(child);
    }

    /// <summary>
    /// Sets your parent. Automatically registers this object as its child.
    /// </summary>
    /// <param name="parent"></param>
    public void SetShellGameObjectParent(ShellGameObject parent)
    {
        this.ParentController = parent;
        // A previous parent keeps this object in its list. Call RemoveAsChildOfParent before
        // switching parents.
        RegisterAsChildOfParent(this);
    }

    /// <summary>
    /// Removes this shell gameobject as a child of its current parent
    /// </summary>
    /// <param name="child"></param>
    public void RemoveAsChildOfParent(ShellGameObject child)
    {
        if (!ParentController)
            return;
        ParentController.removeChild(child);
    }

    public virtual void takeDamage(int damageValue, bool autoDestroy = false)
    {
        this.Health -= damageValue;
        // Keeps Health within 0..BaseHealth, so negative damage heals up to the cap. With Health
        // 90 and BaseHealth 100, damage -20 gives 100 and damage 150 gives 0.
        this.Health = Mathf.Clamp(this.Health, 0, this.BaseHealth);

        //ACK! HE'S DEAD! >:(
        if (isDead() && autoDestroy)
            Destroy(gameObject);
    }

    /// <summary>
    /// if health == 0, we are is dead
    /// </summary>
    /// <returns></returns>
    public bool isDead()
    {
        // Health can be set directly, so values below zero also count as dead.
        return this.Health <= 0;
    }

    /// <summary>
    /// Kills this gameobject :/
    /// </summary>
    public void Kill()
    {
        // Only zeroes Health. The object stays in the scene until something destroys it.
        this.Health = 0;
    }

    /// <summary>
    /// When your pooled object it activated for the first time.
    /// </summary>
    public virtual void OnPoolActivate() { }


    /// <summary>
    /// When pooled object enters a pool event
    /// </summary>
    public virtual void OnPoolEvent()
    {
        // Restores full health so a reused object is not treated as dead, which would also make
        // broadcasts skip it.
        Health = BaseHealth;
    }

    /// <summary>
    /// Sets the parent controller 
    /// </summary>
    /// <param name="parent"></param>
    public void setParentController(ShellGameObject parent)
    {
        // Only the first assignment takes effect. Use SetShellGameObjectParent to replace the
        // parent.
        if (ParentController == null)
        {
            this.ParentController = parent;
            RegisterAsChildOfParent(this);
        }
        else
        {
            Debug.LogWarning("Parent already assigned");
        }
    }

    /// <summary>
    /// Send message or FILTEREDDDDD!!!11!!!! MESSAGE TO YOUR PARENT COMPONENT
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    protected void sendMessageToParent<T, E>(T customEvent, EventArgument<E> filter = null, bool isRecursive = false)
    {
        // The topmost ancestor, or an object without a parent, has no one to send to.
        if (ParentController != null && this.checkEventArgument<E>(this, filter))
            ParentController._catchMessageFromChild(customEvent, filter, isRecursive);
    }


    private bool checkEventArgument<E>(ShellGameObject obj, EventArgument<E> filter)
    {
        if (filter == null)
            return true;

        // Only name filters and exact-type filters are recognised. Any other filter type rejects
        // every target. Subclasses do not match a type filter.
        if (filter is EventArgument<EventObjectNameFilter>)
        {
            return obj.gameObject.name == (filter as EventArgument<EventObjectNameFilter>).Filter.filterName;
        }
        else if (filter is EventArgument<EventComponentTypeFilter>)
        {
            return ((filter as EventArgument<EventComponentTypeFilter>).Filter.ObjectType == obj.GetType());
        }
        return false;
    }
    /// <summary>
    /// Send message or FILTEREDDDD!!! MESSAGE TO YOUR CHILD!!
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    protected void sendMessageToChildren<T, E>(T customEvent, EventArgument<E> filter = null, bool isRecursive = false)
    {
        // Count is read once, so children registered during delivery miss this message.
        var max = childList.Count;
        for (int i = 0; i < max; i++)
        {
            if (!checkEventArgument<E>(childList[i], filter))
                continue;
            childList[i]._catchMessageFromParent(customEvent, filter, isRecursive);
        }
    }


    /// <summary>
    /// MESSAGE  THAT WAS SENT FROM PARENT
    /// MESSAGE RE-SENT TO CHILDREN
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    private void _catchMessageFromParent<T, E>(T customEvent, EventArgument<E> filter, bool isRecursive)
    {
        // The filter is checked again at each level, so a child that fails it cuts off its whole
        // subtree. The deepest descendants handle the event first.
        if (isRecursive)
            this.sendMessageToChildren(customEvent, filter, isRecursive);
        listenToParentEvent(customEvent);
    }

    /// <summary>
    /// MESSAGE THAT WAS SENT FROM CHILDREN
    /// MESSAGE RE-SENT TO PARENT
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    private void _catchMessageFromChild<T, E>(T customEvent, EventArgument<E> filter, bool isRecursive)
    {
        // Each level handles the event before passing it up, so the nearest ancestor hears it
        // first. The filter is tested against each forwarder.
        listenToChildEvent(customEvent);
        if (isRecursive)
            this.sendMessageToParent(customEvent, filter, isRecursive);
    }

    /// <summary>
    /// Override this to listen to an event from a child component
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    protected virtual void listenToChildEvent<T>(T evt) { }


    /// <summary>
    /// Override this to listen to events from the parent
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="evt"></param>
    protected virtual void listenToParentEvent<T>(T evt) { }

    /// <summary>
    /// Override this to listen to events from the global channel.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="evt"></param>
    protected virtual void listenToChannelEvent<T>(T evt)
    {
        // Makes each singleton check for duplicates after a scene load. Overrides must call base
        // to keep this.
        if (evt is OnSceneLoadedEvent<SceneOnLoadController>)
        {
            removeDuplicateSingletonsOfType();
        }
    }

    /// <summary>
    /// Broadcast to all Gameobject Channel shells listening to your events (including self).
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="customEvent"></param>
    protected void broadcastEventToChannel<T, R>(T e)
    {
        // Every call searches all active ShellGameObjects. Only instances of R that are not pooled
        // and not dead receive the event, and the sender is included when it matches.
        ShellGameObject[] gameObj = FindObjectsOfType<ShellGameObject>();

        //cycle through all gameobject channels in the scene, to catch your message!
        for (int i = 0; i < gameObj.Length; i++)
            if (!gameObj[i].IsPooled && !gameObj[i].isDead() && gameObj[i] is R)
                gameObj[i].listenToChannelEvent(e);
    }

    /// <summary>
    /// If I was destroyed?
    /// </summary>
    protected virtual void OnDestroy()
    {

        this.objectHasBeenDestroyed = true;
    }

}
