/*
 * Drives a loading bar from the streaming progress of level 1. While progress is below 1, the bar
 * widens one pixel per frame; once it is complete, the width is set to MaxloadingWidth.
 */
using System;
using UnityEngine;

[System.Serializable]
public class loading : MonoBehaviour
{
	public GUITexture loadingbar;

	public float MaxloadingWidth;

	public virtual void Update()
	{
		Rect pixelInset;
		if (Application.GetStreamProgressForLevel(1) == 1.0f)
		{
			pixelInset = loadingbar.pixelInset;
			pixelInset.width = MaxloadingWidth;
			loadingbar.pixelInset = pixelInset;
		}
		// Until then the bar grows one pixel every frame.
		if (Application.GetStreamProgressForLevel(1) < 1.0f)
		{
			pixelInset = loadingbar.pixelInset;
			pixelInset.width = loadingbar.pixelInset.width + 1;
			loadingbar.pixelInset = pixelInset;
		}
	}

	/// <summary>
	/// Loads level 1 by index, the same level whose stream progress Update tracks.
	/// </summary>
	public virtual void Loadinglevel()
	{
		Application.LoadLevel(1);
	}
	
}
