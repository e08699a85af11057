/*
 * Draws a score board and stop, play and pause buttons on an 800x480 layout scaled to the screen,
 * all faded by fAlpha. A touch that begins or ends inside the pause rect, or the Escape key, sets
 * showMe. That reveals the play button and freezes time by setting timeScale to 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class menu : MonoBehaviour
{
	public float native_width = 800;

	public float native_height = 480;

	public Texture2D ScoreBoard;

	public Texture2D btnStop;

	public Texture2D btnPlay;

	public Texture2D btnPause;

	public Rect RectScoreBoard = new Rect(60, 595, 80, 80);

	public Rect RectbtnStop = new Rect(0, 0, 0, 0);

	public Rect RectbtnPlay = new Rect(0, 0, 0, 0);

	public Rect RectbtnPause = new Rect(0, 0, 0, 0);

	public bool showMe;

	public float fAlpha;

	public virtual void OnGUI()
	{
		Color color = GUI.color;
		// Only alpha changes; the other channels of the current GUI color are kept.
		GUI.color = new Color(color.r, color.g, color.b, fAlpha);
		// These factors map layout units to screen pixels; a 1600x960 screen gives 2 and 2, so
		// every rect below is drawn at twice its size.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		GUI.DrawTexture(RectScoreBoard, ScoreBoard);
		GUI.DrawTexture(RectbtnStop, btnStop);
		if (showMe)
		{
			GUI.DrawTexture(RectbtnPlay, btnPlay);
		}
		GUI.DrawTexture(RectbtnPause, btnPause);
	}

	public virtual void Update()
	{
		GameControl();
		GameControllByKey();
	}

	public virtual void GameControl()
	{

		if (Input.touchCount > 0)
		{
			Vector2 newPos;
			int i = 0;
			Touch[] touches = Input.touches;
			for (int j = touches.Length; i < j; i++)
			{
				newPos = touches[i].position;
				// Touch y counts from the bottom and GUI rects from the top, so y is flipped, then
				// both are taken back to the 800x480 layout that OnGUI scales.
				newPos.y = Screen.height - newPos.y;
				newPos.x *= native_width / Screen.width;
				newPos.y *= native_height / Screen.height;
				if (RectbtnPause.Contains(newPos))
				{
					// Both Began and Ended count, so one tap can pause twice, with the same
					// result.
					if (touches[i].phase == TouchPhase.Began || touches[i].phase == TouchPhase.Ended)
					{
						showMe = true;
						Time.timeScale = 0;
					}
				}
			}
		}
	}

	public virtual void GameControllByKey()
	{

		// GetKey stays true while the key is held, so this repeats each frame without changing the
		// outcome.
		if (Input.GetKey("escape"))
		{
			showMe = true;
			Time.timeScale = 0;
		}
	}
	
}
