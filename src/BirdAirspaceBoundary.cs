/*
 * Marks a trigger volume whose entries a Bird counts, and holds a reference to an adjacent
 * boundary.
 */
using UnityEngine;

public class BirdAirspaceBoundary : ShellGameObject 
{
    #region public props
    public BirdAirspaceBoundary AdjacentBoundary;
    #endregion
}
