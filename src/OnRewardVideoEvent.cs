/*
 * Defines event payloads for parent and child messaging. Each generic class derives from
 * ShellEvent<T>, which stores the sender passed to its constructor and exposes it as Origin. Some
 * events add data such as a scene name or a Scene value, and the EventFilter subclasses carry a
 * component type or an object name.
 */
using UnityEngine;

public class OnRewardVideoFailedEvent<T> : ShellEvent<T> 
{
    public OnRewardVideoFailedEvent(T originGameObject) : base(originGameObject)
    {
        eventOrigin = originGameObject;
    }
}

public class OnRewardVideoFinishedEvent<T> : ShellEvent<T> 
{
    public OnRewardVideoFinishedEvent(T originGameObject) : base(originGameObject)
    {
        eventOrigin = originGameObject;
    }
}

public class OnRewardVideoSkippedEvent<T> : ShellEvent<T> 
{
    public OnRewardVideoSkippedEvent(T originGameObject) : base(originGameObject)
    {
        eventOrigin = originGameObject;
    }
}

/// <summary>
/// Wraps a filter of type F in a single public field.
/// </summary>
public class EventArgument <F> 
{
    public F Filter;
}

/// <summary>
/// Base of the filters that sendMessageToParent and sendMessageToChildren accept.
/// </summary>
public class EventFilter { }

public class EventComponentTypeFilter : EventFilter
{
    public System.Type ObjectType;
}

public class EventObjectNameFilter : EventFilter
{
    public string filterName;
}

public class OnGameOverEvent<T> : ShellEvent<T>  {
    public OnGameOverEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}


public class OnModalActivateEvent<T> : ShellEvent<T> 
{
    public OnModalActivateEvent(T originGameObject) : base(originGameObject)
    {
        eventOrigin = originGameObject;
    }
}

public class OnModalDeactivateEvent<T> : ShellEvent<T> 
{
    public OnModalDeactivateEvent(T originGameObject) : base(originGameObject)
    {
        eventOrigin = originGameObject;
    }
}

public class OnChangeSceneRequest<T> : ShellEvent<T> 
{
    public string SceneName;
 
    /// <summary>
    /// Carries the name of the scene to switch to, along with the sender.
    /// </summary>
    public OnChangeSceneRequest(T originGameObject, string sceneName) : base(originGameObject)
    {
        eventOrigin = originGameObject;
        SceneName = sceneName;
    }
 
}

public class OnSceneChangeLoadedDone<T> : ShellEvent<T> 
{
    public string Name;

    public OnSceneChangeLoadedDone(T originGameObject, string name) : base(originGameObject)
    {
        eventOrigin = originGameObject;
        Name = name;
    }
}

public class OnSceneLoadedEvent<T> : ShellEvent<T> 
{
    /// <summary>
    /// Holds the Scene value captured by the sender, such as the active scene in
    /// SceneOnLoadController.
    /// </summary>
    public UnityEngine.SceneManagement.Scene _Scene;

    public OnSceneLoadedEvent(T originGameObject, UnityEngine.SceneManagement.Scene scene) : base(originGameObject)
    {
        eventOrigin = originGameObject;
        _Scene = scene;
    }
}

/// <summary>
/// T is the sender type; Ads, for example, sends events typed with itself.
/// </summary>
public class ShellEvent<T> 
{
    protected T eventOrigin;

    public ShellEvent(T originGameObject) 
    { 
        eventOrigin = originGameObject; 
    }

    /// <summary>
    /// Read-only to callers; subclasses may reassign eventOrigin, and every derived constructor
    /// here sets it to the same argument.
    /// </summary>
    public T Origin
    {
        get { return eventOrigin; }
    }
}

public class OnSoundPauseEvent<T> : ShellEvent<T> 
{
    public OnSoundPauseEvent(T origin) : base(origin)
    {
        eventOrigin = origin;
    }
}

public class OnSoundUnPauseEvent<T> : ShellEvent<T> 
{
    public OnSoundUnPauseEvent(T origin) : base(origin) 
    { 
        eventOrigin = origin;
    }
}
