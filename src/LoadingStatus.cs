using UnityEngine;

public class LoadingStatus : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		// A progress of 1 means level 2 is fully streamed and ready to load.
		if (Application.GetStreamProgressForLevel (2) == 1f)
		{
			print ("please wait....");
			Application.LoadLevel (2);
		}
		
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			Application.LoadLevel (0);
		}
	}
}
