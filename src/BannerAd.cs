using System;
using UnityEngine;
[Serializable]
public class BannerAd : MonoBehaviour
{

    // Use this for initialization
    public virtual void Start()
    {
    }

    /// <summary>
    /// Empty; Unity never calls Main by itself.
    /// </summary>
    public virtual void Main()
    {
    }

}
