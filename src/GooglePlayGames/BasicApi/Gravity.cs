/*
 * Names alignment positions as enum members with explicit fixed integer values.
 */
namespace GooglePlayGames.BasicApi
{
    using UnityEngine;

    public enum Gravity
    {
        TOP = 0x00000030,
        BOTTOM = 0x00000050,
        LEFT = 0x00000003,
        RIGHT = 0x00000005,
        CENTER_HORIZONTAL = 1
    }
}
