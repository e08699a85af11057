using System;

/// <summary>
/// None is zero, the value a newly created field holds.
/// </summary>
[Serializable]
public enum MovementTransferOnJump
{
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}
