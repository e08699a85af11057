/*
 * Switches the shown weapon and shield through six fixed pairings while
 * RayCastToDetactPlane.weaponSwitch is true. Start schedules two calls in order. AlocateWeapon
 * first looks up each piece by name, then WeaponDisable hides all but axe1 and shield2. Each
 * Update branch sets CurrentWeapon, shows one weapon with its shield, hides the rest and moves
 * WeaponNum to the next pairing.
 */
using System;
using UnityEngine;

[Serializable]
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// This is the pairing the next switch will show, from 1 to 6. Any other value makes switching
    /// do nothing.
    /// </summary>
    public int WeaponNum;
    public GameObject CurrentWeapon;
    public GameObject WeaponBox;
    public GameObject axe1;
    public GameObject axe2;
    public GameObject morningStar;
    public GameObject shield1;
    public GameObject shield2;
    public GameObject sword1;
    public GameObject sword2;
    public GameObject sword3;

    public Weapon() => WeaponNum = 1;


    public virtual void Update()
    {
        // This is checked in every frame. While the flag stays true, the pairing moves on one step
        // per frame.
        if (RayCastToDetactPlane.weaponSwitch)
        {
            // The order is axe1, axe2, morningStar, sword1, sword2, sword3 and back to axe1. The
            // axes and the morning star go with shield2, and the swords with shield1.
            if (WeaponNum == 1)
            {
                CurrentWeapon = axe1;
                axe1.active = true;
                axe2.active = false;
                morningStar.active = false;
                sword1.active = false;
                sword2.active = false;
                sword3.active = false;
                shield1.active = false;
                shield2.active = true;
                // The starting state already shows axe1 with shield2. So the first switch from
                // WeaponNum 1 leaves the view as it was, and the second switch shows axe2.
                WeaponNum = 2;
            }
            else
            {
                if (WeaponNum == 2)
                {
                    CurrentWeapon = axe2;
                    axe1.active = false;
                    axe2.active = true;
                    morningStar.active = false;
                    sword1.active = false;
                    sword2.active = false;
                    sword3.active = false;
                    shield1.active = false;
                    shield2.active = true;
                    WeaponNum = 3;
                }
                else
                {
                    if (WeaponNum == 3)
                    {
                        CurrentWeapon = morningStar;
                        axe1.active = false;
                        axe2.active = false;
                        morningStar.active = true;
                        sword1.active = false;
                        sword2.active = false;
                        sword3.active = false;
                        shield1.active = false;
                        shield2.active = true;
                        WeaponNum = 4;
                    }
                    else
                    {
                        if (WeaponNum == 4)
                        {
                            CurrentWeapon = sword1;
                            axe1.active = false;
                            axe2.active = false;
                            morningStar.active = false;
                            sword1.active = true;
                            sword2.active = false;
                            sword3.active = false;
                            shield1.active = true;
                            shield2.active = false;
                            WeaponNum = 5;
                        }
                        else
                        {
                            if (WeaponNum == 5)
                            {
                                CurrentWeapon = sword2;
                                axe1.active = false;
                                axe2.active = false;
                                morningStar.active = false;
                                sword1.active = false;
                                sword2.active = true;
                                sword3.active = false;
                                shield1.active = true;
                                shield2.active = false;
                                WeaponNum = 6;
                            }
                            else
                            {
                                if (WeaponNum == 6)
                                {
                                    CurrentWeapon = sword3;
                                    axe1.active = false;
                                    axe2.active = false;
                                    morningStar.active = false;
                                    sword1.active = false;
                                    sword2.active = false;
                                    sword3.active = true;
                                    shield1.active = true;
                                    shield2.active = false;
                                    // Here the cycle wraps back to 1.
                                    WeaponNum = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual void Start()
    {
        // This uses the axe1 set in the Inspector. AlocateWeapon later replaces the field but does
        // not update CurrentWeapon.
        CurrentWeapon = axe1;
        // The order matters. GameObject.Find finds only active objects, so the lookup must come
        // before WeaponDisable deactivates them. WeaponDisable in turn needs the fields the lookup
        // fills.
        Invoke("AlocateWeapon", 0.001f);
        Invoke("WeaponDisable", 0.002f);
    }

    public virtual void AlocateWeapon()
    {
        // Find returns null when no active object has that name.
        axe1 = GameObject.Find("axe1");
        axe2 = GameObject.Find("axe2");
        morningStar = GameObject.Find("morningstar01");
        sword1 = GameObject.Find("sword1");
        sword2 = GameObject.Find("sword2");
        sword3 = GameObject.Find("sword3");
        shield1 = GameObject.Find("shield1");
        shield2 = GameObject.Find("shield2");
    }

    /// <summary>
    /// This leaves axe1 and shield2 active, which matches the pairing for WeaponNum 1.
    /// </summary>
    public virtual void WeaponDisable()
    {
        axe2.active = false;
        morningStar.active = false;
        sword1.active = false;
        sword2.active = false;
        sword3.active = false;
        shield1.active = false;
    }

    public void Main()
    {
    }
}
