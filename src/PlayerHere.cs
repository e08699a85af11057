/*
 * Spawns the character chosen on the selection screen. Start reads PlayerSelection.staticIndex,
 * copies it into the static PlayerFace for other scripts, and instantiates the matching prefab of
 * six at that prefab's own position and rotation. Any value outside 1..6 spawns nothing. Pressing
 * the 1 key reloads scene 0.
 */
using UnityEngine;

public class PlayerHere : MonoBehaviour {


	public GameObject Character1;
	public GameObject Character2;
	public GameObject Character3;
	public GameObject Character4;
	public GameObject Character5;
	public GameObject Character6;

	public int PlayerNo;
	public static int PlayerFace;




	
	// Use this for initialization
	void Start () {
		PlayerNo = PlayerSelection.staticIndex;
		PlayerFace = PlayerNo;

		if (PlayerNo == 1) {
				Instantiate (Character1, Character1.transform.position, Character1.transform.rotation);
			} else if (PlayerNo == 2) {
				 Instantiate (Character2, Character2.transform.position, Character2.transform.rotation);
			}  else if (PlayerNo == 3) {
				 Instantiate (Character3, Character3.transform.position, Character3.transform.rotation);
			} else if (PlayerNo == 4) {
				Instantiate (Character4, Character4.transform.position, Character4.transform.rotation);
			} else if (PlayerNo == 5) {
				 Instantiate (Character5, Character5.transform.position, Character5.transform.rotation);
			} else if (PlayerNo == 6) {
				 Instantiate (Character6, Character6.transform.position, Character6.transform.rotation);
			}
		}
		
	
	
	// Update is called once per frame
	void Update () {
		if (PRIDALIN.InputX.GetKeyDown (KeyCode.Alpha1)) {
			Application.LoadLevel(0);
		}

	}
}
