/*
 * Adds to the shell base one UnityEvent that inspector-wired dependents receive whenever it is
 * invoked once this controller has finished initializing.
 */
using UnityEngine;
using UnityEngine.Events;

public class ShellController : ShellGameObject
{


    [Tooltip("Register all components that depends on this controller. Sometimes, a controller depends on another controller and should wait to util the controller finished initializing. All dependents should not impelement Start() or Awake() unless necessary. ManualStart() will be called to all dependencies.")]
    public UnityEvent ControllerChildDependenciesOnReady;
}
