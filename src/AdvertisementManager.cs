using UnityEngine;

/// <summary>
/// Has no behaviour; the interstitial is shown from PlayerFight2 on game over.
/// </summary>
public class AdvertisementManager : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
