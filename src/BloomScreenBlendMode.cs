/*
 * Serializable enum declaring two blend mode values, Screen and Add.
 */
using System;

[Serializable]
public enum BloomScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
