using System;

/// <summary>
/// Basic is zero, so fields default to it.
/// </summary>
[Serializable]
public enum TweakMode34
{
	Basic = 0,
	Complex = 1,
}
