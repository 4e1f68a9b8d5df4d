/*
 * Holds the hero's health and relays animation and pickup moments to listeners through static
 * events. OnEnable doubles healthLeft and totalHealth when a stored flag is 1. ApplyDamage then
 * lowers healthLeft, clamps it at zero and broadcasts healthLeft/totalHealth through
 * NormalizedHealthLeft. Start stops a leg collider, found by a fixed child path, from colliding
 * with the environment colliders and with the hero's own capsule. It keeps that collider enabled
 * only on the levels LegColliderManager lists.
 */
using UnityEngine;
using System.Collections;


public class HeroControllerExtension : MonoBehaviour
{
    public delegate void NormalizedHealth(float value);
    public delegate void PickedUpPerson();
    public delegate void SwitchPerson();
    public static event NormalizedHealth NormalizedHealthLeft;
    public static event PickedUpPerson HasPickedUpPerson;
    public static event SwitchPerson SwitchPersons;

    public float healthLeft;
    public float totalHealth;
    public GameObject miniGun;
    public GameObject rocketLauncher;
    public GameObject[] flyParticles;
    public CapsuleCollider rightLegCollider;
    public MeshCollider[] environmentColliders;

    void OnEnable()
    {
        if (PlayerPrefs.GetInt(MyPlayerPrefs.doubleHealth, 0) == 1)
        {
            // Both fields are scaled together so the ratio stays the same; e.g. 100/100 becomes
            // 200/200 and still reports 1.
            healthLeft *= 2f;
            totalHealth *= 2f;
        }
    }

    void Start()
    {
        // The lookup depends on the exact child order of the hero's hierarchy; reordering or
        // removing any child on this path makes it fail.
        rightLegCollider = this.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<CapsuleCollider>();
        for (int i = 0; i < environmentColliders.Length; i++)
        {
            Physics.IgnoreCollision(rightLegCollider, environmentColliders[i]);
        }
        Physics.IgnoreCollision(rightLegCollider, this.GetComponent<CapsuleCollider>());
        if (!LegColliderManager())
        {
            rightLegCollider.enabled = false;
        }
    }

    public void ApplyDamage(float damage)
    {
        this.GetComponent<HeroCtrl>().GotHit();
        healthLeft -= damage;
        // Clamping keeps the reported ratio at or above 0 when damage exceeds what is left; e.g.
        // 30 of 100 health taking 50 damage reports 0 instead of -0.2.
        if (healthLeft < 0)
        {
            healthLeft = 0;
        }
        float normalizedHealth = normalizeHealth();
        if (NormalizedHealthLeft != null)
        {
            NormalizedHealthLeft(normalizedHealth);
        }
    }

    /// <summary>
    /// Returns 1 at full health and 0 when empty, given that healthLeft starts no higher than
    /// totalHealth.
    /// </summary>
    float normalizeHealth()
    {
        return healthLeft / totalHealth;
    }

    public void pickupAnimHandler()
    {
        // The pickup flag on HeroCtrl is cleared before the animator is switched.
        this.GetComponent<HeroCtrl>().SetPickUpAnimValue(false);
        this.GetComponent<HeroCtrl>().ChangeAnimator();
    }

    public void HasPickedUp()
    {
        if (HasPickedUpPerson != null)
        {
            HasPickedUpPerson();
        }
    }

    public void SwitchPersonInHand()
    {
        if (SwitchPersons != null)
        {
            SwitchPersons();
        }
    }

    public void SetFlyParticles(bool check)
    {
        for (int i = 0; i < flyParticles.Length; i++)
        {
            flyParticles[i].SetActive(check);
        }
    }

    void OnTriggerEnter(Collider other)
    {
    }

    public void ActiveCollider() 
    {
        StopCoroutine(DeactivateCollider());

    }

    IEnumerator  DeactivateCollider() 
    {
        yield return new WaitForSeconds(1.5f);
      
    }

    bool LegColliderManager()
    {
        int level = GameConstants.currentLevel;
        // Only these level numbers keep the leg collider active; on any other level Start disables
        // it.
        if (level == 2 || level == 4 || level == 7 || level == 8 || level == 10 || level == 11 || level == 12)
        {
            return true;
        }
        return false;
    }
}
