using UnityEngine;

/// <summary>
/// Declares no fields and no behaviour of its own.
/// </summary>
public class TargetPlatform : MonoBehaviour
{

	// Use this for initialization
	void Awake() {
	}
	
	// Update is called once per frame
	void Update() {
	}
}
