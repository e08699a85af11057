/*
 * Runs a demo countdown that locks play when time runs out, unless a purchase flag is stored.
 * Awake disables the component when the flag is set, so Start never schedules the timer. Otherwise
 * Timer ticks once per second until zero.
 */
using UnityEngine;

public class DemoTime : MonoBehaviour {
	public int totalTime = 120;

	public TextMesh TextTimeMesh;

	public int minutes;
	public int seconds;

	public string textTime;
	public GameObject PruchaseLable;
	public GameObject Home;
	public GameObject JoystickDisable;
	public GameObject WeaponChangeDisable;

	void Awake(){

		print ("\n .....Saved Value is "+ PlayerPrefs.GetInt ("PurchasedSuccessful"));
		if (PlayerPrefs.GetInt ("PurchasedSuccessful") == 1) {
			// A disabled component gets no Start call, so the demo limit is skipped entirely.
			enabled = false;
			
		}
		
		
	}

	// Use this for initialization
	void Start () {
			InvokeRepeating ("Timer",1,1);
			PruchaseLable.SetActive (false);
			Home.SetActive (false);
			JoystickDisable.SetActive (true);
			WeaponChangeDisable.GetComponent<Collider>().enabled =true;
		
	}
	
	void Timer () {
	
		if (totalTime > 0) {
			totalTime = totalTime - 1;
			
			minutes = totalTime / 60;
			// Example: 119 left gives 1 minute and 59 seconds, shown as "01:59".
			seconds = totalTime % 60;
				
			textTime = string.Format ("{0:00}:{1:00}", minutes, seconds);
			TextTimeMesh.text = string.Empty + textTime;
		
			if (totalTime <= 0) {
				PruchaseLable.SetActive (true);
				Home.SetActive (true);
				JoystickDisable.SetActive (false);
				WeaponChangeDisable.GetComponent<Collider>().enabled =false;
			
				// Freezes the game; the outer guard keeps totalTime from going below zero on later
				// ticks.
				Time.timeScale = 0;
			}
		
		}

	}
}
