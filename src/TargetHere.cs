using UnityEngine;

public class TargetHere : MonoBehaviour {


	public GameObject TestCharInCS;
	public Transform TRTestCharInCS;

	public static Transform TRTestCharInCSCopy;

	public startScene jsScript;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		TestCharInCS = jsScript.testChar;
		TRTestCharInCS = TestCharInCS.transform;
		// Republished each frame as a static. The last instance to run Update sets it.
		TRTestCharInCSCopy = 	TRTestCharInCS;
	}
	/// <summary>
	/// Finds startScene by type name on this same object; Update relies on it.
	/// </summary>
	void Awake()
	{
		jsScript = GetComponent("startScene") as startScene;
	}
	
}
