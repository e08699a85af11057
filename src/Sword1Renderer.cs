/*
 * Holds a single public flag, RendStatus, and has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Sword1Renderer : MonoBehaviour
{
    public bool RendStatus;

    public void Main()
    {
    }
}
