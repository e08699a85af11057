using UnityEngine;
public class FullAdInPlayArea : MonoBehaviour {
	
	/// <summary>
	/// Static, so all instances share one timer. Start resets it to zero.
	/// </summary>
	public static float TempTimer = 0.0f;
    public float Timer;
	// Use this for initialization
	void Start () {
	TempTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
	TempTimer = TempTimer + Time.deltaTime;
        Timer = TempTimer;
        // Every 120 seconds of frame time, an interstitial load is requested and the timer
        // restarts.
        if (TempTimer > 120.0f)
		{
			PRIDALIN.PRIDALINAdManager.LoadGoogleInterstisialDelay();
			
			TempTimer =0.0f;
			print("Full Ad Called");
		}
	}
}
