/*
 * Raycasts from this camera on each click or touch. It only looks at purchase buttons, matched by
 * name, while PurchaseGameObject is active.
 */
using UnityEngine;
using PRIDALIN;

public class InAppPurchase : MonoBehaviour {
	
	public GameObject PurchaseGameObject;
	
	void Start () {
		
	}
	
	
	void Update () {

		if(InputX.GetMouseButtonDown(0) || (InputX.touchCount>0 && Input.GetTouch (0).phase == TouchPhase.Began))
		{
		
			Ray myray = GetComponent<Camera>().ScreenPointToRay(InputX.mousePosition);
			RaycastHit hit = new RaycastHit();
			
			if(Physics.Raycast(myray,out hit))
			{
				Debug.DrawLine(transform.position, myray.direction*1000, Color.yellow);
			}
			
			// On a miss, hit keeps its default value with a null transform, so this check skips
			// name matching.
			if(PurchaseGameObject.activeSelf && hit.transform != null)
			{
				if(hit.transform.gameObject.name=="PurchaseFullVersion")
				{
				}
				if(hit.transform.gameObject.name=="RestorePurchase")
				{
				}
			}
			

		}

	}
}
