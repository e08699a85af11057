/*
 * Lists seven touch-control states, from awaiting a first touch to awaiting no fingers.
 */
using System;

[System.Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}
