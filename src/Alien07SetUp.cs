/*
 * Runs one alien enemy, which uses its own child named AlienSpot7 as its radar marker. Start
 * schedules repeated squared-distance updates toward the player. Each Update reads that distance
 * to toggle the marker, pick the attack or walk animation and send damage. Weapon hits arrive
 * through OnTriggerEnter, which shows blood and lowers power1. The LifeStatus coroutine, started
 * from every Update, acts only once power1 reaches zero, spawning a drop and destroying the alien
 * after ten seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Alien07SetUp : MonoBehaviour
{
    public Transform PlayerSource;

    /// <summary>
    /// Squared distance to the player, so 20, 365 and MaximumDistance are all squared lengths. It
    /// starts large, so the alien is treated as distant until the first update.
    /// </summary>
    public float DistAlien1;

    public GameObject monBlood;

    /// <summary>
    /// Hit points. Death begins once this is zero or below.
    /// </summary>
    public int power1;

    public GameObject AlienSpot;

    /// <summary>
    /// Squared radar range, about 9.5 units for 90.
    /// </summary>
    public float MaximumDistance;

    public GameObject MonsterDead;

    /// <summary>
    /// Template for the drop at death. Start does not assign it, so it must be set on the
    /// component.
    /// </summary>
    public GameObject PlayerPower;

    public Alien07SetUp()
    {
        DistAlien1 = 9999.99f;
        power1 = 10;
        MaximumDistance = 90f;
    }

    public virtual void Start()
    {
        // The first call comes 2 seconds in and repeats every 0.1 seconds, after PlayerSource has
        // been assigned on the next line.
        InvokeRepeating("FindDistance", 2, 0.1f);
        PlayerSource = GameObject.FindGameObjectWithTag("Player").transform;
        AlienSpot = transform.FindChild("AlienSpot7").gameObject;
        monBlood = transform.FindChild("MonsterBlood").gameObject;
        // The spot, blood and death effects are this alien's own children, found even while hidden,
        // so two aliens never switch each other's. Blood and death are hidden at start.
        if (monBlood.active)
            monBlood.active = false;
        MonsterDead = transform.FindChild("MonsterDead").gameObject;
        if (MonsterDead.active)
            MonsterDead.active = false;
    }

    public virtual void FindDistance()
    {
        DistAlien1 = (PlayerSource.position - transform.position).sqrMagnitude;
    }

    public virtual void Update()
    {
        InRadarRange();
        // A squared distance below 20, about 4.5 units, is attack range.
        if (DistAlien1 < 20)
        {
            GetComponent<Animation>().CrossFade("attack2");
            AnimationState attackState = GetComponent<Animation>()["attack2"];
            // This alien deals 28 damage, sent only on a frame where attack2 is enabled with its
            // time exactly zero.
            if (attackState.enabled && attackState.time == 0)
                PlayerSource.SendMessage("ApplyDamage", 28, SendMessageOptions.DontRequireReceiver);
        }
        else if (DistAlien1 > 20 && DistAlien1 < 365)
        {
            // For 20 to 365 squared, about 4.5 to 19 units, the walk loop runs at speed 2. Farther
            // away, the next branch uses speed 1.
            GetComponent<AudioSource>().Stop();
            GetComponent<Animation>()["move_loop"].speed = 2;
            GetComponent<Animation>().CrossFade("move_loop");
        }
        else if (DistAlien1 > 365)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<Animation>()["move_loop"].speed = 1;
            GetComponent<Animation>().CrossFade("move_loop");
        }

        // A coroutine is started each frame and finishes immediately until power1 drops to zero or
        // below. After that the script disables itself.
        StartCoroutine(LifeStatus());
    }

    public virtual void OnTriggerEnter(Collider triged)
    {
        // Blood shows on contact with any collider tagged PlayerWeapon while the player attacks,
        // and it clears after 3 seconds.
        if (triged.gameObject.tag == "PlayerWeapon" && playAnim.IsAttacking)
        {
            monBlood.active = true;
            Invoke("HideBlood", 3);
        }

        // The damage per hit comes from the object's name: 1 for axe1 or sword1, 2 for axe2 or
        // sword2, 3 for morningstar01 or sword3. Ten axe1 hits take power1 from 10 to 0.
        if (triged.gameObject.name == "axe1" && playAnim.IsAttacking)
        {
            power1--;
            Debug.Log("axe1 touched" + power1);
        }
        else if (triged.gameObject.name == "axe2" && playAnim.IsAttacking)
        {
            power1 -= 2;
            Debug.Log("axe2 touched");
        }
        else if (triged.gameObject.name == "morningstar01" && playAnim.IsAttacking)
        {
            power1 -= 3;
            Debug.Log("morningstar01 touched");
        }
        else if (triged.gameObject.name == "sword1" && playAnim.IsAttacking)
        {
            power1--;
            Debug.Log("sword1 touched");
        }
        else if (triged.gameObject.name == "sword2" && playAnim.IsAttacking)
        {
            power1 -= 2;
            Debug.Log("sword2 touched");
        }
        else if (triged.gameObject.name == "sword3" && playAnim.IsAttacking)
        {
            power1 -= 3;
            Debug.Log("sword3 touched");
        }
    }

    public virtual IEnumerator LifeStatus()
    {
        if (power1 <= 0)
        {
            // PlayerPower is moved axis by axis to 3 units above the alien, and a copy of it is
            // then spawned at that spot.
            Vector3 powerPosition = PlayerPower.transform.position;
            powerPosition.x = transform.position.x;
            PlayerPower.transform.position = powerPosition;
            powerPosition = PlayerPower.transform.position;
            powerPosition.y = transform.position.y + 3;
            PlayerPower.transform.position = powerPosition;
            powerPosition = PlayerPower.transform.position;
            powerPosition.z = transform.position.z;
            PlayerPower.transform.position = powerPosition;
            AlienSpot.active = false;
            // Update stops here, but this coroutine keeps running through the wait.
            enabled = false;
            MonsterDead.active = true;
            gameObject.GetComponent<AIFollow>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
            GetComponent<Animation>().Play("death");
            Instantiate(PlayerPower, PlayerPower.transform.position, transform.rotation);
            yield return new WaitForSeconds(10);
            // Removal happens at the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            power1 = 12;
            ad.SharedTracker++;
            ad.SharedDistroyd++;
            ad.instaMe = true;
        }
    }

    public virtual void HideBlood()
    {
        monBlood.active = false;
    }

    public virtual void InRadarRange()
    {
        if (DistAlien1 < MaximumDistance)
            AlienSpot.active = true;
        else
            AlienSpot.active = false;
    }

    public virtual void Main()
    {
    }
}
