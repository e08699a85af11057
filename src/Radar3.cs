/*
 * Draws a radar in the top-right corner with immediate-mode GUI: a background texture, then a 2x2
 * blip for every object carrying one of the configured tags. Each blip sits at the object's
 * ground-plane distance and bearing from centerObject, rotated by that object's yaw. Nothing is
 * drawn while centerObject is unset.
 */
using UnityEngine;

public class Radar3 : MonoBehaviour {
	
	public Texture radarBG;
	public Transform centerObject ;
	
	public float mapScale = 0.3f;
	public float RadarSize = 150;
	public float maxDist = 200;
	
	private Vector2  mapCenter ;
	
	[System.Serializable]
	public class RComp
	{
		public Texture OnRadar ;
		public string TagName ;
	}
	
	public RComp[ ] RadaObjects;
	
	public void OnGUI ()
	{
		if(centerObject){
			Rect pos = new Rect (Screen.width - 50 - RadarSize , 50 , RadarSize , RadarSize);
			GUI.DrawTexture (pos,radarBG, ScaleMode.StretchToFill);
			mapCenter = new Vector2(Screen.width - 50 - RadarSize / 2  ,50 + RadarSize / 2);
			
			foreach(RComp rc in RadaObjects)
			{
				GameObject[] goA = GameObject.FindGameObjectsWithTag(rc.TagName);
				foreach(GameObject go in goA)
				{
					drawBlip(go , rc.OnRadar);
				}
			}
		}
		
	}
	
	private void drawBlip (GameObject go , Texture aTexture)
	{
		Vector3 centerPos = centerObject.position;
		Vector3 gameobjectPos = go.transform.position ;
		float objectDist = Vector3.Distance(centerPos , gameobjectPos);
		
		float xMagnitude = centerPos.x - gameobjectPos.x ;
		float zMagnitude = centerPos.z - gameobjectPos.z ;
		
		// The bearing from the x and z differences is offset by 270 degrees and the center
		// object's yaw, so the blips turn with the player.
		float _playerAngle = Mathf.Atan2(xMagnitude , zMagnitude) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y ;
		
		float xPosNew = objectDist * Mathf.Cos(_playerAngle * Mathf.Deg2Rad);
		float yPosNew = objectDist * Mathf.Sin(_playerAngle * Mathf.Deg2Rad);
		
		// Example: an object 100 units away lands 30 px from the center at mapScale 0.3; objects
		// beyond maxDist are skipped, and 200 units maps to 60 px, inside the 75 px radius of a
		// 150 px radar.
		xPosNew *= mapScale ;
		yPosNew *= mapScale ;
		
		if(objectDist <= maxDist){
			GUI.DrawTexture(new Rect(mapCenter.x + xPosNew , mapCenter.y + yPosNew , 2, 2) , aTexture);
		}
	}
	
}
