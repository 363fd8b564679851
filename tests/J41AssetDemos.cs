/*
 * Drives demo scripts through simulated input and frames and checks what they produce: the shield
 * guns' hit records and sound playback, the spinning, bobbing and click-placing demos, and the
 * wheel's motion value. It also covers URL and scene loading with a level restart, and a camera
 * switch that cycles through its objects and wraps.
 */
using AdvancedProjectorShadersDemo;
using AlteDex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;

// J41: the asset demos: shield guns, projector demo, camera switch, click-to-place, loaders, wheel, restart.
public class J41AssetDemos
{
    static Camera Eye()
    {
        // The camera is tagged MainCamera, the tag Unity's Camera.main looks for.
        return Host.Make<Camera>("camera", "MainCamera");
    }

    [Fact]
    public void ShieldGunsHitWithAngleAndPower()
    {
        Host.Reset();
        Camera cam = Eye();
        SimpleGun simple = cam.gameObject.AddComponent<SimpleGun>();
        CameraGun_Mobile gun = cam.gameObject.AddComponent<CameraGun_Mobile>();
        AudioSource s0 = Host.Make<AudioSource>("sfx0"), s1 = Host.Make<AudioSource>("sfx1");
        gun.ShieldHitSFX = new[] { s0, s1 };
        Collider shield = Host.Make<Collider>("shield");
        shield.transform.position = new Vector3(0, 0, 10);
        Forcefield ff = shield.gameObject.AddComponent<Forcefield>();
        Forcefield_Mobile ffm = shield.gameObject.AddComponent<Forcefield_Mobile>();

        // Mouse0 is held for one frame only, then E for three frames; the first shield records
        // exactly one hit of strength 1 and the mobile shield none.
        Host.Hold(KeyCode.Mouse0);
        Host.Frame(0.1f);
        Host.Release(KeyCode.Mouse0);
        Host.Hold(KeyCode.E);
        Host.Frames(3, 0.1f);
        Assert.Single(ff.hits);
        Assert.Equal(new Vector3(0, 0, 9.5f), ff.hits[0].point);
        Assert.InRange(ff.hits[0].angle, -2f, 2f);
        Assert.Equal(1, ff.hits[0].strength);
        Assert.Empty(ffm.hits);

        Host.Release(KeyCode.E);
        // Mouse1 and Q held over two frames give the mobile shield two hits of falling strength,
        // 0.3 then 0.2, each playing one of the two hit sources, while the first shield gains
        // nothing.
        Host.Hold(KeyCode.Mouse1);
        Host.Hold(KeyCode.Q);
        Host.Frames(2, 0.1f);
        Assert.Equal(0.3f, ffm.hits[0].strength, 4);
        Assert.Equal(0.2f, ffm.hits[1].strength, 4);
        Assert.Equal(new Vector3(0, 0, 9.5f), ffm.hits[1].point);
        Assert.Equal(2, s0.playCount + s1.playCount);
        Assert.True(s0.isPlaying && s1.isPlaying);
        Assert.Equal(new Vector3(0, 0, 9.5f), s1.transform.position);
        Assert.Single(ff.hits);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DemosSpinBobSwitchPlaceLoadAndRestart()
    {
        Host.Reset();
        Host.Scenes(name => { }, "menu", "level");
        Host.OpenScene("level");
        Camera cam = Eye();
        DemoCameraRotate spin = Host.Make<DemoCameraRotate>("spin");
        DemoProjectorMove bob = Host.Make<DemoProjectorMove>("projector");
        PlaceTargetWithMouse target = Host.Make<PlaceTargetWithMouse>("target");
        target.transform.position = new Vector3(0, 0, -5);
        Host.Make<Collider>("floor").transform.position = new Vector3(0, 0, 10);
        Rigidbody wheel = Host.Make<Rigidbody>("wheel");
        ExampleWheelController wc = wheel.gameObject.AddComponent<ExampleWheelController>();
        wc.acceleration = 10;
        wc.motionVectorRenderer = wheel.gameObject.AddComponent<Renderer>();
        GameObject menu = Host.Make("menu prefab", "Menu");
        menu.transform.parent = Host.Make("prefabs", active: false).transform;
        // The loader object starts inactive so menuUI is set before its scripts wake; after
        // activation exactly one Menu-tagged object is active, the template staying under its
        // inactive parent.
        GameObject loaderGo = Host.Make("loader", active: false);
        loaderGo.AddComponent<MenuSceneLoader>().menuUI = menu;
        SceneAndURLLoader loader = loaderGo.AddComponent<SceneAndURLLoader>();
        PauseMenu pause = Host.Make<PauseMenu>("pause");
        pause.transform.parent = loaderGo.transform;
        loaderGo.SetActive(true);
        Assert.Single(GameObject.FindGameObjectsWithTag("Menu"));

        Host.Hold(KeyCode.UpArrow);
        Host.Press(KeyCode.Mouse0);
        // In half a second the spinner turns to 8.5 degrees and the projector bobs to sin(0.5 *
        // 3.1) * 3.5, and the Mouse0 press moves the target to z = 8, short of the floor at z =
        // 10.
        Host.Frame(0.5f);
        Assert.Equal(8.5f, spin.transform.eulerAngles.y, 3);
        Assert.Equal(Mathf.Sin(0.5f * 3.1f) * 3.5f, bob.transform.position.y, 4);
        Assert.Equal(new Vector3(0, 0, 8), target.transform.position);
        Assert.Equal(100, wheel.maxAngularVelocity);
        // A value set by property id is read back from the material's float table under "#" plus
        // that id.
        string motion = "#" + Shader.PropertyToID("_MotionAmount");
        Assert.Equal(0.002f, wc.motionVectorRenderer.material.floats[motion], 5);
        // A spin of -30 about x raises the motion amount from 0.002 to 0.25 one frame later.
        wheel.angularVelocity = new Vector3(-30, 0, 0);
        Host.Frame(0.5f);
        Assert.Equal(0.25f, wc.motionVectorRenderer.material.floats[motion]);

        loader.LoadURL("http://example.org");
        Assert.Equal(new[] { "http://example.org" }, Application.openedURLs);
        loader.SceneLoad("menu");
        // SceneLoad hides the pause menu at once, but the load is recorded only after the next
        // frame.
        Assert.False(pause.gameObject.activeSelf);
        Host.Frame();
        Assert.Equal(new[] { "menu" }, Host.loaded);
        // The restart loads menu again, the most recently loaded scene, so menu appears twice in
        // the load list.
        Host.Make<LevelReset>("restart").OnPointerClick(new PointerEventData());
        Host.Frame();
        Assert.Equal(new[] { "menu", "menu" }, Host.loaded);
    }

    [Fact]
    public void CameraSwitchCyclesAndWraps()
    {
        Host.Reset();
        GameObject a = Host.Make("A"), b = Host.Make("B", active: false), c = Host.Make("C", active: false);
        GameObject go = Host.Make("switch", active: false);
        CameraSwitch sw = go.AddComponent<CameraSwitch>();
        sw.objects = new[] { a, b, c };
        sw.text = Host.Make<Text>("label");
        go.SetActive(true);
        Assert.Equal("A", sw.text.text);
        // Each call activates the next object and switches off the rest; from A, three calls pass
        // B and C and wrap back to A, and the label shows the active object's name.
        sw.NextCamera();
        Assert.True(b.activeSelf && !a.activeSelf && !c.activeSelf);
        sw.NextCamera();
        sw.NextCamera();
        Assert.Equal("A", sw.text.text);
        Assert.True(a.activeSelf && !b.activeSelf && !c.activeSelf);
    }
}
