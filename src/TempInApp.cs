/*
 * Draws a single IMGUI button. A click sets only a local string, which the method never uses.
 */
using System;
using UnityEngine;

[Serializable]
public class TempInApp : MonoBehaviour
{
    /// <summary>
    /// Start this instance.
    /// </summary>  
    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        // The line breaks and tabs in the label make the button tall.
        if (GUILayout.Button("Click\n\nHere\n\n\n\n\n\t\tFor InApp"))
        {
            string publicKey = "your public key from the Android developer portal here";
        }
    }

    public void Main()
    {
    }
}
