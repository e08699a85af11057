/*
 * On a click or new touch, casts a ray from this object's camera through the pointer; hitting an
 * object named Start plays ClickSound and loads the Start Scene.
 */
using UnityEngine;

public class StartUpScript : MonoBehaviour 
{
	public AudioClip ClickSound;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// && binds tighter than ||, so the touch test needs a first touch that just began.
		if (PRIDALIN.InputX.GetMouseButtonDown (0) || PRIDALIN.InputX.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)
		{

			Ray ray = GetComponent<Camera>().ScreenPointToRay (PRIDALIN.InputX.mousePosition);
		
			RaycastHit hit = new RaycastHit ();
		
			if (Physics.Raycast (ray, out hit)) {
				Debug.DrawLine (transform.position, ray.direction * 1000, Color.yellow);
		
				if (hit.transform.name == "Start") {
					GetComponent<AudioSource>().PlayOneShot (ClickSound);
					Application.LoadLevel ("Start Scene");
					hit.transform.GetComponent<Collider>().enabled = false;
				}
			}
		}
	}
}
