/*
 * Pauses and resumes the game from the keyboard, setting Time.timeScale and switching which
 * textures are visible. Update calls the key handler every frame.
 */
using UnityEngine;

public class PlayControl : MonoBehaviour {
	public GUITexture txtPlay;
	public GUITexture txtPause;
	public GUITexture txtStop;
	
	void ControlByKey()
	{
		// GetKey reports a held key, so this repeats on every frame the key stays down.
		if (Input.GetKey(KeyCode.Escape)) {
			Time.timeScale =0;
			txtPlay.enabled= true;
			txtPause.enabled =false;
			txtStop.enabled=false;
			
			
		}
		if (Input.GetKey(KeyCode.P)) {
			Time.timeScale =1;
			txtPlay.enabled= false;
			txtPause.enabled =true;
			txtStop.enabled=true;
			
		}
	}
	void ControlByTouch()
	{
		if (Input.touchCount > 0)
		{
			
		}
		
	}
	// Use this for initialization
	void Start () {
		// The game starts running, so the play texture stays hidden until Escape pauses it.
		txtPlay.enabled= false;
	}
	
	// Update is called once per frame
	void Update () {
		
		ControlByKey ();
	}
}
