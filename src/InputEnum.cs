/*
 * Small enums used across the game: rotation axis, modal start visibility, navigation side, sound
 * kind, pending purchase, profile kind and throw mode.
 */
using UnityEngine;

public enum RotationDirection
{
    xAxis, yAxis, zAxis
}

public enum ModalVisibilityAtStart { Passive, Visible, Hidden }

public enum NavigateTo
{
    Left, Right
}

public enum SoundType
{
    BGM, SFX, MusicPlayer
}

public enum OnGoingBuyStatus
{
    None, BuyPlayPoints, OnBuyResearchPoints
}

public enum ProfileType
{
    Session, Settings, PlayerProfile
}

public enum ThrowMode
{
    Static, Moving, Consecutive
}
