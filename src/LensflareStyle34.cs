using System;

/// <summary>
/// Combined has its own value, 2, rather than a flag union.
/// </summary>
[Serializable]
public enum LensflareStyle34
{
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}
