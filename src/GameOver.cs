/*
 * Shows the final and high scores on the game-over screen and handles its input. The high score
 * saved in PlayerPrefs becomes the larger of the stored value and ScoreScript.Score. Keys, clicks
 * or touches on named objects then load other scenes or open the more-games popup.
 */
using UnityEngine;
using PRIDALIN;

public class GameOver : MonoBehaviour {

	public TextMesh FinalScore;
	public TextMesh HighScore;
	public int currentScore,oldScore,highScore;
	
	// Use this for initialization
	void Start ()
	{
		
		#region Score calcution
		currentScore =ScoreScript.Score;
		FinalScore.text = "Your Score : "+currentScore;
		
		// Returns 0 when no high score has been saved yet.
		oldScore = PlayerPrefs.GetInt ("HighScore");
		
		if (currentScore > oldScore)
		{
			highScore = currentScore;
			HighScore.text = "High Score : " + highScore;

			PlayerPrefs.SetInt ("HighScore", highScore);
			PlayerPrefs.Save ();
		} 
		else 
		{
			highScore = oldScore;
			HighScore.text ="High Score : "+ highScore;

			// The unchanged value is written back, so the key exists after the first game over.
			PlayerPrefs.SetInt ("HighScore", highScore);
			PlayerPrefs.Save ();
		}
		#endregion
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Alpha2))
			{

				Application.LoadLevel ("LoadingScene");
				// Resets the shared static score so the next run starts from zero.
				ScoreScript.Score =0;


			}

		if(InputX.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("StartUpScreen");	
		}

		
		if (InputX.GetMouseButtonDown(0) || (InputX.touchCount>0 && Input.GetTouch (0).phase == TouchPhase.Began))
		{
			// The ray starts from this object's camera at the pointer position; a hit is
			// identified by object name only.
			Ray myray = GetComponent<Camera>().ScreenPointToRay(InputX.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(Physics.Raycast(myray,out hit))
			{
				Debug.DrawLine(transform.position, myray.direction*1000, Color.yellow);
				
				if(hit.transform.gameObject.name=="PlayAgain")
				{
					
					Application.LoadLevel ("LoadingScene");
					
					
					
				}
				if(hit.transform.gameObject.name=="Home")
				{   
					PRIDALINAdManager.ShowGoogleLoadGoogleInterstisial ();
					PRIDALINExitPopupInteraction.HomeViewStarted();
					Application.LoadLevel("StartUpScreen");
					
				}
				if(hit.transform.gameObject.name =="More")
				{
					PRIDALINMorePopUp.Instance.Show ();
				}
				
			}
			
		}
		
		
	}
}
