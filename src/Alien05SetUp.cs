/*
 * Runs one alien enemy, which finds its own child named AlienSpot5 as its radar marker. A
 * repeating timer started in Start stores the player's squared distance, and Update uses it to
 * toggle the marker, choose the attack or walk animation and hurt the player. Weapon hits arrive
 * through OnTriggerEnter, which shows blood and lowers power1. The LifeStatus coroutine, started
 * on every Update, runs the death sequence once power1 reaches zero and removes the alien ten
 * seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Alien05SetUp : MonoBehaviour
{
    public Transform PlayerSource;

    /// <summary>
    /// Holds the squared distance to the player, so the 20, 365 and MaximumDistance thresholds are
    /// squared lengths. The starting value keeps the alien treated as distant until FindDistance
    /// first runs.
    /// </summary>
    public float DistAlien1;

    public GameObject monBlood;

    /// <summary>
    /// Hit points. Death begins once this is zero or below.
    /// </summary>
    public int power1;

    public GameObject AlienSpot;

    /// <summary>
    /// Compared against a squared distance, so 90 allows about 9.5 units.
    /// </summary>
    public float MaximumDistance;

    public GameObject MonsterDead;

    /// <summary>
    /// Template for the drop spawned at death. Unlike the other references it is not looked up in
    /// Start, so it must be set on the component.
    /// </summary>
    public GameObject PlayerPower;

    public Alien05SetUp()
    {
        DistAlien1 = 9999.99f;
        power1 = 10;
        MaximumDistance = 90f;
    }

    public virtual void Start()
    {
        // FindDistance first runs 2 seconds from now and then every 0.1 seconds, after
        // PlayerSource has been assigned below.
        InvokeRepeating("FindDistance", 2, 0.1f);
        PlayerSource = GameObject.FindGameObjectWithTag("Player").transform;
        AlienSpot = transform.FindChild("AlienSpot5").gameObject;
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
        // Attack range: a squared distance under 20, about 4.5 units.
        if (DistAlien1 < 20)
        {
            GetComponent<Animation>().CrossFade("attack2");
            AnimationState attackState = GetComponent<Animation>()["attack2"];
            // Damage of 25 goes out only on a frame where attack2 is enabled and sits exactly at
            // time zero, not on every frame in range.
            if (attackState.enabled && attackState.time == 0)
                PlayerSource.SendMessage("ApplyDamage", 25, SendMessageOptions.DontRequireReceiver);
        }
        else if (DistAlien1 > 20 && DistAlien1 < 365)
        {
            // For squared distances of 20 to 365, about 4.5 to 19 units, the walk loop runs at
            // double speed. Beyond 365 the next branch runs it at speed 1.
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

        // This starts a coroutine each frame, and it returns at once while power1 is positive.
        // Disabling the script on death stops further starts.
        StartCoroutine(LifeStatus());
    }

    public virtual void OnTriggerEnter(Collider triged)
    {
        // Any collider tagged PlayerWeapon shows blood while the player attacks, and the blood is
        // hidden after 3 seconds.
        if (triged.gameObject.tag == "PlayerWeapon" && playAnim.IsAttacking)
        {
            monBlood.active = true;
            Invoke("HideBlood", 3);
        }

        // The damage comes from the weapon's object name: 1 for axe1 or sword1, 2 for axe2 or
        // sword2, 3 for morningstar01 or sword3. Starting at 10, five sword2 hits bring power1 to
        // 0.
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
            // The PlayerPower object is moved axis by axis to the alien's position raised by 3,
            // and then a copy is spawned there.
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
            // Update stops from here on, but the coroutine continues through the ten-second wait.
            enabled = false;
            MonsterDead.active = true;
            gameObject.GetComponent<AIFollow>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
            GetComponent<Animation>().Play("death");
            Instantiate(PlayerPower, PlayerPower.transform.position, transform.rotation);
            yield return new WaitForSeconds(10);
            // The object is removed at the end of the frame, so the lines below still execute.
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
