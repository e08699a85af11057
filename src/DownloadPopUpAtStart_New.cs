/*
 * Fetches promotional game data once per app session and shows it in a popup. A static flag stops
 * later scene loads from repeating the request. The coroutine parses the JSON and keeps the store
 * link for OpenGameInMarket. It shows the popup after a 2 s delay and shrinks long names to fit.
 * Buttons call AnimateUpAndDestroy to close it.
 */
using UnityEngine;
using System.Collections;
using PRIDALIN;
using System.Collections.Generic;

public class DownloadPopUpAtStart_New: MonoBehaviour {
	public GameObject MoreGamePopup;
	public TextMesh myGameName;
	public GameObject TranspernetBG;
	public Transform TargetPosition;
	private float CurrentLength;
	public Transform GameNameParent;
	/// <summary>
	/// Static, so it survives scene reloads; only the first Start in a session starts the request.
	/// </summary>
	public static bool shown = false;

	private string GameLink=string.Empty;
	public float MaximumLength=20;
	private Vector3 GameNameScale =Vector3.zero;
	private Vector3 StartPos;

	// Use this for initialization
	void Start () {
		PRIDALINPromotionV2.Instance.AtGameStart ();
		MoreGamePopup.SetActive (false);

		if (!shown) {
			shown = true;
			StartCoroutine (LoadAndShow ());
		}

	
	}

	IEnumerator LoadAndShow(){
		WWW www = new WWW ("http://promo.example/PromoService.aspx");
		yield return www;
		// Responses of three characters or fewer are treated as empty.
		if(www.error == null && www.text.Length>3){
			string data = www.text;
			if(www.error==null){
				Dictionary<string,object> decoded =  ANMiniJSON.Json.Deserialize(data) as Dictionary<string,object>;
				object gameName=string.Empty;
				object gameLink=string.Empty;
				
				// Both the Name and PackageName keys are required; otherwise no popup is shown.
				if(decoded==null || !decoded.TryGetValue("Name",out gameName) || !decoded.TryGetValue("PackageName",out gameLink))
					yield break;
				
				gameLink="market://details?id="+gameLink;
				GameLink=(string)gameLink;
				
				
				yield return new WaitForSeconds(2f);
				MoreGamePopup.SetActive(true);
			


				StartPos = MoreGamePopup.transform.localPosition;
				MoreGamePopup.SetActive (true);
				
				TranspernetBG.SetActive (true);

				
				CurrentLength =((string)gameName).Length;
				if(CurrentLength >MaximumLength)
				{
					// Example: MaximumLength 20 and a 25-character name give a scale of 0.8 on x
					// and y.
					float RelativeLength =(MaximumLength /CurrentLength);
					
					GameNameScale.x =GameNameScale.y =RelativeLength;
					
					GameNameParent.localScale =GameNameScale;
					
					
				}
				
				myGameName.text=(string)gameName;
				

			}
		}
	}
	
	
	public void AnimateUpAndDestroy(){
		MoreGamePopup.SetActive (false);
		Invoke ("EnableInput", 0.1f);
		Destroy (gameObject, 0.1f);
	}
	
	void EnableInput(){
	}
	
	public void OpenGameInMarket(){//call on yes button
		
		// GameLink stays empty unless LoadAndShow got as far as building the link.
		Application.OpenURL(GameLink);
	}
}
