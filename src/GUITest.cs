/*
 * Stretches txForeground across the whole screen on each GUI event, faded to alpha fAlpha.
 */
using UnityEngine;

public class GUITest : MonoBehaviour {

	public Texture2D txForeground;
	
	public float fAlpha;
	
	void OnGUI()
	{
		Color clr = GUI.color;
		GUI.color = new Color(clr.r, clr.g, clr.b, fAlpha);
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), txForeground);
	}
}
