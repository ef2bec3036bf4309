/*
 * Two kinds of advertisement: a plain video and a reward video.
 */
using UnityEngine;

public enum AdType
{
    Video,
    RewardVideo
}
