using System;

/// <summary>
/// Values rise with resolution, from Low 0 to High 2.
/// </summary>
[Serializable]
public enum SunShaftsResolution
{
	Low = 0,
	Normal = 1,
	High = 2,
}
