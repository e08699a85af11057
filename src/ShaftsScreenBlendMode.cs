using System;

/// <summary>
/// Numbered like BloomScreenBlendMode, with Screen as the zero default.
/// </summary>
[Serializable]
public enum ShaftsScreenBlendMode
{
	Screen = 0,
	Add = 1,
}
