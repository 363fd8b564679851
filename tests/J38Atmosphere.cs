/*
 * Tests the floor's atmosphere. With a RandomMaster present, the facts check the enemy limit, fog
 * and ambient light at creation, and the power drain once the floor is ready. They also check how
 * a lamp, the ambient hum, neon materials and queued one-shot cues follow power, spooky events,
 * underwater and end-room state. Player zeroes every static AudioPlayer counter and builds an
 * AudioPlayer with the clips the asserts compare. The music fact checks clip choice, volume and
 * muting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J38: the floor's power, spooky events, fog and the lights, neon, sounds and music that follow them.
public class J38Atmosphere
{
    static AudioPlayer Player()
    {
        // These counters are static, so each fact zeroes them before making its player.
        AudioPlayer.ammoPlay = AudioPlayer.healthPlay = AudioPlayer.partPlay = AudioPlayer.lvlUpPlay = AudioPlayer.interactPlay =
            AudioPlayer.buyPlay = AudioPlayer.diePlay = AudioPlayer.splashPlay = AudioPlayer.pampCollectPlay = AudioPlayer.spookyPlay = AudioPlayer.powerupPlay = AudioPlayer.hissPlay = 0;
        AudioPlayer p = Host.Make<AudioSource>("audio").gameObject.AddComponent<AudioPlayer>();
        p.spooky = new AudioClip();
        p.ammo = new AudioClip();
        p.die = new AudioClip();
        return p;
    }

    [Fact]
    public void LightsAndSoundsFollowPowerSpookyAndExit()
    {
        Host.Reset();
        RandomMaster.level = 5;
        Difficulty.dif = 2;
        NextLevelCont.extraSelect = 0;
        NextLevelCont.length = 0;
        RandomMaster.spooky = 0;
        EndRandomy.activated = EndRandomy.isOpen = false;
        UnderwaterWilson.underwater = false;
        Host.Make<RandomMaster>("master");
        AudioPlayer player = Player();
        AudioSource cues = player.GetComponent<AudioSource>();
        Light lamp = Host.Make<Light>("lamp");
        lamp.gameObject.AddComponent<RandomLight>().white = true;
        AudioSource hum = Host.Make<AudioSource>("hum");
        AmbientSounds amb = hum.gameObject.AddComponent<AmbientSounds>();
        amb.sounds = new List<AudioClip> { new AudioClip() };
        amb.powered = true;
        NeonController neon = Host.Make<NeonController>("neon");
        neon.mat = new Material((Shader)null);
        neon.mat2 = new Material((Shader)null);
        Collider scare = Host.Make<Collider>("scare");
        scare.gameObject.AddComponent<SpookyTrigger>();

        Host.Frame(0.1f);
        Assert.Equal(12, RandomMaster.enemyLimit);
        Assert.True(RenderSettings.fog);
        Assert.Equal(Color.black, RenderSettings.fogColor);
        Assert.InRange(RenderSettings.fogDensity, 0.03f, 0.04f);
        Assert.InRange(RenderSettings.ambientIntensity, 0.1f, 1f);
        Assert.Equal(0, hum.playCount);
        RandomMaster.reallyReady = true;
        Host.Run(2, 0.1f);
        // Two seconds of ready floor drain 0.42, from 100 to 99.58, which is 0.21 a second.
        Assert.Equal(99.58f, RandomMaster.powerOut, 3);
        Assert.Equal(1, lamp.intensity);
        Assert.Equal(1, hum.playCount);
        float volume = hum.volume;
        Assert.InRange(volume, 0.5f, 1f);
        Assert.NotEqual(Color.black, neon.mat.GetColor("_EmissionColor"));

        // Three ammo cues and one death cue are queued, yet only one ammo one-shot is expected, in
        // the order spooky, ammo, die.
        AudioPlayer.ammoPlay = 3;
        AudioPlayer.diePlay = 1;
        Host.Touch(scare, Host.Make<Collider>("player", "Player"));
        Host.Frame(0.1f);
        Host.Frame(0.1f);
        Assert.Equal(new[] { player.spooky, player.ammo, player.die }, cues.playedOneShots);
        // Unity's Object bool check is false once the object is destroyed, so the trigger is gone
        // after firing.
        Assert.False(scare);
        Assert.Equal(1.8f, RandomMaster.spooky, 3);
        var seen = new HashSet<float>();
        bool dark = false;
        // Over the 1.8-second spooky spell, the lamp flickers between exactly 0 and 1, and the
        // neon goes black at least once.
        for (int i = 0; i < 18; i++)
        {
            Host.Frame(0.1f);
            seen.Add(lamp.intensity);
            dark |= neon.mat.GetColor("_EmissionColor") == Color.black;
        }
        Assert.Equal(new HashSet<float> { 0, 1 }, seen);
        Assert.True(dark);

        Host.Run(1, 0.1f);
        Assert.Equal(1, lamp.intensity);
        // With no power, one second dims the lamp to 0.91 and lowers the hum by 0.1.
        RandomMaster.powerOut = 0;
        Host.Run(1, 0.1f);
        Assert.Equal(0.91f, lamp.intensity, 3);
        Assert.Equal(volume - 0.1f, hum.volume, 3);
        UnderwaterWilson.underwater = true;
        EndRandomy.activated = true;
        // Underwater turns the hum off, and an activated end room turns the second neon red.
        Host.Frame(0.1f);
        Assert.False(hum.enabled);
        Assert.Equal(Color.red, neon.mat2.GetColor("_EmissionColor"));
        EndRandomy.isOpen = true;
        Host.Frame(0.1f);
        Assert.Contains(neon.mat.GetColor("_EmissionColor"), new[] { Color.green, Color.black });
        // No cue beyond the first three has played.
        Assert.Equal(3, cues.playedOneShots.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DeepFloorDrainsFasterAndSpooksOnItsOwn()
    {
        Host.Reset();
        RandomMaster.level = 11;
        Difficulty.dif = 2;
        NextLevelCont.extraSelect = 2;
        RandomMaster.spooky = 0;
        Host.Make<RandomMaster>("master");
        AudioPlayer player = Player();
        Host.Frame(1);
        Assert.Equal(20, RandomMaster.enemyLimit);
        Assert.Equal(0, RenderSettings.ambientIntensity);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        Host.Run(100, 1);
        // 100 seconds on floor 11 drain 30.3, which is 0.303 a second against 0.21 on floor 5.
        Assert.Equal(69.7f, RandomMaster.powerOut, 2);
        // With no trigger present, a spooky cue still plays within 560 more seconds.
        Host.Run(560, 1);
        Assert.Contains(player.spooky, player.GetComponent<AudioSource>().playedOneShots);
    }

    [Fact]
    public void MusicPicksFadesAndMutes()
    {
        Host.Reset();
        CanvasCont.hp = 100;
        RandomMaster.reallyReady = RandomMaster.failed = false;
        EndRandomy.activated = EndRandomy.isOpen = false;
        DistanceToEnd.distanceToEnd = 100;
        Host.Make<AudioController>("settings");
        AudioSource aud = Host.Make<AudioSource>("music");
        MusicBoi music = aud.gameObject.AddComponent<MusicBoi>();
        music.auds = new List<AudioClip> { new AudioClip() };
        music.battleAuds = new List<AudioClip> { new AudioClip() };
        Host.Frame(0.1f);
        // Nothing plays until the floor is really ready.
        Assert.Equal(0, aud.playCount);
        RandomMaster.reallyReady = true;
        Host.Frame(0.1f);
        Assert.Equal(music.auds[0], aud.clip);
        Assert.Equal(0.6f, aud.volume);
        // Nearing the end, 40 away, fades the volume from 0.6 to 0.5 in one second.
        DistanceToEnd.distanceToEnd = 40;
        Host.Run(1, 0.1f);
        Assert.Equal(0.5f, aud.volume, 3);
        EndRandomy.activated = true;
        // An activated end room switches to the looping battle clip at 0.7.
        Host.Frames(2, 0.1f);
        Assert.Equal(music.battleAuds[0], aud.clip);
        Assert.True(aud.loop);
        Assert.Equal(0.7f, aud.volume);
        EndRandomy.isOpen = true;
        // Opening the end room brings the volume back to 0.6 within a second.
        Host.Run(1, 0.1f);
        Assert.Equal(0.6f, aud.volume, 3);
        AudioController.music = false;
        // Turning music off in the settings mutes it; the two plays counted are the normal clip
        // and the battle clip.
        Host.Frame(0.1f);
        Assert.Equal(0, aud.volume);
        Assert.Equal(2, aud.playCount);
    }
}
