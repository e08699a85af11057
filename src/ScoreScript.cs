/*
 * Shows the static Score on the text mesh named "ScoreText" and raises it when a trigger collider
 * named after a weapon enters. axe1 and sword1 add 10, axe2 adds 12, morningstar01 and sword3 add
 * 13, and sword2 adds 15. Any other name adds nothing.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {
	public TextMesh MyScore;
	public GameObject TextGameObject;

	/// <summary>
	/// Static, so every instance shares one total that outlasts scene loads until PlayrPre resets
	/// it in Awake.
	/// </summary>
	public static int Score ;
	// Use this for initialization
	void Start () {
		TextGameObject = GameObject.Find ("ScoreText");
		MyScore = TextGameObject.GetComponent<TextMesh>();
		MyScore.text = " " + Score;
	}
	void OnTriggerEnter (Collider triged){
		if (triged.gameObject.name == "axe1") {
			Score += 10;
			MyScore.text = " " + Score;
		}
		if (triged.gameObject.name == "axe2") {
			Score += 12;
			MyScore.text = " " + Score;
		} 
		if (triged.gameObject.name == "morningstar01") {
			Score += 13;
			MyScore.text = " " + Score;
		} 
		if (triged.gameObject.name == "sword1") {
			Score += 10;
			MyScore.text = " " + Score;
		} 
		if (triged.gameObject.name == "sword2") {
			Score += 15;
			MyScore.text = " " + Score;
		} 
		if (triged.gameObject.name == "sword3") {
			Score += 13;
			MyScore.text = " " + Score;
		} 
	}
}
