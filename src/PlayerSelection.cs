using UnityEngine;
using PRIDALIN;

public class PlayerSelection : MonoBehaviour {

	
	public GameObject Player1;
	public GameObject Player2;
	public GameObject Player3;
	public GameObject Player4;
	public GameObject Player5;
	public GameObject Player6;

	public AudioClip PlaySound; 
	public AudioClip SwitchPlayer; 


	
	/// <summary>
	/// index runs from 1 to 6 and picks which of Player1–Player6 is shown; Next and Previous wrap
	/// it at both ends.
	/// </summary>
	public int index = 1; 
	
	public static int staticIndex; //accessing index var without object instance
	



	
	// Use this for initialization
	void Start ()
	{
	
		// Runs 0.1 s after Start and hides every preview but Player1.
		Invoke ("DisablePlayer", 0.1f);
		PRIDALINExitPopupInteraction.HomeViewEnded ();
	}
	
	void Update (){

		PlayerSwitcher ();
		// Copied every frame, so staticIndex already holds the current pick when Play loads the
		// next scene and PlayerHere reads it.
		staticIndex = index;

		// Acts only on the frame a click or the first touch begins, so holding does not keep
		// cycling.
		if (PRIDALIN.InputX.GetMouseButtonDown(0) || (PRIDALIN.InputX.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)){
			Ray ray = GetComponent<Camera>().ScreenPointToRay (PRIDALIN.InputX.mousePosition); //cast ray from camera to mouse position of pointer
			RaycastHit hit; //setup a casting variable to hold everything it hits
			hit = new RaycastHit ();
			if (Physics.Raycast(ray, out hit)){//Physics method that checks does a ray hit any collider attached to the object
				Debug.DrawLine (transform.position, ray.direction*1000, Color.yellow);
				// Buttons are matched by GameObject name, so a button renamed in the scene stops
				// responding.
				if(hit.transform.name == "NextPlayer"){ //if you hit the NextPlayer GameObject
					GetComponent<AudioSource>().PlayOneShot(SwitchPlayer); //play switch player sound
					index++; //increment the index and switch players
					// Wraps 6 to 1; with the 0 to 6 wrap below, index stays within 1–6.
					if(index == 7){ //when the index has gone past the last player
						index = 1; //set back to the first player to start again
					}
					
				}
				
				if(hit.transform.name == "PreviousPlayer"){ //if you hit the PreviousPlayer GameObject
					GetComponent<AudioSource>().PlayOneShot(SwitchPlayer); //play switch player sound
					index--; //decrement the index and switch players
					if(index == 0){ //when the index has gone before the first player
						index = 6; //set it to the last player so players can continue to cycle
					}
				}
				
				if(hit.transform.name == "Play"){
					GetComponent<AudioSource>().PlayOneShot(PlaySound);
					Application.LoadLevel("LoadingScene"); //once you select a player, play button loads level up.
				}
			
				if(hit.transform.name == "Back"){
					GetComponent<AudioSource>().PlayOneShot(PlaySound);
					Application.LoadLevel("StartUpScreen"); //back button returns to the start screen.
					
				}
				
			}
		}
		if (InputX.GetKey (KeyCode.Escape)) {
			Application.LoadLevel("StartUpScreen");		
		}
		
		
	}
	
	void DisablePlayer(){
		//Switch Between play screen Characters
		Player2.SetActive (false);
		Player3.SetActive (false);
		Player4.SetActive (false);
		Player5.SetActive (false);
		Player6.SetActive (false);
	}
	
	/// <summary>
	/// Runs every frame and shows exactly one preview for index 1–6; any other index leaves them
	/// all as they are.
	/// </summary>
	void PlayerSwitcher(){
		if (index == 1) {
			Player1.SetActive (true);
			Player2.SetActive (false);
			Player3.SetActive (false);
			Player4.SetActive (false);
			Player5.SetActive (false);
			Player6.SetActive (false);
		}
		if(index == 2) {
			Player1.SetActive (false);
			Player2.SetActive (true);
			Player3.SetActive (false);
			Player4.SetActive (false);
			Player5.SetActive (false);
			Player6.SetActive (false);
			
		}
		if(index == 3) {
			Player1.SetActive (false);
			Player2.SetActive (false);
			Player3.SetActive (true);
			Player4.SetActive (false);
			Player5.SetActive (false);
			Player6.SetActive (false);
		}
		if(index == 4) {
			Player1.SetActive (false);
			Player2.SetActive (false);
			Player3.SetActive (false);
			Player4.SetActive (true);
			Player5.SetActive (false);
			Player6.SetActive (false);
		}
		if(index == 5) {
			Player1.SetActive (false);
			Player2.SetActive (false);
			Player3.SetActive (false);
			Player4.SetActive (false);
			Player5.SetActive (true);
			Player6.SetActive (false);
		}
		if(index == 6) {
			Player1.SetActive (false);
			Player2.SetActive (false);
			Player3.SetActive (false);
			Player4.SetActive (false);
			Player5.SetActive (false);
			Player6.SetActive (true);
		}
		
	}

}        
