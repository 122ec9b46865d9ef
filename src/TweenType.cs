/*
 * Chooses end behavior for TransitionScale: stop, restart, or reverse direction.
 */
using UnityEngine;
using UnityEngine.Events;

public enum TweenType{Once, Loop, PingPong};
