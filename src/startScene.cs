/*
 * Each frame checks Home to quit, right mouse button to load scene 1, and a left click that hits
 * any collider to swap the spawned character for the next of six prefabs. The spawned instance
 * lives in the static CurrentCharacter and is marked to survive scene loads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class startScene : MonoBehaviour
{
	public int CharacterNum = 1;
	/// <summary>
	/// Static, so every startScene instance and other code see the same spawned character.
	/// </summary>
	[NonSerialized]
	public static GameObject CurrentCharacter;
	public GameObject testChar;
	public GameObject Character1;
	public GameObject Character2;
	public GameObject Character3;
	public GameObject Character4;
	public GameObject Character5;
	public GameObject Character6;
	
	// Update is called once per frame
	public virtual void Update()
	{
		// testChar only mirrors the static field so it can be passed to DontDestroyOnLoad below.
		testChar = CurrentCharacter;
		if (Input.GetKey(KeyCode.Home))
		{
			Application.Quit();
			Debug.Log("Quit");
		}
		playerChange();
		NextLevel();
		DontDestroyOnLoad(testChar);
	}

	public virtual void NextLevel()
	{
		if (Input.GetMouseButton(1))
		{
			Application.LoadLevel(1);
		}
	}
	
	public virtual void playerChange()
	{
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = new RaycastHit();
			// The click counts only if the ray from the cursor hits some collider; the object hit
			// is ignored.
			if(Physics.Raycast(Camera.main.ScreenPointToRay (Input.mousePosition),out hit)){
				// CharacterNum names the prefab already shown, so value 1 spawns Character2 and 6
				// wraps back to Character1; values outside 1–6 match no branch and clicks do
				// nothing.
				if(CharacterNum == 1){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject) Instantiate(Character2);
					CharacterNum = 2;
				}
				else if(CharacterNum == 2){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject)Instantiate(Character3);
					CharacterNum = 3;
				}
				else if(CharacterNum == 3){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject)Instantiate(Character4);	
					CharacterNum = 4;
				}
				else if(CharacterNum == 4){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject)Instantiate(Character5);	
					CharacterNum = 5;
				}
				else if(CharacterNum == 5){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject)Instantiate(Character6);	
					CharacterNum = 6;
				}
				else if(CharacterNum == 6){
					if(CurrentCharacter)Destroy(CurrentCharacter);
					CurrentCharacter = (GameObject)Instantiate(Character1);	
					CharacterNum = 1;
				}
			}
			
		}
	}
		
			
		
}
