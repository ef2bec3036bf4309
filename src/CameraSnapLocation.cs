/*
 * Camera target position, linked to the ShellGameObject it belongs to.
 */
using UnityEngine;

public class CameraSnapLocation : ShellGameObject
{
    public ShellGameObject ReferenceObject;
}
