/*
 * Chooses this object's material from a player-face number held in PlayerHere.PlayerFace. The
 * number is treated as 1-based.
 */
using UnityEngine;

public class PlayerBox : MonoBehaviour {
	
	public Material[] PlayerFace;
	public int NextPlayerFace;
	
	// Use this for initialization
	void Start () {
		
		
		NextPlayerFace=PlayerHere.PlayerFace;
		
		// Converts to a 0-based index: a stored 3 picks PlayerFace[2].
		NextPlayerFace = NextPlayerFace - 1;
		
		if (NextPlayerFace == 0) {
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
		} else if (NextPlayerFace == 1) {
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
		} else if (NextPlayerFace == 2) {
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
			
		} else if (NextPlayerFace == 3) {
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
		} else if (NextPlayerFace == 4) {
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
		} else if (NextPlayerFace == 5) {
			// Indexes outside 0–5 match no branch and leave the current material as it is.
			GetComponent<Renderer>().sharedMaterial = PlayerFace [NextPlayerFace];
		}
		
		
	}
}
