/*
 * Exercises the Prefs API from EncryptedPlayerPrefs: with Fetch off it writes a string, int and
 * float under fixed keys and saves; with Fetch on it reads them back and prints each value, or a
 * tampered message when the getter returns false.
 */
using UnityEngine;
using EncryptedPlayerPrefs;
using System;

public class Test : MonoBehaviour
{
	public bool Fetch;

	private string outData;

	private void Start ()
    {
        Prefs.Init();
        Prefs.Init();
        if(!Fetch)
        {
            Prefs.SetString("StringKey", "In the end");
            Prefs.SetInt("IntKey", 534);
            Prefs.SetFloat("FloatKey", 14.678f);
            Prefs.Save();
        }
        else
        {
            string StringData;
            // Each getter reports success through its bool return, and the out value is printed
            // only when it is true.
            if (Prefs.GetString("StringKey", out StringData))
            {
                print("String : " + StringData);
            }
            else
            {
                print("String Tampered");
            }

            int IntData;
            if (Prefs.GetInt("IntKey", out IntData))
            {
                print("Int : " + IntData);
            }
            else
            {
                print("Int Tampered");
            }

            float FloatData;
            if (Prefs.GetFloat("FloatKey", out FloatData))
            {
                print("Float : " + FloatData);
            }
            else
            {
                print("Float Tampered");
            }
        }
	}

	void Update ()
	{
		
	}

    void OnGUI()
    {
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), outData);
    }

   
}
