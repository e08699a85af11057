/*
 * Runs one alien enemy. A repeating timer started in Start stores the player's squared distance,
 * and Update reads that value each frame to show or hide the radar spot, choose the attack or walk
 * animation and hurt the player. Weapon hits arrive through OnTriggerEnter, which shows blood and
 * lowers power1. The LifeStatus coroutine is started on every Update and does nothing until power1
 * reaches zero; then it runs the death sequence and removes the alien ten seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Alien04SetUp : MonoBehaviour
{
    public Transform PlayerSource;

    /// <summary>
    /// Holds the squared distance to the player, so every threshold it is compared with is a
    /// squared length too. The large starting value makes the alien count as far away until the
    /// first FindDistance call.
    /// </summary>
    public float DistAlien1;

    public GameObject monBlood;

    /// <summary>
    /// Hit points, lowered by weapon hits. LifeStatus starts the death sequence once this is zero
    /// or below.
    /// </summary>
    public int power1;

    public GameObject AlienSpot;

    /// <summary>
    /// Squared radar range: 90 means about 9.5 world units.
    /// </summary>
    public float MaximumDistance;

    public GameObject MonsterDead;

    /// <summary>
    /// Template used for the drop spawned at death. Start does not look it up, so it must be set on
    /// the component.
    /// </summary>
    public GameObject PlayerPower;

    public Alien04SetUp()
    {
        DistAlien1 = 9999.99f;
        power1 = 10;
        MaximumDistance = 90f;
    }

    public virtual void Start()
    {
        // The first call comes after 2 seconds and then every 0.1 seconds, so PlayerSource,
        // assigned on the next line, is set before FindDistance reads it.
        InvokeRepeating("FindDistance", 2, 0.1f);
        PlayerSource = GameObject.FindGameObjectWithTag("Player").transform;
        AlienSpot = transform.FindChild("AlienSpot4").gameObject;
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
        // A squared distance under 20 is about 4.5 units, the attack range.
        if (DistAlien1 < 20)
        {
            GetComponent<Animation>().CrossFade("attack2");
            AnimationState attackState = GetComponent<Animation>()["attack2"];
            // Damage of 25 is sent only on a frame where the attack2 state is enabled and its time
            // is exactly zero, not on every frame spent in range.
            if (attackState.enabled && attackState.time == 0)
                PlayerSource.SendMessage("ApplyDamage", 25, SendMessageOptions.DontRequireReceiver);
        }
        else if (DistAlien1 > 20 && DistAlien1 < 365)
        {
            // Between 20 and 365 squared, roughly 4.5 to 19 units, the walk loop plays at double
            // speed. Farther than that, the branch below plays it at normal speed.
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

        // A new coroutine starts every frame and ends at once while power1 is above zero. The
        // death branch disables this script, so no further ones start.
        StartCoroutine(LifeStatus());
    }

    public virtual void OnTriggerEnter(Collider triged)
    {
        // Blood shows for any collider tagged PlayerWeapon while the player is attacking, and
        // HideBlood hides it again 3 seconds later.
        if (triged.gameObject.tag == "PlayerWeapon" && playAnim.IsAttacking)
        {
            monBlood.active = true;
            Invoke("HideBlood", 3);
        }

        // Damage depends on the object's name, not its tag: axe1 and sword1 take 1, axe2 and
        // sword2 take 2, morningstar01 and sword3 take 3. From 10, four morningstar01 hits give 7,
        // 4, 1 and then -2, and the next Update begins the death.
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
            // PlayerPower itself is moved, one axis at a time, to 3 units above the alien, and
            // then a copy is spawned at that point.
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
            // Disabling the script stops Update, but this coroutine keeps running through the wait
            // below.
            enabled = false;
            MonsterDead.active = true;
            gameObject.GetComponent<AIFollow>().enabled = false;
            gameObject.GetComponent<Collider>().enabled = false;
            GetComponent<Animation>().Play("death");
            Instantiate(PlayerPower, PlayerPower.transform.position, transform.rotation);
            yield return new WaitForSeconds(10);
            // Destroy takes effect at the end of the frame, so the statements after it still run.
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
