/*
 * Declares shared types: a damage amount paired with its owning object, plus enums for target
 * movement, AI state and navigation mode.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using AirpushSDKManager;
using Random = UnityEngine.Random;
using Pathfinding;

public struct DamagePackage
{
    public int Damage;
    public GameObject Owner;
}

public enum TargetBehavior { Static, Moving, Flying }

public enum AIState
{
    Idle, Patrol, Attacking, TurnPosition
}

public enum NavMode
{
    Third, Cockpit, None
}
