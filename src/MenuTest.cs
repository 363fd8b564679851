using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu and run state shared across scenes: the open panel code, the run type, the floor to
/// start, requests to return to the hub or open settings, and the per-run counters shown on the
/// game-over screen.
/// </summary>
public class MenuTest : MonoBehaviour
{
    public static int panOpen;
    public static int menu;
    public static int randy;
    public static int floorToGoTo;
    public static bool returnToHub;
    public static bool pauseSettings;

    public static int perks;
    public static int enemies;
    public static int guardians;
    public static int floors;

    // The menu panels by code: in the menu scene the one at panOpen shows, the rest are hidden.
    public GameObject[] pans;
    public GameObject settingsPan;
    public string hubScene;
    public string floorScene;

    static MenuTest instance;

    void Awake()
    {
        // The first copy stays for the whole game; a copy in a reloaded menu scene removes itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            CanvasCont.yourPamps = PlayerPrefs.GetInt("pamps");
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        if (pauseSettings)
        {
            settingsPan.SetActive(true);
            pauseSettings = false;
        }

        if (returnToHub)
        {
            returnToHub = false;
            Time.timeScale = 1;
            SceneManager.LoadScene(hubScene);
        }

        // A hub door has finished its start countdown.
        if (HubStarter.reallyStart)
        {
            HubStarter.reallyStart = false;
            StartRun();
            randy = 1;
            SceneManager.LoadScene(floorScene);
        }

        // Set just before the menu scene loads, so it is acted on once the menu is showing.
        if (menu == 1 && SceneManager.GetActiveScene().name == "menu")
        {
            panOpen = 0;
            Time.timeScale = 1;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            menu = 0;
        }

        // The panels belong to the menu scene; elsewhere all of them are hidden.
        bool inMenu = SceneManager.GetActiveScene().name == "menu";
        for (int i = 0; i < pans.Length; i++)
        {
            pans[i].SetActive(inMenu && i == panOpen);
        }
    }

    /// <summary>
    /// Gives a new run its starting values: per-run counters cleared, perks back to their bases
    /// plus the bought upgrades, then health, ammo, grenades and gold to match.
    /// </summary>
    void StartRun()
    {
        perks = 0;
        enemies = 0;
        guardians = 0;
        floors = 0;
        perkStation.uses = 0;
        NextLevelCont.extraSelect = 0;
        NextLevelCont.length = 0;
        CanvasCont.score = 0;
        CanvasCont.multi = 1;

        // Perks are bought during a run, so every one starts from 0.
        foreach (FieldInfo perk in typeof(Perks).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            perk.SetValue(null, System.Convert.ChangeType(0, perk.FieldType));
        }
        Perks.shop = 1;
        Perks.partPrice = 1;
        Perks.gunDam = 1;
        Perks.oxygen = 1;
        Perks.quickExit = 10;
        Perks.tempBonus = 40;
        Perks.maxHealth = UpgradePan.hp;
        Perks.maxAmmo = UpgradePan.startingAmmo;
        Perks.shield = UpgradePan.shield;
        Perks.turDam = UpgradePan.turDam;
        Perks.leech = UpgradePan.leech;
        Perks.wage = UpgradePan.wage;
        Perks.cool = UpgradePan.cooldown;

        CanvasCont.hp = Perks.maxHealth;
        Gun.ammo = Perks.maxAmmo;
        Gun.grenades = UpgradePan.grens;
        CanvasCont.golds = UpgradePan.startingGold;
    }
}
