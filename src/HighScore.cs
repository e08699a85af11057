/*
 * Keeps the saved high score equal to the larger of the stored value and ScoreScript.Score, saving
 * in either case. It runs once in Start, and a missing key counts as 0.
 */
using UnityEngine;

public class HighScore : MonoBehaviour {
	public int currentScore, oldScore,highScore;
	
	// Use this for initialization
	void Start () {
		
		currentScore =ScoreScript.Score;
		oldScore = PlayerPrefs.GetInt ("HighScore");
		
		if (currentScore > oldScore)
		{
			highScore = currentScore;
			
			PlayerPrefs.SetInt ("HighScore", highScore);
			PlayerPrefs.Save ();
		} 
		else 
		{
			highScore = oldScore;
			
			PlayerPrefs.SetInt ("HighScore", highScore);
			PlayerPrefs.Save ();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
