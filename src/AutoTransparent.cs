using UnityEngine;

/// <summary>
/// Added by ClearSight to an obstacle between the camera and the player. The renderer fades through
/// a transparent shader while BeTransparent is called every frame; the first frame without a call
/// restores the shader and colour and removes this component.
/// </summary>
public class AutoTransparent : MonoBehaviour {

	public float TargetAlpha = 0.3f;
	/// <summary>
	/// Alpha lost per second, so a fully opaque obstacle reaches TargetAlpha in about 0.35 s.
	/// </summary>
	public float FadeSpeed = 2f;

	private Material material;
	private Color originalColor;
	private Shader originalShader;
	private bool calledThisFrame;

	/// <summary>
	/// May come right after AddComponent, before Awake or Start, so the material is fetched here.
	/// </summary>
	public void BeTransparent () {
		if (material == null) {
			material = GetComponent<Renderer>().material;
			originalColor = material.color;
			originalShader = material.shader;
			// An opaque shader ignores alpha, so the fade needs a transparent one.
			material.shader = Shader.Find("Transparent/Diffuse");
		}
		calledThisFrame = true;
	}

	// LateUpdate runs after every Update, so a missing call this frame means the view is clear.
	void LateUpdate () {
		if (!calledThisFrame) {
			if (material != null) {
				material.shader = originalShader;
				material.color = originalColor;
			}
			Destroy(this);
			return;
		}
		calledThisFrame = false;

		Color color = material.color;
		color.a = Mathf.MoveTowards(color.a, TargetAlpha, FadeSpeed * Time.deltaTime);
		material.color = color;
	}
}
