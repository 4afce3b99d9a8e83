/*
 * Listens to the microphone through a Windows keyword recognizer and turns each recognized phrase
 * into a scare search on the scare manager. Awake keeps one instance alive across scene loads and
 * destroys any later copies. Start maps every phrase to the same action and starts recognition
 * when consent is 1. After a hit, Update keeps the recognizer stopped for five seconds of
 * cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Windows.Speech;
using System;

public class testVoiceRecogScript : MonoBehaviour
{

    public static testVoiceRecogScript instance;
    KeywordRecognizer recog;
    /// <summary>
    /// This phrase-to-action table also supplies the recognizer's vocabulary, which is fixed when
    /// Start builds the recognizer, so a phrase added later is never heard.
    /// </summary>
    Dictionary<string, Action> actions = new Dictionary<string, Action>();
    int consent; //1 for on, 0 for off

    float cooldownTimer;

    string scene;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        consent = 1; //turn the consent on
    }

    // Use this for initialization
    void Start ()
    {
        scene = SceneManager.GetActiveScene().name;

        // Dictionary.Add throws on a repeated key, so every phrase in this list must be unique.
        actions.Add("this is scary", ScareSearch);
        actions.Add("did you hear that", ScareSearch);
        actions.Add("was that real", ScareSearch);
        actions.Add("oh my god", ScareSearch);
        actions.Add("whats up", ScareSearch);
        actions.Add("like and subscribe", ScareSearch);
        actions.Add("happys humble burger farm", ScareSearch);
        actions.Add("happys humble burger barn", ScareSearch);
        actions.Add("is this real", ScareSearch);
        actions.Add("is this fake", ScareSearch);
        actions.Add("is this a dream", ScareSearch);
        actions.Add("am i dreaming", ScareSearch);
        actions.Add("its your boy", ScareSearch);
        actions.Add("whats going on", ScareSearch);

        actions.Add("obscura programming", ScareSearch);
        actions.Add("obscura biotech", ScareSearch);
        actions.Add("paragon", ScareSearch);
        actions.Add("tiny build", ScareSearch);
        actions.Add("scythe dev team", ScareSearch);

        actions.Add("sammy the surly salmon", ScareSearch);
        actions.Add("petey the portly pig", ScareSearch);
        actions.Add("charlie the chillin chicken", ScareSearch);
        actions.Add("world star hip hop dot calm", ScareSearch);

        // A phrase must be recognized at medium confidence or better before OnPhraseRecognized
        // fires.
        recog = new KeywordRecognizer(actions.Keys.ToArray(), ConfidenceLevel.Medium);

        recog.OnPhraseRecognized += KeywordDetected;
        if (consent == 1)
        {
            recog.Start();
        }

    }

    private void KeywordDetected(PhraseRecognizedEventArgs keyword)
    {
        // The recognized text comes from the same keys this table was built from, so the lookup
        // always finds an entry.
        actions[keyword.text].Invoke();
        cooldownTimer = 5; //to reset back to false, you need 5 seconds of cooldown
    }

    public void SpawnHappy()
    {
        scareManagerScript.instance.SpawnHappy();
    }

    void ScareSearch()
    {
        Debug.Log("Initiating scare search based on keyword"); // to avoid any sort of confusion
        scareManagerScript.instance.ScareSearch();
    }

    // Update is called once per frame
    void Update()
    {

        if (cooldownTimer > 0)
        {
            // This counts down in scaled time, so the cooldown does not advance while timeScale is
            // 0.
            cooldownTimer -= Time.deltaTime;
        }

        //restart the recognizer once the cooldown has run out, stop it while cooling down
        if (cooldownTimer <= 0)
        {
            if (!recog.IsRunning)
            {
                recog.Start();
            }
        } else
        {
            if (recog.IsRunning)
            {
                recog.Stop();
            }
        }
        
    }
}
