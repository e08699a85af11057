/*
 * Defines three serializable axis values: X, Y and Z.
 */
using System;

[System.Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z,
}
