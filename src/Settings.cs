/*
 * Holds the game's graphics, audio and display options, shows them on a row of buttons and pushes
 * them into the engine. Start finds each button's Text, restores the defaults and calls Apply.
 * Update then rewrites every label each frame from the fields. The toggle and cycle methods change
 * only the fields, so the labels follow at once but the engine sees nothing until Apply runs
 * again. Apply writes to the post-processing profile, QualitySettings, AudioController and Screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class Settings : MonoBehaviour
{
    /// <summary>
    /// Apply writes enabled flags and bloom settings into this profile, so the changes land on the
    /// profile asset itself.
    /// </summary>
    public PostProcessingProfile post;
    public bool grain;
    public bool blur;
    /// <summary>
    /// Static, and written only by Start and Shake; Apply never reads it, so a change takes effect
    /// without waiting for Apply.
    /// </summary>
    public static bool shake;
    /// <summary>
    /// Three-step settings (quality, bloom, resolution) use 0 as the lowest, 1 as the middle and 2
    /// as the highest step, and their cycle methods wrap 2 back to 0.
    /// </summary>
    public int quality;
    /// <summary>
    /// 0 turns bloom off; 1 is bloom with lens dirt intensity 0 (shown as CLEAN); 2 is lens dirt
    /// intensity 1 (DIRTY).
    /// </summary>
    public int bloom;
    public bool colour;
    public bool music;
    /// <summary>
    /// Together with wideScreen this picks one of six sizes, both in the label in Update and in
    /// Screen.SetResolution in Apply.
    /// </summary>
    public int resolution;
    public bool fullScreen;
    public bool wideScreen;
    public bool shadows;
    public bool vsync;
    public bool crt;
    /// <summary>
    /// Static copy of crt, updated only when Apply runs, unlike crt, which changes as soon as Crt()
    /// is called.
    /// </summary>
    public static bool crtToggle;
    public Texture lensDirt;

    public Button vsyncBut;
    private Text vSyncText;

    public Button grainBut;
    private Text grainText;
    public Button blurBut;
    private Text blurText;
    public Button qualityBut;
    private Text qualityText;
    public Button shakeBut;
    private Text shakeText;
    public Button bloomBut;
    private Text bloomText;
    public Button colourBut;
    private Text colourText;
    public Button musicBut;
    private Text musicText;
    public Button resBut;
    private Text resText;
    public Button fullBut;
    private Text fullText;
    public Button wideBut;
    private Text wideText;
    public Button shadowBut;
    private Text shadowText;
    public Button crtBut;
    private Text crtText;


    // Start is called before the first frame update
    void Start()
    {
        // Every button needs a Text on itself or on a child, because Update writes to all of these
        // each frame.
        crtText = crtBut.GetComponentInChildren<Text>();
        wideText = wideBut.GetComponentInChildren<Text>();
        grainText = grainBut.GetComponentInChildren<Text>();
        blurText = blurBut.GetComponentInChildren<Text>();
        qualityText = qualityBut.GetComponentInChildren<Text>();
        shakeText = shakeBut.GetComponentInChildren<Text>();
        bloomText = bloomBut.GetComponentInChildren<Text>();
        colourText = colourBut.GetComponentInChildren<Text>();
        musicText = musicBut.GetComponentInChildren<Text>();
        resText = resBut.GetComponentInChildren<Text>();
        fullText = fullBut.GetComponentInChildren<Text>();
        shadowText = shadowBut.GetComponentInChildren<Text>();
        vSyncText = vsyncBut.GetComponentInChildren<Text>();

        // The defaults are the top step of every option, except the CRT filter, which starts off.
        crt = false;
        vsync = true;
        shadows = true;
        wideScreen = true;
        fullScreen = true;
        resolution = 2;
        quality = 2;
        blur = true;
        grain = true;
        shake = true;
        bloom = 2;
        colour = true;
        music = true;
        // Pushes the defaults to the engine at once. Reset reaches the same point through Start.
        Apply();
    }

    // Update is called once per frame
    void Update()
    {
        // Each option gets cyan for on or the top step and red for off or the lowest step, so the
        // labels match the fields even before Apply.
        if(crt)
        {
            crtText.color = Color.cyan;
            crtText.text = "CRT FILTER (ON)";
        }
        else
        {
            crtText.color = Color.red;
            crtText.text = "CRT FILTER (OFF)";
        }
        if(vsync)
        {
            vSyncText.color = Color.cyan;
            vSyncText.text = "VSYNC (ON)";
        }
        else
        {
            vSyncText.color = Color.red;
            vSyncText.text = "VSYNC (OFF)";
        }
        if(shadows)
        {
            shadowText.color = Color.cyan;
            shadowText.text = "Shadows (On)";
        }
        else
        {
            shadowText.color = Color.red;
            shadowText.text = "Shadows (Off)";
        }
        // The resolution and wideScreen pair picks the text. For example, resolution 1 with
        // wideScreen false shows "1024 x 768" in orange. A value outside 0 to 2 matches no branch
        // and leaves the last text in place.
        if(resolution == 2)
        {
            resText.color = Color.cyan;
            if(wideScreen)
            {
                resText.text = "Resolution (1920 x 1080)";
            }
            else
            {
                resText.text = "Resolution (1600 x 1200)";
            }
        }
        if (resolution == 1)
        {
            // This orange (red 1, green 0.64, blue 0) marks the middle step of every three-step
            // option.
            resText.color = new Color(1, 0.64f, 0);
            if (wideScreen)
            {
                resText.text = "Resolution (1280 x 720)";
            }
            else
            {
                resText.text = "Resolution (1024 x 768)";
            }
        }
        if (resolution == 0)
        {
            resText.color = Color.red;
            if (wideScreen)
            {
                resText.text = "Resolution (800 x 450)";
            }
            else
            {
                resText.text = "Resolution (800 x 600)";
            }
        }

        if(fullScreen)
        {
            fullText.color = Color.cyan;
            fullText.text = "Fullscreen (ON)";
        }
        else
        {
            fullText.color = Color.red;
            fullText.text = "Fullscreen (OFF)";
        }
        if(music)
        {
            musicText.color = Color.cyan;
            musicText.text = "MUSIC (ON)";
        }
        else
        {
            musicText.color = Color.red;
            musicText.text = "MUSIC (OFF)";
        }
        if(colour)
        {
            colourText.color = Color.cyan;
            colourText.text = "TONEMAPPING (FILMIC)";
        }
        else
        {
            colourText.color = Color.red;
            colourText.text = "TONEMAPPING (OFF)";
        }
        // The bloom value 0, 1 or 2 picks the text and colour, using the same meaning of the
        // values that Apply uses.
        if(bloom == 2)
        {
            bloomText.color = Color.cyan;
            bloomText.text = "Bloom (DIRTY)";
        }
        if(bloom == 1)
        {
            bloomText.color = new Color(1, 0.64f, 0);
            bloomText.text = "Bloom (CLEAN)";
        }
        if(bloom == 0)
        {
            bloomText.color = Color.red;
            bloomText.text = "Bloom (OFF)";
        }
        if (quality == 2)
        {
            qualityText.color = Color.cyan;
            qualityText.text = "QUALITY (HIGH)";
        }
        if (quality == 1)
        {
            qualityText.color = new Color(1, 0.64f, 0);
            qualityText.text = "QUALITY (MEDIUM)";
        }
        if (quality == 0)
        {
            qualityText.color = Color.red;
            qualityText.text = "QUALITY (LOW)";
        }
        if(shake)
        {
            shakeText.color = Color.cyan;
            shakeText.text = "Screen Shake (ON)";
        }
        else
        {
            shakeText.color = Color.red;
            shakeText.text = "Screen Shake (OFF)";
        }
        if(blur)
        {
            blurText.color = Color.cyan;
            blurText.text = "Motion Blur (ON)";
        }
        else
        {
            blurText.color = Color.red;
            blurText.text = "Motion Blur (OFF)";
        }
        if(grain)
        {
            grainText.color = Color.cyan;
            grainText.text = "Grain (ON)";
        }
        else
        {
            grainText.color = Color.red;
            grainText.text = "Grain (OFF)";
        }
        if(wideScreen)
        {
            wideText.color = Color.cyan;
            wideText.text = "Aspect Ratio (16:9)";
        }
        else
        {
            wideText.color = Color.red;
            wideText.text = "Aspect Ratio (4:3)";
        }
    }

    /// <summary>
    /// Reads all the fields at once and writes them out. Calling it again with unchanged fields
    /// writes the same values again.
    /// </summary>
    public void Apply()
    {
        post.grain.enabled = grain;
        post.motionBlur.enabled = blur;
        crtToggle = crt;

        // Any nonzero bloom turns bloom on. A value other than 1 or 2 turns it on and leaves the
        // lens dirt intensity as it was.
        if(bloom != 0)
        {
            post.bloom.enabled = true;

            if(bloom == 1)
            {
                // The bloom settings are read into a local, edited, and then assigned back, and
                // that assignment is what stores the new intensity in the profile.
                var bloomSettings = post.bloom.settings;
                bloomSettings.lensDirt.intensity = 0;
                post.bloom.settings = bloomSettings;
            }
            if (bloom == 2)
            {
                var bloomSettings = post.bloom.settings;
                bloomSettings.lensDirt.intensity = 1;
                post.bloom.settings = bloomSettings;
            }
        }
        else
        {
            post.bloom.enabled = false;
        }
        post.colorGrading.enabled = colour;
        // Quality level index 0 to 2 goes straight to the project's quality levels, so the project
        // needs at least three. It comes before vsync and shadows, which loading a level resets.
        QualitySettings.SetQualityLevel(quality);
       
        // A vSyncCount of 1 waits for one vertical blank per frame, and 0 presents frames without
        // waiting.
        if(vsync)
        {
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            QualitySettings.vSyncCount = 0;
        }

        // Hands the music flag to AudioController through its static field.
        AudioController.music = music;

        if(shadows)
        {
            // With shadows on, only hard shadows are used. Soft shadows are never selected here.
            QualitySettings.shadows = ShadowQuality.HardOnly;
        }
        else
        {
            QualitySettings.shadows = ShadowQuality.Disable;
        }
        
        // For example, resolution 0 with wideScreen true and fullScreen false asks for an 800 by
        // 450 window. A resolution outside 0 to 2 skips SetResolution altogether.
        if(resolution == 2)
        {
            if(wideScreen)
            {
                Screen.SetResolution(1920, 1080, fullScreen);
            }
            else
            {
                Screen.SetResolution(1600, 1200, fullScreen);
            }
        }
        if (resolution == 1)
        {
            if (wideScreen)
            {
                Screen.SetResolution(1280, 720, fullScreen);
            }
            else
            {
                Screen.SetResolution(1024, 768, fullScreen);
            }
        }
        if (resolution == 0)
        {
            if (wideScreen)
            {
                Screen.SetResolution(800, 450, fullScreen);
            }
            else
            {
                Screen.SetResolution(800, 600, fullScreen);
            }
        }
        // After the resolution call, the fullscreen flag is set once more on its own.
        if(fullScreen)
        {
            Screen.fullScreen = true;
        }
        else
        {
            Screen.fullScreen = false;
        }
    }

    /// <summary>
    /// Runs Start again, which fetches the labels, restores every default and calls Apply.
    /// </summary>
    public void Reset()
    {
        Start();
    }

    /// <summary>
    /// Like the other bool toggles below, this flips the field only, and the engine sees the change
    /// on the next Apply.
    /// </summary>
    public void vSync()
    {
        vsync = !vsync;
    }
    public void Crt()
    {
        crt = !crt;
    }
    public void FullScreen()
    {
        fullScreen = !fullScreen;
    }
    public void Shadows()
    {
        shadows = !shadows;
    }
    public void AspectRatio()
    {
        wideScreen = !wideScreen;
    }
    /// <summary>
    /// Steps through 0, 1, 2 and back to 0. A value above 2 also goes to 0, and a negative value
    /// climbs by one per call.
    /// </summary>
    public void Resolution()
    {
        if(resolution < 2)
        {
            resolution++;
        }
        else
        {
            resolution = 0;
        }
    }
    public void Music()
    {
        music = !music;
    }
    public void Colour()
    {
        colour = !colour;
    }
    public void Bloom()
    {
        if(bloom < 2)
        {
            bloom++;
        }
        else
        {
            bloom = 0;
        }
    }
    /// <summary>
    /// Flips the static shake, which holds for every Settings instance and needs no Apply.
    /// </summary>
    public void Shake()
    {
        shake = !shake;
    }
    /// <summary>
    /// Quality wraps 2 to 0 and picks the index passed to SetQualityLevel on the next Apply.
    /// </summary>
    public void Quality()
    {
        if(quality < 2)
        {
            quality++;
        }
        else
        {
            quality = 0;
        }
    }
    public void Grain()
    {
        grain = !grain;
    }
    public void Blur()
    {
        blur = !blur;
    }
}
