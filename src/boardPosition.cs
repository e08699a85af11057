/*
 * At start, places one copy of sourceObj at a fixed point given in screen pixels.
 */
using System;
using UnityEngine;

[Serializable]
public class boardPosition : MonoBehaviour
{
    public GameObject sourceObj;

    /// <summary>
    /// Start this instance.
    /// </summary>  
    public virtual void Start()
    {
        // Screen pixels count from the bottom-left corner. The z value is the distance in world
        // units in front of the camera.
        var pos = new Vector3(130, 490, 0);
        var worldPos = Camera.main.ScreenToWorldPoint(pos);
        // This is placed with no rotation and no parent.
        GameObject.Instantiate(sourceObj, worldPos, Quaternion.identity);
    }

    public virtual void Update()
    {
    }

    public void Main()
    {
    }
}
