// Stand-in for the iTween tweening library: only ColorTo, a linear fade of the renderer's material colour.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Renderer targetRenderer;
    private Color from;
    private Color to;
    private float duration;
    private float elapsed;
    private bool finished;

    /// <summary>
    /// Fades the target's renderer.material.color from its current colour to color over time
    /// seconds of scaled time. A later call on the same object replaces the running fade; a target
    /// without a renderer is left alone.
    /// </summary>
    public static void ColorTo(GameObject target, Color color, float time)
    {
        Renderer found = target.GetComponent<Renderer>();
        if (found == null)
        {
            return;
        }

        iTween tween = target.GetComponent<iTween>();
        if (tween == null || tween.finished)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.targetRenderer = found;
        tween.from = found.material.color;
        tween.to = color;
        tween.duration = time;
        tween.elapsed = 0f;
    }

    void Update()
    {
        if (finished)
        {
            return;
        }

        elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        targetRenderer.material.color = new Color(
            from.r + (to.r - from.r) * t,
            from.g + (to.g - from.g) * t,
            from.b + (to.b - from.b) * t,
            from.a + (to.a - from.a) * t);

        if (t >= 1f)
        {
            finished = true;
            Destroy(this);
        }
    }
}
