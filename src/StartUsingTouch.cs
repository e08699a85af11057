/*
 * Steps through six character prefabs, one step per touch that ends. Each step destroys the clone
 * spawned last and spawns the next prefab in the order 1, 2, 3, 4, 5, 6 and back to 1.
 * CharacterNum holds the number of the prefab just spawned. Because it starts at 1, the first
 * touch spawns Character2, and Character1 appears only on the sixth touch.
 */
using System;
using UnityEngine;

[Serializable]
public class StartUsingTouch : MonoBehaviour
{
    /// <summary>
    /// This is the number of the last spawned character. Only 1 to 6 lead anywhere; with any other
    /// value a touch changes nothing.
    /// </summary>
    public int CharacterNum;
    /// <summary>
    /// This holds the live clone. It stays empty until the first touch, and the next step destroys
    /// it.
    /// </summary>
    public GameObject CurrentCharacter;

    public GameObject Character1;
    public GameObject Character2;
    public GameObject Character3;
    public GameObject Character4;
    public GameObject Character5;
    public GameObject Character6;

    public StartUsingTouch() => CharacterNum = 1;


    // Update is called once per frame  
    public virtual void Update() => playerSwitch();

    public virtual void playerSwitch()
    {
        // Only the first touch is read, in the frame its phase is Ended, so each finger lift makes
        // one step. Mouse input is ignored.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            if (CharacterNum == 1)
            {
                // A Unity object tests false when it is null or already destroyed, so the first
                // step skips Destroy.
                if (CurrentCharacter)
                {
                    Destroy(CurrentCharacter);
                }
                // Instantiate with no position copies the prefab at the prefab's own position and
                // rotation.
                CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character2);
                CharacterNum = 2;
            }
            else
            {
                if (CharacterNum == 2)
                {
                    if (CurrentCharacter)
                    {
                        Destroy(CurrentCharacter);
                    }
                    CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character3);
                    CharacterNum = 3;
                }
                else
                {
                    if (CharacterNum == 3)
                    {
                        if (CurrentCharacter)
                        {
                            Destroy(CurrentCharacter);
                        }
                        CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character4);
                        CharacterNum = 4;
                    }
                    else
                    {
                        if (CharacterNum == 4)
                        {
                            if (CurrentCharacter)
                            {
                                Destroy(CurrentCharacter);
                            }
                            CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character5);
                            CharacterNum = 5;
                        }
                        else
                        {
                            if (CharacterNum == 5)
                            {
                                if (CurrentCharacter)
                                {
                                    Destroy(CurrentCharacter);
                                }
                                CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character6);
                                CharacterNum = 6;
                            }
                            else
                            {
                                if (CharacterNum == 6)
                                {
                                    if (CurrentCharacter)
                                    {
                                        Destroy(CurrentCharacter);
                                    }
                                    // Here the cycle wraps from 6 back to 1.
                                    CurrentCharacter = (GameObject) UnityEngine.Object.Instantiate(Character1);
                                    CharacterNum = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void Main()
    {
    }
}
