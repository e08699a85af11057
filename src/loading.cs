using System;
using UnityEngine;

[System.Serializable]
public class loading : MonoBehaviour
{
	public GUITexture loadingbar;

	public float MaxloadingWidth;

	public virtual void Update()
	{
		float width;
		Rect pixelInset;
		// Once level 1 is fully streamed, the bar snaps to MaxloadingWidth.
		if (Application.GetStreamProgressForLevel(1) == 1.0f)
		{
			width = MaxloadingWidth;
			pixelInset = loadingbar.pixelInset;
			pixelInset.width = width;
			loadingbar.pixelInset = pixelInset;
		}
		// Until then the bar grows one pixel every frame.
		if (Application.GetStreamProgressForLevel(1) < 1.0f)
		{
			width = loadingbar.pixelInset.width + 1;
			pixelInset = loadingbar.pixelInset;
			pixelInset.width = width;
			loadingbar.pixelInset = pixelInset;
		}
	}

	public virtual void Loadinglevel()
	{
		Application.LoadLevel(1);
	}
	
}
