using UnityEngine;

/// <summary>
/// Draws health as a green bar over a red one, inside a fixed 100x20 screen box.
/// </summary>
public class HealthBar : MonoBehaviour
{
	
	private Texture2D background,foreground;
	
	public float health = 50;
	public int maxHealth = 100;
	
	private
		
		Rect box = new Rect(10, 10,100, 20);
	
	void Start ()
	{
		// Create two new single pixel texture2d
		background =new Texture2D(1,1, TextureFormat.RGB24,false);
		foreground =new Texture2D(1,1, TextureFormat.RGB24,false);
		
		// Set the colour of  the textures
		background.SetPixel(0,0,Color.red); 
		foreground.SetPixel(0,0,Color.green);
		
		background.Apply();
		foreground.Apply();
		
	}
	
	
	void Update ()
	{
		// Horizontal input changes health by up to 1 per frame, and the result is clamped to
		// 0..maxHealth.
		health += Input.GetAxisRaw("Horizontal");
		if (health < 0) health = 0;
		if (health > maxHealth) health = maxHealth;
	}
	
	
	/// <summary>
	/// The fill width is box.width * health / maxHealth. For example, 50 of 100 gives a green bar
	/// 50 pixels wide.
	/// </summary>
	void OnGUI()
	{
		GUI.BeginGroup(box); // Begin a group so everything is local
		
		// Draw the background image
		GUI.DrawTexture( new Rect(0,0,box.width, box.height), background, ScaleMode.StretchToFill);
		
		// As forground image need to be resize according to Health So linke 
		GUI.DrawTexture( new Rect(0,0,box.width* health / maxHealth, box.height), foreground, ScaleMode.StretchToFill );
		
		GUI.EndGroup();
	}
}
