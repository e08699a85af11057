/*
 * Serializable enum of three values; BackgroundAndForeground's 3 equals Background plus
 * Foreground.
 */
using System;

[Serializable]
public enum BokehDestination
{
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}
