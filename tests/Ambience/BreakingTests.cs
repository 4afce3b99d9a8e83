/*
 * Builds breakable props by hand, each with the sounds, particles and bodies its script is handed.
 * It then hits them through the host's collision call or a player trigger entry and checks what
 * the break leaves: hidden renderers, freed rigidbodies, played sounds, and spawned or destroyed
 * objects. The second case runs immersive items through cold, heat and a hit over game time. The
 * third returns an object that has fallen off the map and damages RayFire objects with the space
 * key. Each case runs one Host.Step before its first hit, so every script's Start has run.
 */
using RayFire;
using RootMotion.Dynamics;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Things that break. Each script takes its hit, shows or sounds the break and goes.
public class BreakingTests : GameTest
{
    public BreakingTests() : base("City") { }

    static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// A thrown object: a rigidbody of the given mass with a box collider, returned as the collider
    /// that Host.Collide uses as the other body.
    /// </summary>
    static Collider Thrown(string name, float mass)
    {
        var go = new GameObject(name);
        go.AddComponent<Rigidbody>().mass = mass;
        return go.AddComponent<BoxCollider>();
    }

    [Fact]
    public void BreakableThingsBreakOnAHardHit()
    {
        var brick = Thrown("Brick", 2f);
        var player = new GameObject("Main Character").AddComponent<CapsuleCollider>();
        // The same vector, 12 along z, is passed for every hit in this case.
        var hit = new Vector3(0, 0, 12);

        var glass = Build("Window", go =>
        {
            go.AddComponent<MeshCollider>();
            go.AddComponent<MeshRenderer>();
            var script = go.AddComponent<glassBreakScript>();
            Set(script, "impactSounds", new[] { Clip("Glass Hit") });
            Set(script, "breakSounds", new[] { Clip("Glass Break") });
        });
        // The shard's 2 s disappear timer ends inside the final 4 s run, after which the shard is
        // expected gone.
        var shard = Build("Shard", go => { go.AddComponent<Rigidbody>(); go.AddComponent<autoDeleteBreakScript>().disappearTimer = 2f; });
        var speaker = Build("Speaker", go =>
        {
            // The speaker starts kinematic with a 60 s music clip. The break should free its body,
            // swap its clip for the break sound, and retag it Equippable on layer 31.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<AudioSource>().clip = Clip("Music", 60f);
            go.AddComponent<breakableSpeakerScript>().breakSound = Clip("Speaker Break");
        });
        // The cover is a separate kinematic body; kicking the vent with kickPower 10 should free
        // it and give it a velocity.
        Rigidbody ventCover = new GameObject("Vent Cover").AddComponent<Rigidbody>();
        ventCover.isKinematic = true;
        ParticleSystem smoke = null;
        AudioSource ventSound = null;
        var vent = Build("Vent", go =>
        {
            smoke = go.AddComponent<ParticleSystem>();
            ventSound = go.AddComponent<AudioSource>();
            ventSound.clip = Clip("Vent Break");
            var script = go.AddComponent<breakableVentScript>();
            script.kickPower = 10f;
            Set(script, "vent", ventCover);
            Set(script, "ventSmoke", smoke);
            Set(script, "ventBreakSound", ventSound);
        });
        // The smoke is stopped and playOnAwake turned off after the build, so the playing checked
        // later comes from the vent trigger.
        smoke.Stop();
        ventSound.playOnAwake = false;

        // The HUD's horror cue sounds when the spotlight falls.
        AudioSource horror = null;
        Build("Player HUD", go =>
        {
            var hud = go.AddComponent<playerHudScript>();
            // The HUD script is added disabled, yet its horror source is expected to play once the
            // spotlight falls.
            hud.enabled = false;
            horror = go.AddComponent<AudioSource>();
            Set(hud, "horrorSource", horror);
            Set(hud, "horrorCues", new[] { Clip("Horror Cue") });
        });
        Rigidbody lamp = null;
        ParticleSystem sparks = null;
        AudioSource impact = null;
        var spotlight = Build("Spotlight", go =>
        {
            go.AddComponent<Rigidbody>();
            lamp = new GameObject("Lamp").AddComponent<Rigidbody>();
            // The lamp is a kinematic child of the spotlight; after the break the spotlight object
            // is gone, while the lamp survives unparented and non-kinematic.
            lamp.isKinematic = true;
            lamp.transform.SetParent(go.transform);
            impact = new GameObject("Impact").AddComponent<AudioSource>();
            impact.transform.SetParent(go.transform);
            impact.clip = Clip("Impact");
            sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
            sparks.transform.SetParent(go.transform);
            var script = go.AddComponent<spotlightBreakScript>();
            Set(script, "rbs", new[] { lamp });
            Set(script, "impactSound", impact);
            Set(script, "windSound", go.AddComponent<AudioSource>());
            Set(script, "sparks", sparks);
        });
        // The spawned copy of this loaded prefab is later found by Unity's "(Clone)" suffix on
        // instantiated objects.
        var yolk = Resources.Load<GameObject>("Yolk");
        var egg = Build("Egg", go =>
        {
            var script = go.AddComponent<eggScript>();
            // The egg, with health 10, is expected destroyed by the same hit, leaving a spawned
            // yolk.
            script.eggHealth = 10f;
            Set(script, "eggBreak", Clip("Egg Crack"));
            Set(script, "yolk", yolk);
        });
        // The puppet's own box collider and rigidbody act as the limb the pan strikes; with
        // doesDamage set, the hit should leave the puppet in the Dead state.
        PuppetMaster puppet = new GameObject("Puppet").AddComponent<PuppetMaster>();
        var puppetLimb = puppet.gameObject.AddComponent<BoxCollider>();
        puppet.gameObject.AddComponent<Rigidbody>();
        var pan = Build("Frying Pan", go =>
        {
            go.AddComponent<Rigidbody>();
            var script = go.AddComponent<itemImpactScript>();
            script.sounds = new[] { Clip("Clang") };
            script.doesDamage = true;
        });
        Host.Step();

        // Glass, speaker, spotlight and egg each take the brick at their own position, and the pan
        // hits the puppet at the origin.
        foreach (var target in new[] { glass, speaker, spotlight, egg }) Host.Collide(target, brick, target.transform.position, hit);
        Host.Collide(pan, puppetLimb, Vector3.zero, hit);
        vent.SendMessage("OnTriggerEnter", player);
        Host.Step();

        Assert.False(glass.GetComponent<MeshRenderer>().enabled);
        Assert.Contains("Glass Break", glass.GetComponent<AudioSource>().oneShots.ConvertAll(c => c.name));
        Assert.Equal("Equippable", speaker.tag);
        Assert.Equal(31, speaker.layer);
        Assert.Equal("Speaker Break", speaker.GetComponent<AudioSource>().clip.name);
        Assert.False(speaker.GetComponent<Rigidbody>().isKinematic);
        Assert.True(smoke.isPlaying && ventSound.isPlaying && !ventCover.isKinematic && ventCover.velocity != Vector3.zero);
        // spotlight == null relies on Unity's equality for destroyed objects, while lamp stays a
        // live, freed body.
        Assert.True(spotlight == null && lamp.transform.parent == null && !lamp.isKinematic);
        Assert.True(impact.isPlaying && sparks.isPlaying && horror.isPlaying);
        Assert.True(egg == null);
        Assert.NotNull(GameObject.Find("Yolk(Clone)"));
        Assert.Equal("Clang", pan.GetComponent<AudioSource>().oneShots[0].name);
        Assert.Equal(PuppetMaster.State.Dead, puppet.state);

        // Four seconds let the glass object and the 2 s shard run out.
        Host.Seconds(4f);
        Assert.True(glass == null && shard == null);
        NoErrors();
    }

    [Fact]
    public void ImmersiveItemsFreezeBurnAndBreak()
    {
        // One shared wood asset, breakable, freezable and burnable with health 20, configures all
        // three crates and the item.
        var wood = ScriptableObject.CreateInstance<immersiveItem>();
        wood.itemType = immersiveItem.ItemType.wood;
        wood.isBreakable = wood.isFreezable = wood.canBurn = true;
        wood.itemHealth = 20f;
        var brick = Thrown("Brick", 2f);

        immersiveObjectScript Crate(string name) => Build(name, go =>
        {
            go.AddComponent<MeshRenderer>();
            go.AddComponent<AudioSource>();
            var script = go.AddComponent<immersiveObjectScript>();
            Set(script, "itemRef", wood);
            Set(script, "breakSounds", new[] { Clip("Wood Break") });
        }).GetComponent<immersiveObjectScript>();
        var cold = Crate("Cold Crate");
        cold.cold = true;
        var hot = Crate("Hot Crate");
        hot.hot = true;
        var hit = Crate("Hit Crate");
        // Besides its own script, the item carries a RayfireRigid and is set hot like the hot
        // crate; both are expected gone after 21 s.
        var item = Build("Cold Item", go =>
        {
            go.AddComponent<MeshRenderer>();
            go.AddComponent<Rigidbody>();
            go.AddComponent<RayfireRigid>();
            Set(go.AddComponent<immersiveItemScript>(), "itemRef", wood);
        }).GetComponent<immersiveItemScript>();
        item.hot = true;
        Host.Step();

        // A hit at least as hard as the item's health breaks it: sound, hidden, gone after 0.5 s.
        Host.Collide(hit.gameObject, brick, Vector3.zero, new Vector3(0, 0, 3));
        Assert.True(hit.GetComponent<MeshRenderer>().enabled);
        // With the same 2 kg brick, speed 3 along z leaves the crate shown and speed 5 hides it,
        // so this item's break point lies between the two.
        Host.Collide(hit.gameObject, brick, Vector3.zero, new Vector3(0, 0, 5));
        Assert.False(hit.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Wood Break", hit.GetComponent<AudioSource>().clip.name);

        // 21 s covers the 0.5 s removal of the broken crate and the freezing of the cold crate,
        // which tints its material blue.
        Host.Seconds(21f);
        Assert.True(hit == null);
        Assert.True(cold.frozen);
        Assert.Equal(Color.blue, cold.GetComponent<MeshRenderer>().material.color);
        Assert.True(hot == null);
        Assert.True(item == null);

        // A frozen thing thaws back to white after 20 s away from the cold.
        cold.cold = false;
        // Another 21 s with cold off passes the 20 s thaw.
        Host.Seconds(21f);
        Assert.False(cold.frozen);
        Assert.Equal(Color.white, cold.GetComponent<MeshRenderer>().material.color);
        NoErrors();
    }

    [Fact]
    public void OffMapItemsReturnAndSpaceBreaksRayFireObjects()
    {
        var ball = Build("Ball", go => { go.AddComponent<Rigidbody>(); go.AddComponent<standaloneOffMapDetectorScript>(); });
        // This position, set before the first step, is where the ball is expected to return.
        ball.transform.position = new Vector3(1, 2, 3);
        var wall = new GameObject("Wall");
        var rigidWall = new GameObject("Rigid Wall").AddComponent<RayfireRigid>();
        rigidWall.damage.enable = true;
        rigidWall.damage.maxDamage = 100f;
        // The adder targets a plain wall with no RayFire component; one Space press should give it
        // an initialized RayfireRigid set to runtime demolition.
        new GameObject("Adder").AddComponent<AddRigidComponent>().targetObject = wall;
        // The damager works on the rigid wall, which has damage enabled and maxDamage 100. The
        // first Space press leaves currentDamage at 50, and the second reaches 100, after which
        // the wall is destroyed.
        var damage = new GameObject("Damager").AddComponent<ApplyDamageScript>();
        damage.rigid = rigidWall;
        Host.Step();

        // Dropped 500 below the origin and falling at 40, the ball should be back at (1, 2, 3)
        // with zero velocity after one step.
        ball.transform.position = new Vector3(0, -500, 0);
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0, -40, 0);
        Host.Step();
        Assert.Equal(new Vector3(1, 2, 3), ball.transform.position);
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);

        Host.Press(KeyCode.Space);
        var added = wall.GetComponent<RayfireRigid>();
        Assert.True(added.initialized);
        Assert.Equal(DemolitionType.Runtime, added.demolitionType);
        Assert.Equal(50f, rigidWall.damage.currentDamage);
        Host.Press(KeyCode.Space);
        Assert.True(rigidWall == null);
        NoErrors();
    }
}
