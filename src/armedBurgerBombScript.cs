/*
 * A throwable explosive: interacting arms it and starts a five-second countdown, after which it
 * damages, pushes and destroys what lies within 7 units and then removes itself. Interact is the
 * entry point. It calls Usage to flip the armed state, tag and indicator lights, then
 * ForceExplosion to run the CountDown coroutine. Trigger callbacks keep touchingWater current, and
 * while it is true Interact only shows a localized popup instead. OnThrow clears usable, so Usage
 * does nothing until Interact sets it again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameManagement;
using UnityEngine;

/// <summary>
/// A crafted item made out of a burger that explodes after being armed and throwing it.
/// </summary>
public class armedBurgerBombScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }
    /// <summary>
    /// Also drives the object's tag: "NO" while armed and "Crafted Item" while not. backpackScript
    /// only picks up items tagged "Crafted Item", so an armed bomb stays out of the backpack.
    /// </summary>
    public bool armed;
    [SerializeField] private AudioClip[] explosionSounds;
    AudioSource source;
    ParticleSystem particle;
    [SerializeField] private AudioClip countdown;
    [SerializeField] private AudioSource idleTick;
    [SerializeField] private MeshRenderer[] indicators;
    [SerializeField] private AudioSource countdownSound;
    [SerializeField] private AudioSource explosionSource;
    [SerializeField] private AudioSource armSound;
    public bool touchingWater = false;
    bool attached;

    public void OnThrow()
    {
        usable = false;
    }

    public void Usage()
    {
        // Ignored while usable is false, which OnThrow sets.
        if (usable)
        {
            armed = !armed;
            armSound.Play();
            if (armed == true)
            {
                idleTick.Play();
                // indicators[0] shows the disarmed state and indicators[1] the armed state;
                // exactly one of them is enabled after each call.
                indicators[0].enabled = false;
                indicators[1].enabled = true;
                transform.tag = "NO";
            }
            if (armed == false)
            {
                idleTick.Stop();
                indicators[0].enabled = true;
                indicators[1].enabled = false;
                transform.tag = "Crafted Item";
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
        particle = GetComponentInChildren<ParticleSystem>();
    }

    public void ForceExplosion()
    {
        StartCoroutine(CountDown());
    }
    IEnumerator CountDown()
    {
        // The collider goes off at once, so the bomb stops registering contacts during the
        // countdown.
        GetComponent<BoxCollider>().enabled = false;
        idleTick.Stop();
        countdownSound.Play();
        yield return new WaitForSeconds(5.0f);
        explosionSource.clip = explosionSounds[UnityEngine.Random.Range(0, explosionSounds.Length)];
        // Unparented so the explosion sound keeps playing after this object is destroyed at the
        // end; the particle system is detached the same way further down.
        explosionSource.transform.parent = null;
        explosionSource.Play();
        particle.Play();
        // Gathers everything within 7 units, but the explosion force below uses a 5-unit radius.
        // Bodies between 5 and 7 units still go through the damage checks but get no push.
        Collider[] cols = Physics.OverlapSphere(transform.position, 7.0f);
        foreach (Collider col in cols)
        {
            //Burger Bomb
            burgerBombScript bb = col.GetComponentInParent<burgerBombScript>();
            // Other bombs in range are destroyed outright rather than set off.
            if (bb != null)
            {
                Destroy(bb.transform.gameObject);
            }

            var rayhitcheck = col.GetComponent<RayFire.RayfireRigid>();

            //Dismemberment
            if (rayhitcheck != null)
            {
                // Colliders on layer 29 are excluded from this damage.
                if (rayhitcheck.transform.gameObject.layer != 29)
                {
                    rayhitcheck.ApplyDamage(50001, transform.position, 0);
                    // Demolish only runs once the applied damage has reached maxDamage and a
                    // rootParent is set.
                    if (rayhitcheck.damage.currentDamage >= rayhitcheck.damage.maxDamage && rayhitcheck.rootParent)
                    {
                        rayhitcheck.Demolish();
                    }
                }
            }
            {
                //Explosion Force
                Rigidbody rb = col.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    rb.AddExplosionForce(1500, transform.position, 5.0f);
                }

                //Hurt player
                if (col.transform.name == "Main Character")
                {
                    // The player is recognized by object name and loses 3 health for each matching
                    // collider.
                    playerHudScript.instance.RemoveHealth(3, "normal");
                }

                //Kill Skins
                IExplodable exp = col.transform.GetComponent<IExplodable>();
                if (exp != null)
                {
                    exp.OnExplosion();
                }

                //Steam Achievement
                try
                {
                    // Runs once for every collider found. Any exception from the Steamworks calls
                    // is swallowed, so the loop keeps going.
                    Steamworks.SteamUserStats.SetAchievement("ACH_BarnEscape");
                    Steamworks.SteamUserStats.StoreStats();
                }
                catch
                {
                }
            }
        }
        // Detached before Destroy so the particles already playing outlive the bomb.
        particle.transform.parent = null;
        Destroy(gameObject);
    }

    public void Interact()
    {
        if (touchingWater == false)
        {
            // Usage flips armed from whatever state it was in, and the countdown starts either
            // way.
            usable = true;
            Usage();
            ForceExplosion();
        }
        else
        {
            // show schlock popup
            switch (progressManager.instance.language)
            {
                // A language with no case here shows no popup.
                case "English":
                    UtilityScript.ContextPopup("Draining the Basement", "I need to drain the water first!");
                    break;
                case "Spanish":
                    UtilityScript.ContextPopup("Drenaje del sótano", "Primero tienes que drenar el agua.");
                    break;
                case "Portuguese":
                    UtilityScript.ContextPopup("Drenando o porão", "Você precisa drenar a água antes!");
                    break;
                case "Russian":
                    UtilityScript.ContextPopup("Осушение подвала", "Сначала избавьтесь от воды!");
                    break;
                case "French":
                    UtilityScript.ContextPopup("Vider la cave", "Tu dois commencer par vider l'eau\u00A0!");
                    break;
                case "Turkish":
                    UtilityScript.ContextPopup("Bodrum Katının Suyunu Boşaltmak", "İlk önce suyu boşaltman gerek!");
                    break;
                case "Simplified Chinese":
                    UtilityScript.ContextPopup("地下室抽水", "得先把水放干净！");
                    break;
                case "Traditional Chinese":
                    UtilityScript.ContextPopup("地下室淹水", "你得先將水排掉！");
                    break;
                case "Korean":
                    UtilityScript.ContextPopup("지하실 물 빼기", "우선 물을 빼야 합니다!");
                    break;
                case "Japanese":
                    UtilityScript.ContextPopup("地下室を排水しています", "まず排水しなければなりません！");
                    break;
                case "Italian":
                    UtilityScript.ContextPopup("Prosciugamento del seminterrato", "Prima bisogna prosciugare l'acqua!");
                    break;
                case "German":
                    UtilityScript.ContextPopup("Keller trockenlegen", "Du musst zuerst das Wasser ablassen!");
                    break;
                case "Polish":
                    UtilityScript.ContextPopup("Osuszenie piwnicy", "Najpierw musisz odprowadzić wodę!");
                    break;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // touchingWater follows entering and leaving "Water"-tagged triggers, so it clears again
        // once the bomb leaves the water.
        if (other.tag == "Water")
        {
            touchingWater = true;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Water")
        {
            touchingWater = false;
        }
    }
}
