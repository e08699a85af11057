/*
 * Shows the respawn message each time this object is enabled.
 */
using UnityEngine;

public class RespawnTimer : MonoBehaviour {
	
	public TextMesh RespawnText;
	
	void OnEnable () {
		RespawnText.text = "Respawing...";
	}
}
