/*
 * Builds one scene of props, steps it in 0.1-second frames and checks each prop's motion, spawning
 * and removal against values computed from its inputs. Props are made at chosen positions and
 * tuned through their fields. Checks then run after two frames, after a 0.9-second run, and after
 * each of two one-second runs. The test ends by expecting no logged errors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J39: props that appear, spawn, spin, bob, sink, show codes, face the player and clean up.
public class J39Dressing
{
    static T Prop<T>(string name, Vector3 at) where T : Component
    {
        T t = Host.Make<T>(name);
        t.transform.position = at;
        return t;
    }

    [Fact]
    public void PropsSpawnMoveAndCleanUp()
    {
        Host.Reset();
        // Power is set to zero before anything runs; under this setting the hover flagged
        // needsPower is expected to stay at its start position while the other one bobs.
        RandomMaster.powerOut = 0;
        GameObject prop = Host.Make("prop", "Prop");
        // The template sits under an inactive parent, and Unity's tag search finds only active
        // objects, so later tag counts see spawned copies and not the template.
        prop.transform.parent = Host.Make("prefabs", active: false).transform;
        var spawners = new List<ThingSpawner>();
        for (int i = 0; i < 6; i++)
        {
            ThingSpawner s = Prop<ThingSpawner>("spawner", new Vector3(i, 0, 0));
            s.things = new List<GameObject> { prop };
            // Only the first of the six spawners always places a prop; the other five depend on
            // their roll.
            s.always = i == 0;
            spawners.Add(s);
        }
        SpawnAThingOverTime over = Prop<SpawnAThingOverTime>("over", new Vector3(0, 0, 50));
        over.thingToSpawn = prop;
        over.minDistance = 10;
        over.minTime = over.maxTime = 2;
        Transform player = Host.Make("player", "Player").transform;
        player.position = new Vector3(0, 0, 45);
        player.rotation = Quaternion.Euler(0, 90, 0);
        RotateSlow wolf = Prop<RotateSlow>("wolf", Vector3.zero);
        wolf.speed = 10;
        wolf.wolf = true;
        Hover icon = Prop<Hover>("icon", new Vector3(0, 1, 0));
        Hover unpowered = Prop<Hover>("unpowered", new Vector3(0, 1, 0));
        unpowered.needsPower = true;
        SphereHover ball = Prop<SphereHover>("ball", Vector3.zero);
        RandomSinkDown sink = Prop<RandomSinkDown>("sink", Vector3.zero);
        secDestroy sec = Prop<secDestroy>("sec", Vector3.zero);
        sec.life = 1;
        F3DDespawn fx = Prop<F3DDespawn>("fx", Vector3.zero);
        AnimationEnd anim = Prop<AnimationEnd>("anim", Vector3.zero);
        anim.life = 1;
        SecretCode code = Prop<SecretCode>("code", Vector3.zero);
        Host.Make<Text>("digits").transform.parent = code.transform;
        NoMoreParent loose = Prop<NoMoreParent>("loose", new Vector3(11, 0, 0));
        loose.transform.parent = Prop<Transform>("holder", new Vector3(10, 0, 0));
        FaceCamera sprite = Prop<FaceCamera>("sprite", new Vector3(2, 0, 0));
        Collider wet = Prop<Collider>("wet", Vector3.zero), dry = Prop<Collider>("dry", Vector3.zero);
        wet.gameObject.AddComponent<NotUnderwater>();
        dry.gameObject.AddComponent<NotUnderwater>();
        Host.Touch(wet, Host.Make<Collider>("pool", "Water"));
        Host.Touch(dry, Host.Make<Collider>("rock", "Rock"));

        Host.Frame(0.1f);
        // The sinker is tuned only after the first frame; with speed 1 it is expected to reach y =
        // -1 by the later check.
        sink.timer = 1.05f;
        sink.speed = 1;
        Assert.Null(loose.transform.parent);
        Assert.Equal(new Vector3(11, 0, 0), loose.transform.position);
        Assert.InRange(int.Parse(code.GetComponentInChildren<Text>().text), 1000, 9998);
        // The player is turned 90 degrees about y, so its forward is +x, and the sprite is
        // expected to face that same way.
        Assert.Equal(new Vector3(1, 0, 0), sprite.transform.forward);
        Assert.Equal(Mathf.Sin(Time.time + 1) * 0.005f, ball.transform.position.y, 5);
        Host.Frame(0.1f);
        // The collider touching the Water-tagged object is gone one frame after contact, while the
        // one touching Rock survives.
        Assert.False(wet);
        Assert.True(dry);

        Host.Run(0.9f, 0.1f);
        // Both props with a one-second life are past it: sec is destroyed, while anim is only
        // switched off and still exists.
        Assert.False(sec);
        Assert.False(anim.gameObject.activeSelf);
        Assert.True(anim);
        Assert.Equal(10 + 3 * Time.time, wolf.speed, 3);
        Assert.Equal(12.65f, wolf.transform.eulerAngles.y, 2);
        Assert.Equal(1 + Mathf.Sin(Time.fixedTime * Mathf.PI) * 0.5f, icon.transform.position.y, 4);
        Assert.Equal(new Vector3(0, 1, 0), unpowered.transform.position);
        // The timed spawner's interval is fixed at 2 seconds, so no active Prop-tagged copy exists
        // yet.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Prop"));
        Host.Run(1, 0.1f);
        Assert.False(fx);
        Assert.Equal(-1, sink.transform.position.y, 3);
        // After one more second the timed spawner has placed exactly one copy at its own position,
        // and all six spawners still exist.
        Assert.Single(GameObject.FindGameObjectsWithTag("Prop"));
        Assert.Equal(new Vector3(0, 0, 50), GameObject.FindGameObjectWithTag("Prop").transform.position);
        Assert.True(spawners.TrueForAll(s => s));

        Host.Run(1, 0.1f);
        // One second later every spawner has removed itself.
        Assert.True(spawners.TrueForAll(s => !s));
        // The spawner that always places and one whose one-in-five roll came up.
        GameObject[] placed = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Prop"), p => p.transform.position.z == 0);
        Assert.Equal(2, placed.Length);
        Assert.Equal(Vector3.zero, placed[0].transform.position);
        Assert.Empty(Host.Errors);
    }
}
