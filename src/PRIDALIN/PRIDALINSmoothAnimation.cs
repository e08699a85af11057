using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
/// <summary>
/// Eases transforms' local positions for the promotion popups.
/// </summary>
public class PRIDALINSmoothAnimation : MonoBehaviour
{
    private static PRIDALINSmoothAnimation instance;

    public static PRIDALINSmoothAnimation Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("PRIDALINSmoothAnimation");
                instance = go.AddComponent<PRIDALINSmoothAnimation>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    /// <summary>
    /// Closer than this, the target is set exactly on its end point and the animation ends.
    /// </summary>
    private const float SnapDistance = 0.01f;

    /// <summary>
    /// The latest animation of each target; an older one still running for it stops.
    /// </summary>
    private readonly Dictionary<Transform, int> latest = new Dictionary<Transform, int>();
    private int counter;

    public void Animate(Transform target, Vector3 from, Vector3 to, float speed)
    {
        Animate(target, from, to, speed, 0f);
    }

    /// <summary>
    /// Puts target at from at once, then after delay seconds moves it towards to, covering
    /// speed * deltaTime of the remaining way each frame.
    /// </summary>
    public void Animate(Transform target, Vector3 from, Vector3 to, float speed, float delay)
    {
        target.localPosition = from;
        counter++;
        latest[target] = counter;
        StartCoroutine(Move(target, to, speed, delay, counter));
    }

    private IEnumerator Move(Transform target, Vector3 to, float speed, float delay, int id)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        while (IsLatest(target, id))
        {
            if (target == null)
            {
                latest.Remove(target);
            }
            else if (Vector3.Distance(target.localPosition, to) > SnapDistance)
            {
                target.localPosition = Vector3.Lerp(target.localPosition, to, speed * Time.deltaTime);
                yield return null;
            }
            else
            {
                target.localPosition = to;
                latest.Remove(target);
            }
        }
    }

    private bool IsLatest(Transform target, int id)
    {
        int current;
        return latest.TryGetValue(target, out current) && current == id;
    }
}
}
