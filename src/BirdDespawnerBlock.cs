/*
 * Marker component with no members; a bird that hits it after two boundary entries despawns.
 */
using UnityEngine;

public class BirdDespawnerBlock : ShellGameObject 
{
}
