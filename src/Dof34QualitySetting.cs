/*
 * Serializable enum of two quality values, numbered from one, not zero.
 */
using System;

[Serializable]
public enum Dof34QualitySetting
{
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}
