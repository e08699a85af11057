/*
 * Checks keys every frame. Holding 1 loads scene index 0, and holding 2 loads index 4. The 1 key
 * wins if both are held. Pressing V opens a web page.
 */
using System;
using UnityEngine;

[Serializable]
public class SCeneSwitchTemp : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Alpha1))
        {
            // Application.LoadLevel takes the build index of a scene, not its name.
            Application.LoadLevel(0);
        }
        else
        {
            if (Input.GetKey(KeyCode.Alpha2))
            {
                Application.LoadLevel(4);
            }
        }
        // Opens the page once for each press of V.
        if (Input.GetKeyDown(KeyCode.V))
        {
            Application.OpenURL("http://www.eltetix.example/iphoneapps/eltetix.html");
        }
    }

    public void Main()
    {
    }
}
