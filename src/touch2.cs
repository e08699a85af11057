/*
 * For each touch, casts a ray up to 1000 units from the main camera and logs a message while a
 * finger rests still on an object named BtnUP.
 */
using System;
using UnityEngine;

[System.Serializable]
public class touch2 : MonoBehaviour
{
	public virtual void Update()
	{


		for (int i = 0; i < Input.touchCount; i++)
		{
			RaycastHit raycastHit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
			if (Physics.Raycast(ray, out raycastHit, 1000))
			{
				if (raycastHit.transform.gameObject.name == "BtnUP")
				{
					if (Input.GetTouch(i).phase == TouchPhase.Stationary)
					{
						Debug.Log("Hi This is multi touch");
					}
				}
			}
		}
	}

}
