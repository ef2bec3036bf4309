/*
 * Plays the walk sound when the walk animation reports done, only if a sound player is assigned
 * and the character is grounded.
 */
using UnityEngine;

public class CatAnimationCallback : ShellGameObject
{

    public SoundPlayer CatWalkSoundPlayer;
    public ShellCharacterController _ShellCharacterController;

    public void OnWalkDoneAnim()
    {
        if(CatWalkSoundPlayer!=null && _ShellCharacterController.IsOnGround())
            CatWalkSoundPlayer.Play(true);
    }
}
