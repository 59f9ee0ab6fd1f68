/*
 * Lists three account names as enum values.
 */
using UnityEngine;
public enum AccountNames
{
    TapAction_Games,
    DragonMonster_Games,
    Galactic_Games
}
