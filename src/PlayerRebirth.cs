/*
 * Hides the object of ActvePlayer while A is held down and shows it again in every frame A is up.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerRebirth : MonoBehaviour
{
    public Transform ActvePlayer;


    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            ActvePlayer.active = false;
        }
        else
        {
            ActvePlayer.active = true;
        }
    }

    public void Main()
    {
    }
}
