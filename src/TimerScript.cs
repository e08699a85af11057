/*
 * Shows the time since Awake on a TextMesh in every frame, in the form minutes:seconds:hundredths.
 */
using System;
using UnityEngine;

[Serializable]
public class TimerScript : MonoBehaviour
{
    private float startTime;
    public string textTime;

    public TextMesh mt;

    public virtual void Awake() => startTime = Time.time;

    public virtual void Update()
    {
        float t = Time.time - startTime;
        int min = (int) (t/60);
        int sec = (int) (t%60);
        // For t = 75.25 s the values are min 1, sec 15 and fraction 25, so the text reads
        // "01:15:025".
        int fraction = (int) ((t*100)%100);
        textTime = string.Format("{0:00}:{1:00}:{2:000}", min, sec, fraction);
        mt.text = string.Empty + textTime;
    }

    public void Main()
    {
    }
}
