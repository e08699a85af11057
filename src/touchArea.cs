/*
 * Draws two semi-transparent buttons laid out on a 480x800 virtual screen scaled to the real one,
 * and reacts to touches on them: the select button cycles through six character prefabs, the play
 * button loads scene 1. The spawned character is held in CurrentCharacter, copied to the static
 * switMe each frame and kept across scene loads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class touchArea : MonoBehaviour
{
	
	/// <summary>
	/// Alpha applied to all GUI drawing in OnGUI, from 0 transparent to 1 opaque.
	/// </summary>
	public float alphaF;
	
	/// <summary>
	/// native_width and native_height define the virtual layout space the two button rects are
	/// measured in.
	/// </summary>
	public float native_width = 480;
	
	public float native_height = 800;
	
	public int CharacterNum = 1;
	public GameObject CurrentCharacter;
	[NonSerialized]
	public static GameObject switMe;
	
	public GameObject Character1;
	public GameObject Character2;
	public GameObject Character3;
	public GameObject Character4;
	public GameObject Character5;
	public GameObject Character6;
	
	public Texture2D btnSelPlayer;
	
	public Texture2D btnPlay;
	
	public Rect RectSelPlayer = new Rect(50, 10, 100, 100);
	
	public Rect RectPlay = new Rect(220, 10, 100, 100);
	
	public virtual void OnGUI()
	{
		Color TempColor = GUI.color;
		// Keeps the current GUI tint and only replaces its alpha.
		GUI.color = new Color(TempColor.r, TempColor.g, TempColor.b, alphaF);
		
		// For example a 960x1600 screen gives rx = ry = 2, so RectSelPlayer at x 50 draws at x
		// 100, 200 pixels wide.
		float rx = Screen.width / native_width;
		
		float ry = Screen.height / native_height;
		
		// The matrix scales every later GUI call in this OnGUI, so both rects are drawn in layout
		// units.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		
		GUI.DrawTexture(RectSelPlayer, btnSelPlayer);
		
		GUI.DrawTexture(RectPlay, btnPlay);
	}
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		switMe = CurrentCharacter;
		PlayerSelection();
		DontDestroyOnLoad(CurrentCharacter);
	}
	
	public virtual void PlayerSelection()
	{
		// The body handles only Input.touches, so a mouse press with no touches passes this test
		// but loops zero times.
		if (Input.touchCount > 0 || Input.GetMouseButton(0))
		{
			foreach (var touch  in    Input.touches)
			{
				
				Vector2 newPos;
				newPos = touch.position;
				// Touch y counts from the bottom and GUI rects from the top, so y is flipped, then
				// both are taken back to the 480x800 layout that OnGUI scales before the Contains tests.
				newPos.y = Screen.height - newPos.y;
				// Tracing 960x1600: a touch at (100, 1580) flips to y 20, then scales to (50, 10),
				// inside RectSelPlayer.
				newPos.x *= native_width / Screen.width;
				newPos.y *= native_height / Screen.height;
				if (RectSelPlayer.Contains(newPos))
				{
					// Only the Began phase of the touch cycles, so a held finger does not
					// switch characters every frame.
					if (touch.phase == TouchPhase.Began)
					{
						// CharacterNum names the prefab already shown: 1 spawns Character2, and 6
						// wraps back to Character1; other values match no branch.
						if (CharacterNum == 1)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject) Instantiate(Character2);
							CharacterNum = 2;
						}
						else if (CharacterNum == 2)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject)Instantiate(Character3);
							CharacterNum = 3;
						}
						else if (CharacterNum == 3)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject)Instantiate(Character4);	
							CharacterNum = 4;
						}
						else if (CharacterNum == 4)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject)Instantiate(Character5);	
							CharacterNum = 5;
						}
						else if (CharacterNum == 5)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject)Instantiate(Character6);	
							CharacterNum = 6;
						}
						else if (CharacterNum == 6)
						{
							if (CurrentCharacter)Destroy(CurrentCharacter);
							CurrentCharacter = (GameObject)Instantiate(Character1);	
							CharacterNum = 1;
						}
					}
				}
				else if (RectPlay.Contains(newPos))
				{
					// Unlike the select button, this fires on any touch phase, not only Began.
					Application.LoadLevel(1);
				}
				
			}
			
		}
		
	}}
