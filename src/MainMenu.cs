/*
 * A right click starts an async load of scene index 1. While it runs, progress goes to a GUIText
 * and to an on-screen label.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public int counter;
	public AsyncOperation loadOp;
	public GUIText cntr;
	void Update ()
	{
		if (loadOp != null)
			cntr.text =string.Empty +loadOp.progress.ToString ();
		print ("===="+ counter);
		if(Input.GetMouseButtonDown(1)){
			loadOp = Application.LoadLevelAsync(1);
			
		}
	}
	
	
	// Use this for initialization
	void Start () {

	}
	
	void OnGUI() 
	{
		if (loadOp == null)
			return;
		// Example: progress 0.45 gives "Loading 45%".
		string myString = "Loading " + (loadOp.progress * 100).ToString () + "%";
		// Counts OnGUI calls, which can happen several times per frame.
		counter = counter + 1;
		myString = myString + " (" + counter.ToString () + ")";
		GUILayout.Label (myString);
	}
}
