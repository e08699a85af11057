using System;
using UnityEngine;

/// <summary>
/// On the object "Vars": keeps the alien counters and spawns the next alien after one dies.
/// </summary>
[Serializable]
public class ad : MonoBehaviour
{
    /// <summary>
    /// Aliens killed so far. It also picks the next alien: Aliens[SharedTracker % Aliens.Length].
    /// </summary>
    [NonSerialized]
    public static int SharedTracker;
    [NonSerialized]
    public static int SharedDistroyd;
    /// <summary>
    /// Set by a dying alien; the next Update spawns its successor and clears it.
    /// </summary>
    [NonSerialized]
    public static bool instaMe;

    public GameObject[] Aliens = new GameObject[0];
    public Transform SpawnPoint;

    public virtual void Update()
    {
        if (instaMe)
        {
            instaMe = false;
            if (Aliens.Length > 0)
                Instantiate(Aliens[SharedTracker % Aliens.Length], SpawnPoint.position, SpawnPoint.rotation);
        }
    }

    /// <summary>
    /// Sent by PlayerFight2 at game over, so the next game starts from the first alien.
    /// </summary>
    public virtual void ResetTracker()
    {
        SharedTracker = 0;
        SharedDistroyd = 0;
        instaMe = false;
    }
}
