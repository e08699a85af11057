using UnityEngine;

public class InitTheAds : MonoBehaviour {
	
	
	/// <summary>
	/// This field is static, so its value is shared by all instances and kept across scene loads.
	/// </summary>
	public static bool IsInitCompleted=false;
	// Use this for initialization
	
	//Function calls before any start function only once
	void Awake()
	{
		if(!IsInitCompleted)
		{
		}
	}
	
	void Start () {
		
	}
}
