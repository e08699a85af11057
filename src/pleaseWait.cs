using UnityEngine;

public class pleaseWait : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Loads PlayMode01 as soon as this starts. The scene must be in the build settings.
		Application.LoadLevel ("PlayMode01");
	}

}
