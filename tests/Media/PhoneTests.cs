/*
 * The constructor builds the player, an objective label, the subtitle bar with its English and
 * Spanish cards, and the boss phone manager, whose source records every clip it plays. Helpers
 * build each caller: a boss call trigger, the communicator, the museum call, the post-sewers call
 * and the vacation phone. Tests drive these callers through trigger messages, Interact or elapsed
 * time. They check which saved keys get set, which subtitle card and objective show, the popup,
 * and whether the caller has destroyed itself. Heard turns the manager's recorded clips into
 * names, so a full call reads Answer, the call's clip, then Hang Up. The `== null` checks rely on
 * Unity treating destroyed objects as equal to null.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.Video;
using Xunit;

// The boss's calls, the communicator and the vacation phone.
public class PhoneTests : MediaTest
{
    AudioSource line;
    readonly TextMeshProUGUI subtitle, objective;
    readonly Collider player;

    public PhoneTests()
    {
        player = Player();
        objective = Label("Objective Text");
        subtitle = Subtitles();
        Build("Boss Phone", go =>
        {
            var manager = go.AddComponent<bossPhonecallManager>();
            manager.bossCallSource = line = Source(go);
            Set(manager, "answer", Clip("Answer", 0.5f));
            Set(manager, "hangup", Clip("Hang Up", 0.5f));
        });
    }

    /// <summary>
    /// Names of the clips the boss manager's source has played, in order.
    /// </summary>
    string[] Heard => line.played.Select(c => c.name).ToArray();

    [Fact]
    public void ACallIsAnsweredSpokenAndHungUp()
    {
        // Answer is 0.5 s long and the call is 4 s long. The windows checked are: Answer by 0.45
        // s, the call by 4.65 s, and Hang Up only between 4.65 and 4.85 s.
        bossPhonecallManager.instance.PlayCall(Clip("Boss", 4f));
        Host.Seconds(0.45f);
        Assert.Equal(new[] { "Answer" }, Heard);
        Host.Seconds(4.2f);
        Assert.Equal(new[] { "Answer", "Boss" }, Heard);
        Host.Seconds(0.2f);
        Assert.Equal(new[] { "Answer", "Boss", "Hang Up" }, Heard);
    }

    /// <summary>
    /// The trigger fires on day 3 once the player has worked, and its key is bosscall3. Subtitle
    /// card 1 reads "English 1", and after the call its listener sets the objective. The step lets
    /// the trigger remove itself when its checks fail.
    /// </summary>
    bossPhoneCallTriggerScript BossTrigger(bool noChecks = false)
    {
        bossPhoneCallTriggerScript trigger = null;
        Build("Boss Call Trigger", go =>
        {
            trigger = go.AddComponent<bossPhoneCallTriggerScript>();
            trigger.playerprefID = "bosscall3";
            trigger.dayCheck = 3;
            trigger.hasWorked = 1;
            trigger.noChecksNeeded = noChecks;
            trigger.subtitle = true;
            trigger.subtitleID = 1;
            Set(trigger, "bossCallClip", Clip("Boss", 4f));
            trigger.afterBossCall.AddListener(() => trigger.SetObjective("Go to the freezer"));
        });
        Host.Step();
        return trigger;
    }

    [Fact]
    public void TheBossCallsOnceOnItsDayWithItsSubtitleThenTheEventFollows()
    {
        Progress.currentDay = 3;
        Progress.hasWorked = 1;
        FileBasedPrefs.SetInt("Subtitles", 1);
        bossPhoneCallTriggerScript trigger = BossTrigger();
        // The second entry adds nothing: Heard ends with a single Answer, Boss, Hang Up, and the
        // key is set to 1 at once.
        trigger.SendMessage("OnTriggerEnter", player);
        trigger.SendMessage("OnTriggerEnter", player);
        Assert.Equal(1, FileBasedPrefs.GetInt("bosscall3"));
        // The subtitle card appears between 1.1 and 1.15 s after entry. The objective appears
        // between 6.05 and 6.15 s, and by then the trigger has destroyed itself.
        Host.Seconds(1.1f);
        Assert.Equal("", subtitle.text);
        Host.Seconds(0.05f);
        Assert.Equal("English 1", subtitle.text);
        Host.Seconds(4.9f);
        Assert.Equal("", objective.text);
        Host.Seconds(0.1f);
        Assert.Equal("Go to the freezer", objective.text);
        Assert.True(trigger == null);
        Assert.Equal(new[] { "Answer", "Boss", "Hang Up" }, Heard);
    }

    /// <summary>
    /// The rows show that noChecks only skips the day check. On day 2 without it the trigger is
    /// gone, and with it the trigger stays. If bosscall3 is already 1, the trigger is gone either
    /// way.
    /// </summary>
    [Theory]
    [InlineData(false, 2, 0, false)]
    [InlineData(false, 3, 1, false)]
    [InlineData(true, 2, 0, true)]
    [InlineData(true, 3, 1, false)]
    public void ABossCallTriggerStaysOnlyOnItsDayAndUntilHeard(bool noChecks, int day, int heard, bool stays)
    {
        Progress.currentDay = day;
        Progress.hasWorked = 1;
        FileBasedPrefs.SetInt("bosscall3", heard);
        Assert.Equal(stays, BossTrigger(noChecks) != null);
    }

    phoneScript Communicator(out AudioSource ring, out MeshRenderer light)
    {
        phoneScript phone = null;
        AudioSource r = null;
        MeshRenderer l = null;
        Build("Communicator", go =>
        {
            phone = go.AddComponent<phoneScript>();
            Set(phone, "phoneConvos", new[] { Clip("Welcome", 5f) });
            Set(phone, "phoneRing", r = Source("Ring", go.transform, 30f));
            Set(phone, "phoneSource", Source("Voice", go.transform));
            Set(phone, "blinkLight", l = Child(go, "Light").AddComponent<MeshRenderer>());
            Set(phone, "equipSound", Source("Equip", go.transform));
            Set(phone, "sub", new GameObject("Subtitle Delay").AddComponent<specialSubScript>());
        });
        Host.Step();
        (ring, light) = (r, l);
        return phone;
    }

    [Theory]
    [InlineData("English", "The Communicator", "Your boss will chime in now and then, be sure to listen closely!")]
    [InlineData("Spanish", "Comunicador", "Tu jefe se pondrá en contacto contigo de vez en cuando, así que presta atención.")]
    public void TheCommunicatorRingsOnTheFirstMorningAndAnsweringIntroducesTheBoss(string language, string title, string text)
    {
        Progress.language = language;
        phoneScript phone = Communicator(out AudioSource ring, out MeshRenderer light);
        Assert.True(ring.isPlaying);
        Assert.True(light.enabled);
        // The light starts on and is off 1.05 s later, while the ring is still sounding.
        Host.Seconds(1.05f);
        Assert.False(light.enabled);

        // Answering destroys the phone, sets day2phone, shows the localized popup, plays the equip
        // sound and starts the boss manager's Answer. Card 0 of the language follows within 1.4 s.
        phone.Interact();
        Host.Step();
        Assert.True(phone == null);
        Assert.Equal(1, FileBasedPrefs.GetInt("day2phone"));
        Assert.Equal((title, text, true), Shown(Box));
        Assert.True(GameObject.Find("Equip").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "Answer" }, Heard);
        Host.Seconds(1.4f);
        Assert.Equal(language + " 0", subtitle.text);
    }

    [Fact]
    public void OnceAnsweredTheCommunicatorIsGone()
    {
        FileBasedPrefs.SetInt("day2phone", 1);
        // With day2phone already 1, the phone is gone after its first step and never rings.
        Assert.True(Communicator(out AudioSource ring, out _) == null);
        Assert.False(ring.isPlaying);
    }

    GameObject MuseumCall(bool playtest = false)
    {
        return Build("Museum Call", go =>
        {
            var call = go.AddComponent<museumBossCallScript>();
            call.playtest = playtest;
            Set(call, "playerpref", "museumcall");
            Set(call, "source", Clip("Museum", 6f));
        });
    }

    [Fact]
    public void AfterPeteyTheBossCallsAtTheMuseumFromDayFiveOnce()
    {
        // From day 5, with Petey beaten, the first step shows card 2 and sets museumcall. The 6 s
        // call has ended by 6.9 s, and the object removes itself before 7.1 s.
        Progress.currentDay = 5;
        Progress.defeatPetey = 1;
        GameObject call = MuseumCall();
        Host.Step();
        Assert.Equal("English 2", subtitle.text);
        Assert.Equal(1, FileBasedPrefs.GetInt("museumcall"));
        Host.Seconds(6.9f);
        Assert.Equal(new[] { "Answer", "Museum", "Hang Up" }, Heard);
        Assert.True(call != null);
        Host.Seconds(0.2f);
        Assert.True(call == null);

        // A second museum call finds the key set and removes itself. The count of played clips
        // stays at 3.
        GameObject again = MuseumCall();
        Host.Step();
        Assert.True(again == null);
        Assert.Equal(3, line.played.Count);
    }

    [Fact]
    public void BeforeDayFiveOrInPlaytestTheMuseumCallWaits()
    {
        // Day 4 is too early. On day 6 with playtest on, the call also waits. After 10 s neither
        // has played a clip or set the key.
        Progress.currentDay = 4;
        Progress.defeatPetey = 1;
        GameObject early = MuseumCall();
        Host.Step();
        Progress.currentDay = 6;
        GameObject playtest = MuseumCall(playtest: true);
        Host.Seconds(10f);
        Assert.True(early != null && playtest != null);
        Assert.Empty(line.played);
        Assert.Equal(0, FileBasedPrefs.GetInt("museumcall"));
    }

    GameObject SewersCall() => Build("Post Sewers Call", go =>
    {
        var call = go.AddComponent<postSewersBossCall>();
        call.playerpref = "sewercall";
        Set(call, "bossCallClip", Clip("Escape", 5f));
        Set(call, "gasp", Source("Gasp", go.transform));
    });

    [Theory]
    [InlineData("English", "Escape the Simulation")]
    [InlineData("Spanish", "Huye de la simulación")]
    public void AfterTheSewersTheCallSendsThePlayerToEscape(string language, string goal)
    {
        Progress.language = language;
        // The Sewers key has to be 1 for the call to exist at all.
        FileBasedPrefs.SetInt("Sewers", 1);
        GameObject call = SewersCall();
        call.SendMessage("OnTriggerEnter", player);
        Assert.True(GameObject.Find("Gasp").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, FileBasedPrefs.GetInt("sewercall"));
        Assert.Equal(language + " 3", subtitle.text);
        // The 5 s call sets FinalEscape and the localized objective between 5.9 and 6.1 s after
        // entry, and then destroys itself.
        Host.Seconds(5.9f);
        Assert.Equal(0, FileBasedPrefs.GetInt("FinalEscape"));
        Host.Seconds(0.2f);
        Assert.Equal(goal, objective.text);
        Assert.Equal(1, FileBasedPrefs.GetInt("FinalEscape"));
        Assert.True(call == null);
    }

    [Fact]
    public void BeforeTheSewersOrOnceHeardThereIsNoSewersCall()
    {
        // Without the Sewers key the call removes itself, and with sewercall already set it does
        // too.
        Assert.True(SewersCall() == null);
        FileBasedPrefs.SetInt("Sewers", 1);
        FileBasedPrefs.SetInt("sewercall", 1);
        Assert.True(SewersCall() == null);
    }

    [Fact]
    public void TheVacationPhoneRingsTwiceAndEachCallMovesTheStoryOn()
    {
        GameObject weeks = null;
        AudioSource whatsGoingOn = null;
        Animator sky = null;
        Build("Nuke", go =>
        {
            var nuke = go.AddComponent<nukeScript>();
            sky = go.AddComponent<Animator>();
            Set(nuke, "nukeParts", Enumerable.Range(0, 5).Select(i => Child(go, "Blast " + i).AddComponent<ParticleSystem>()).ToArray());
            Set(nuke, "alarms", new AudioSource[0]);
            Set(nuke, "doorBlocker", Child(go, "Door Blocker"));
        });
        new GameObject("Start Pos");
        Build("Bungalow", go =>
        {
            var bungalow = go.AddComponent<bungalowSceneManager>();
            Set(bungalow, "fadeInSources", new AudioSource[0]);
            Set(bungalow, "motor", player.GetComponent<KinematicCharacterController.KinematicCharacterMotor>());
            foreach (string f in new[] { "weeksLater", "bungalowClutter", "whiteFadeIn", "beginning", "yearsLater", "decadesLater", "video" })
                Set(bungalow, f, Child(go, f));
            weeks = go.transform.Find("weeksLater").gameObject;
            // weeksLater starts inactive, so its activation after the first call is the visible
            // change being checked.
            weeks.SetActive(false);
            go.transform.Find("video").gameObject.AddComponent<VideoPlayer>();
            Set(bungalow, "whatsGoingOn", whatsGoingOn = Source("What's Going On", go.transform));
        });
        vacationPhoneScript phone = null;
        AudioSource ring = null, call = null;
        Build("Vacation Phone", go =>
        {
            phone = go.AddComponent<vacationPhoneScript>();
            Set(phone, "ring", ring = Source("Ring", go.transform, 60f));
            Set(phone, "phonecall", call = Source("First Call", go.transform, 12f));
            Set(phone, "secondCall", Clip("Second Call", 12f));
        });
        Host.Step();

        // The phone is set ringing, then answered. Answering stops the ring and plays the first
        // call on the phonecall source.
        phone.StartRinging();
        phone.Interact();
        Assert.False(ring.isPlaying);
        Assert.True(Played(call, "First Call"));
        Host.Seconds(14.4f);
        Assert.True(weeks.activeSelf);
        Host.Seconds(2.2f);
        Assert.Contains("SkyChange", sky.firedTriggers);
        Host.Seconds(15f);
        // By 31.6 s the phone is ringing again. The second answer plays the Second Call clip on
        // that same source.
        Assert.True(ring.isPlaying);
        phone.Interact();
        Assert.True(Played(call, "Second Call"));
        // What's Going On starts between 41.9 and 42.1 s after the second answer.
        Host.Seconds(41.9f);
        Assert.False(whatsGoingOn.isPlaying);
        Host.Seconds(0.2f);
        Assert.True(whatsGoingOn.isPlaying);
    }

    [Theory]
    [InlineData("English", "Telephone", "It's not ringing")]
    [InlineData("French", "Téléphone", "Il ne sonne pas")]
    public void TheVacationPhoneSaysSoWhenItIsNotRinging(string language, string title, string text)
    {
        Progress.language = language;
        vacationPhoneScript phone = null;
        Build("Vacation Phone", go =>
        {
            phone = go.AddComponent<vacationPhoneScript>();
            Set(phone, "ring", Source("Ring", go.transform));
            Set(phone, "phonecall", Source("First Call", go.transform));
        });
        // Without a ring, answering only shows the localized "not ringing" popup, and callIndex
        // stays 0.
        phone.Interact();
        Assert.Equal((title, text, true), Shown(Box));
        Assert.Equal(0, phone.callIndex);
    }
}
