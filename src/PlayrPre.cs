/*
 * Resets the shared static score to zero in Awake, so each load of this object's scene starts
 * scoring from zero.
 */
using UnityEngine;

public class PlayrPre : MonoBehaviour {


	// Use this for initialization
	void Awake () {
		ScoreScript.Score = 0;
	}
	
	void Start () {

		
	}
	void Update () {

		if (PRIDALIN.InputX.GetKey (KeyCode.Escape)) {

		
		}
		
	}
}
