/*
 * Makes a popup button shrink while pressed and restore on release. A full click is forwarded to
 * the linked DownloadPopUpAtStart_New.
 */
using UnityEngine;

public class PopupSelection : MonoBehaviour {
	public GameObject PopUpPerent;
	public DownloadPopUpAtStart_New PopupObject;
	private string ObjectName=string.Empty;
	public float ScaleFactor=0.5f;
	public Vector3 TouchedScale;
	public Vector3 DefaultScale;
	// Use this for initialization
	void Start () {
		ObjectName=gameObject.name;
		DefaultScale =transform.localScale; 
		
		//Haldving By
		TouchedScale =DefaultScale *ScaleFactor;
		
		
	}
	
	void OnMouseDown(){
		transform.localScale =TouchedScale;
	}
	
	void OnMouseUp(){
		
		transform.localScale =DefaultScale;
	}
	
	/// <summary>
	/// Fires only when the release happens over the same collider that was pressed.
	/// </summary>
	void OnMouseUpAsButton(){
		if (ObjectName == "NoToPopUp") {
			
			PopupObject.AnimateUpAndDestroy ();
			
		} else {
			// Any button not named NoToPopUp opens the store link before closing the popup.
			PopupObject.OpenGameInMarket ();
			PopupObject.AnimateUpAndDestroy ();
		}
		
		transform.localScale =DefaultScale;

	}
}
