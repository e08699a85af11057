/*
 * Tracks the player's health and lives, keeps the health bar scaled to health, and runs death and
 * respawn. health is static and reset to 250 in Start; twice a second showCurrentHealth copies it
 * into CurrentHealth and sets the bar's x scale to health/250. ApplyDamage is a coroutine that
 * subtracts damage and, once health drops to minHealth or below, disables the controls, plays
 * "dead3", and waits for the animation's length. It then calls PDisable, which spends a life and
 * deactivates the object, and schedules PEnable two seconds later to restore it at the spawn point
 * with full health. When lives reach zero, the game-over scene loads.
 */
using UnityEngine;
using System.Collections;

public class PlayerFight2: MonoBehaviour {
	public GameObject ControllManu;
	public static float health = 250f;
	public float CurrentHealth;
	public int playerLife = 3;
	public int minHealth;
	public AudioClip PlayerDeath;

	public GameObject Monster;
	public GameObject ResetMonster;
	public GameObject PlayerHealthBar;
	public float heathToDescrease;
	public float healthBar;
	public Vector3 XFactor;
	private	Vector3 ReSpawnPoint;
	public GameObject mobileJoy;
	static int PlayerLife;
	public int damage2;
	public TextMesh PlayerLifeText;
	public GameObject PlayerLifeGameObject;

	void FindPlayerLifeFont(){
		PlayerLifeGameObject = GameObject.Find ("PlayerLifeFont");
		PlayerLifeText = PlayerLifeGameObject.GetComponent<TextMesh>();
		PlayerLifeText.text = "3";
	}
	void Update () {
	
	}
	void Start(){
		health = 250f;
		// The respawn point is wherever the object stands at Start.
		ReSpawnPoint = transform.position;
		CurrentHealth = health;
		InvokeRepeating ("showCurrentHealth", 1, 0.5F);
		// The life text is looked up two seconds in, and PDisable writes to it.
		Invoke ("FindPlayerLifeFont", 2);
		mobileJoy = GameObject.Find ("MobileJoysticks");
		ControllManu = GameObject.Find ("Controll Menu");
		PlayerHealthBar = GameObject.Find ("PlayerHealthBar");
		
	}

	void showCurrentHealth(){
		CurrentHealth = health;
		// Example: health 125 gives a bar x scale of 0.5; XFactor's y and z keep their Inspector
		// values.
		healthBar = health / 250f;
		XFactor.x = healthBar;
		PlayerHealthBar.transform.localScale = XFactor;
	}
	
	
	void PEnable(){
		ControllManu.SetActive(true);
		gameObject.SetActive(true);
		transform.position = ReSpawnPoint;
		// Respawn always faces a fixed yaw of 275 degrees.
		transform.rotation = Quaternion.Euler(0, 275, 0);
		health = 250;
		gameObject.GetComponent<SimpleMobileControls> ().enabled = true;
		
	}
	
	void PDisable(){
		playerLife--;
		PlayerLifeText.text = string.Empty + playerLife;
		if (playerLife == 0) {
			ResetMonster = GameObject.Find ("Vars");
			ResetMonster.SendMessage ("ResetTracker");
			Application.LoadLevel("GameOverScene");
			PRIDALIN.PRIDALINAdManager.ShowGoogleLoadGoogleInterstisial ();
			health = 250;
			Destroy (gameObject);
		}
		
		gameObject.SetActive (false);
	}
	
	
	
	
	IEnumerator ApplyDamage(int damage) {
		health -= damage;
		heathToDescrease = health / 250f;
		XFactor.x = heathToDescrease;
		// if player's health_bar indicator is empty, "kill"/deactivate player object
		
		
		if (health <= minHealth) {
			
			ControllManu.SetActive(false);
			gameObject.GetComponent<SimpleMobileControls> ().enabled = false;
			GetComponent<Animation>().Play ("dead3");
			if (GetComponent<Animation>() ["dead3"].enabled &&
			    GetComponent<Animation>() ["dead3"].time == 0) {
				GetComponent<AudioSource> ().PlayOneShot (PlayerDeath);
			}
			
			yield return new WaitForSeconds (GetComponent<Animation>() ["dead3"].length); //wait for the length of the death animation
			
			PDisable ();
			Invoke ("PEnable", 2f); // add 2 secs delay to respawn 
			
		}
		
	}
	
}
