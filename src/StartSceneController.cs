/*
 * Reacts to a left click or a new touch by casting a ray into the scene. The name of the first
 * object hit decides the action: it steps PlayerSelection forward or prints a message.
 */
using System;
using UnityEngine;

[Serializable]
public class StartSceneController : MonoBehaviour
{
    public GameObject Character1;
    public GameObject Character2;
    public GameObject Character3;
    public GameObject Character4;
    public GameObject Character5;
    public GameObject Character6;

    public int PlayerSelection;

    public StartSceneController() => PlayerSelection = 1;


    // Update is called once per frame  
    public virtual void Update()
    {
        // Carries on only in a frame where the left button went down or the first touch has just
        // begun; otherwise it returns early.
        if (!Input.GetMouseButtonDown(0))
        {
            if (Input.touchCount <= 0)
            {
                return;
            }
            if (Input.GetTouch(0).phase != TouchPhase.Began)
            {
                return;
            }
        }
        var hit = new RaycastHit();
        // The ray is always built from Input.mousePosition, in the touch case too, and it reaches
        // at most 10000 units.
        var ray = camera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction*10000, Color.yellow);
        if (!Physics.Raycast(ray, out hit, 10000))
        {
            return;
        }
        // Names must match exactly. ArrowNext moves 1 to 2 and 2 to 3; at 3 or any other value
        // PlayerSelection stays as it is.
        if (hit.transform.gameObject.name.Equals("ArrowNext"))
        {
            if (PlayerSelection == 1)
            {
                PlayerSelection = 2;
            }
            else if (PlayerSelection == 2)
            {
                PlayerSelection = 3;
            }
        }
        if (hit.transform.gameObject.name.Equals("ArrowRight"))
        {
            print("Next Player...");
        }
        if (hit.transform.gameObject.name.Equals("PlusButton"))
        {
            print("PlusPressed");
        }
    }

    public void Main()
    {
    }
}
