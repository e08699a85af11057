using System;

/// <summary>
/// Auto is zero, so an uninitialised field defaults to it.
/// </summary>
[Serializable]
public enum HDRBloomMode
{
	Auto = 0,
	On = 1,
	Off = 2,
}
