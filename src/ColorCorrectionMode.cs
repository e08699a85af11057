/*
 * Serializable enum declaring two color correction modes, Simple and Advanced.
 */
using System;

[Serializable]
public enum ColorCorrectionMode
{
	Simple = 0,
	Advanced = 1,
}
