/*
 * Drives a four-page statistics and challenge panel. On start it loads lifetime counters from
 * PlayerPrefs into static fields. Each frame it turns those counters into tiered progress bars,
 * completion labels, an overall experience total and a player level. Gameplay code shares the
 * counters through the public statics. When a tier or one-off challenge is first seen as reached
 * and ChallengePan.showing is false, this class writes ChallengePan's timer and challenge text and
 * sets the matching Steam achievement. Level-ups go through LevelUp, and PageUp and PageDown
 * change the page that Update then shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatPanel : MonoBehaviour {

	/// <summary>
	/// Countdown in seconds until leaderboard scores are posted again. It starts at 0, so the first
	/// Update posts at once, and after that it is reset to 5.
	/// </summary>
	private float scoreUpdate;

	public Text highestGuardian;

	public Text highestEnemies;

	public Text pageNumber;

	/// <summary>
	/// Open page, from 1 to 4. It is static, so every instance and any other code see the same
	/// page. Start resets it to 1. A value outside 1 to 4 leaves the page objects as they were.
	/// </summary>
	public static int pageOpen;

	public GameObject page1;
	public GameObject page2;
	public GameObject page3;
	public GameObject page4;

	/// <summary>
	/// Copy of totalLevel published each frame for other code. It is written only in Update.
	/// </summary>
	public static int levelToDisplay;

	/// <summary>
	/// Starts at 1 on each Start and is not loaded from PlayerPrefs. The level is rebuilt from exp,
	/// one step per frame, through LevelUp.
	/// </summary>
	public int totalLevel;

	public Text levelText;

	/// <summary>
	/// Experience at which the next level is reached. It starts at 300 and, after each level,
	/// becomes twice itself plus 220.
	/// </summary>
	int xpToNextLevel;

	/// <summary>
	/// Threshold of the level just passed. It is used as the progress slider's minimum, so the bar
	/// shows only the current level's span.
	/// </summary>
	int xpLastLevel;

	public Slider lvlProgress;

	/// <summary>
	/// Recomputed from scratch every frame and never accumulated; the formula is in Update.
	/// </summary>
	public int exp;

	public Text killCountText;

	public Text perkCountText;

	public Text floorCountText;

	public Text turretCountText;

	public Text moneyCountText;


	public Text killLvl;

	public Text perkLvl;

	public Text floorLvl;

	public Text turretLvl;

	public Text moneyLvl;

	/// <summary>
	/// Tier reached in each of the five tracked counters, from 1 to 8. The nested tier blocks at
	/// the end of Update set these values.
	/// </summary>
	int killLevel;

	int perkLevel;

	int floorLevel;

	int turretLevel;

	int moneyLevel;

	public GameObject killCount;
	public GameObject perkCount;
	public GameObject floorCount;
	public GameObject turretCount;
	public GameObject moneyCount;

	/// <summary>
	/// Lifetime counters loaded in Start. They are static so gameplay code can raise them, and each
	/// is paired with the slider found under its count object.
	/// </summary>
	public static int kills;
	Slider killSlide;
	public static int floors;
	Slider floorSlide;
	public static int upgrades;
	Slider upgradeSlide;
	public static int turrets;
	Slider turretSlide;
	public static int moneys;
	Slider moneySlide;

	/// <summary>
	/// Target of the current tier for each counter. The tier blocks reset it each frame, and it
	/// serves as the slider maximum and as the number after the slash.
	/// </summary>
	public int killsNext;
	public int floorsNext;
	public int upgradesNext;
	public int turretNext;
	public int moneyNext;

	public static int highestScore;
	public Text highScoreText;

	public static int highestFloor;
	public Text highFloorText;

	/// <summary>
	/// One flag per tier, set once that tier's popup and achievement have been issued, so each
	/// fires only once per instance. This class does not save these flags, so a fresh instance
	/// announces already-reached tiers again.
	/// </summary>
	bool kill1;
	bool kill2;
	bool kill3;
	bool kill4;
	bool kill5;
	bool kill6;
	bool kill7;
	bool kill8;

	bool floor1;
	bool floor2;
	bool floor3;
	bool floor4;
	bool floor5;
	bool floor6;
	bool floor7;
	bool floor8;

	bool upgrade1;
	bool upgrade2;
	bool upgrade3;
	bool upgrade4;
	bool upgrade5;
	bool upgrade6;
	bool upgrade7;
	bool upgrade8;

	bool turret1;
	bool turret2;
	bool turret3;
	bool turret4;
	bool turret5;
	bool turret6;
	bool turret7;
	bool turret8;

	bool money1;
	bool money2;
	bool money3;
	bool money4;
	bool money5;
	bool money6;
	bool money7;
	bool money8;
	/// <summary>
	/// Each one-off challenge below has a completion flag, a static count loaded from PlayerPrefs,
	/// a label, and a level. That level is added to the challenge total while the flag is set.
	/// </summary>
	bool teleporter;
	public static int teleports;
	public Text teleportText;
	int teleLvl;
	bool pampHell;
	public static int pampHells;
	public Text pampHellText;
	int hellLvl;
	bool health;
	public static int maxHealth;
	public Text healthText;
	int hpLvl;

	bool vents;
	public static int ventClose;
	public Text ventText;
	int ventLvl;

	bool elite;
	public static int eliteGuard;
	public Text eliteText;
	int eliteLvl;

	bool focusKill;
	public static int focusKills;
	public Text focusText;
	int focusLvl;

	bool noShoot;
	public static int noShoots;
	public Text noShootText;
	int noShootLvl;

	bool toilet;
	public static int toilets;
	public Text toiletText;
	int toiletLvl;

	bool exProof;
	public static int exProofs;
	public Text exProofText;
	int exProofLvl;

	bool hellBoss;
	public static int hellBosses;
	public Text hellBossText;
	int hellBossLvl;

	bool grenade;
	public static int grenades;
	public Text grenadeText;
	int grenadeLvl;

	bool guardians;
	public static int elimGuards;
	public Text guardianText;
	int guardianLvl;

	bool enemies;
	public static int elimEnem;
	public Text enemyText;
	int enemyLvl;

	bool floor20;
	/// <summary>
	/// Loaded from the floor20 key. Any value of 1 or more marks the clear-floor-20 challenge.
	/// </summary>
	public static int floor;
	public Text floor20Text;
	int floor20Lvl;

	/// <summary>
	/// Loaded from PlayerPrefs and added directly into the challenge total. Nothing in this class
	/// changes it after Start.
	/// </summary>
	public static int completedMish;

	/// <summary>
	/// Sets up level state and UI references, then loads each saved counter, with a missing key
	/// giving 0.
	/// </summary>
	void Start () {
		pageOpen = 1;
		totalLevel = 1;
		xpLastLevel = 0;
		xpToNextLevel = 300;
		// Each count object must hold a Slider on itself or a child, and that slider must hold a
		// Text; otherwise the lookups return null and Update throws. The sliders are found first
		// because the texts are looked up under them.
		killSlide = killCount.GetComponentInChildren<Slider> ();
		floorSlide = floorCount.GetComponentInChildren<Slider> ();
		upgradeSlide = perkCount.GetComponentInChildren<Slider> ();
		turretSlide = turretCount.GetComponentInChildren<Slider> ();
		moneySlide = moneyCount.GetComponentInChildren<Slider> ();
		// These lookups replace whatever Texts were assigned in the Inspector for the five count
		// fields.
		killCountText = killSlide.GetComponentInChildren<Text> ();
		floorCountText = floorSlide.GetComponentInChildren<Text> ();
		perkCountText = upgradeSlide.GetComponentInChildren<Text> ();
		turretCountText = turretSlide.GetComponentInChildren<Text> ();
		moneyCountText = moneySlide.GetComponentInChildren<Text> ();
		// Several PlayerPrefs keys differ from their field names: repairs for turrets, healthy for
		// maxHealth, hell for pampHells, exproof for exProofs, and elimGuard for elimGuards. Any
		// code that saves these values must use the same keys.
		if (PlayerPrefs.HasKey ("completedMish") == true) {
			completedMish = PlayerPrefs.GetInt ("completedMish");
		} else {
			completedMish = 0;
		}
		if (PlayerPrefs.HasKey ("floor20") == true) {
			floor = PlayerPrefs.GetInt ("floor20");
		} else {
			floor = 0;
		}
		if (PlayerPrefs.HasKey ("elimGuard") == true) {
			elimGuards = PlayerPrefs.GetInt ("elimGuard");
		} else {
			elimGuards = 0;
		}
		if (PlayerPrefs.HasKey ("elimEnem") == true) {
			elimEnem = PlayerPrefs.GetInt ("elimEnem");
		} else {
			elimEnem = 0;
		}
		if (PlayerPrefs.HasKey ("grenade") == true) {
			grenades = PlayerPrefs.GetInt ("grenade");
		} else {
			grenades = 0;
		}
		if (PlayerPrefs.HasKey ("hellBoss") == true) {
			hellBosses = PlayerPrefs.GetInt ("hellBoss");
		} else {
			hellBosses = 0;
		}
		if (PlayerPrefs.HasKey ("exproof") == true) {
			exProofs = PlayerPrefs.GetInt ("exproof");
		} else {
			exProofs = 0;
		}
		if (PlayerPrefs.HasKey ("toilet") == true) {
			toilets = PlayerPrefs.GetInt ("toilet");
		} else {
			toilets = 0;
		}
		if (PlayerPrefs.HasKey ("noshoot") == true) {
			noShoots = PlayerPrefs.GetInt ("noshoot");
		} else {
			noShoots = 0;
		}
		if (PlayerPrefs.HasKey ("focusKill") == true) {
			focusKills = PlayerPrefs.GetInt ("focusKill");
		} else {
			focusKills = 0;
		}
		if (PlayerPrefs.HasKey ("elite") == true) {
			eliteGuard = PlayerPrefs.GetInt ("elite");
		} else {
			eliteGuard = 0;
		}
		if (PlayerPrefs.HasKey ("vents") == true) {
			ventClose = PlayerPrefs.GetInt ("vents");
		} else {
			ventClose = 0;
		}
		if (PlayerPrefs.HasKey ("healthy") == true) {
			maxHealth = PlayerPrefs.GetInt ("healthy");
		} else {
			maxHealth = 0;
		}
		if (PlayerPrefs.HasKey ("hell") == true) {
			pampHells = PlayerPrefs.GetInt ("hell");
		} else {
			pampHells = 0;
		}
		if (PlayerPrefs.HasKey ("teleport") == true) {
			teleports = PlayerPrefs.GetInt ("teleport");
		} else {
			teleports = 0;
		}
		if (PlayerPrefs.HasKey ("money") == true) {
			moneys = PlayerPrefs.GetInt ("money");
		} else {
			moneys = 0;
		}
		if (PlayerPrefs.HasKey ("high") == true) {
			highestScore = PlayerPrefs.GetInt ("high");
		} else {
			highestScore = 0;
		}
		if (PlayerPrefs.HasKey ("highfloor") == true) {
			highestFloor = PlayerPrefs.GetInt ("highfloor");
		} else {
			highestFloor = 0;
		}
		if (PlayerPrefs.HasKey ("repairs") == true) {
			turrets = PlayerPrefs.GetInt ("repairs");
		} else {
			turrets = 0;
		}
		if (PlayerPrefs.HasKey ("kills") == true) {
			kills = PlayerPrefs.GetInt ("kills");
		} else {
			kills = 0;
		}
		if (PlayerPrefs.HasKey ("floors") == true) {
			floors = PlayerPrefs.GetInt ("floors");
		} else {
			floors = 0;
		}
		if (PlayerPrefs.HasKey ("upgrades") == true) {
			upgrades = PlayerPrefs.GetInt ("upgrades");
		} else {
			upgrades = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Leaderboards are posted every five seconds rather than every frame.
		scoreUpdate -= Time.deltaTime;
		if (scoreUpdate <= 0) {
			SteamLeaderboards.UpdateScore (highestScore, "HighestScore");
			SteamLeaderboards.UpdateScore (highestFloor, "HighestFloor");
			// Dispatches pending Steamworks callbacks so results of the leaderboard calls can
			// arrive. It runs only on this five-second cycle.
			Steamworks.SteamAPI.RunCallbacks ();
			scoreUpdate = 5f;
		}
		pageNumber.text = "Page " + pageOpen.ToString();
		// Uses the tier and challenge levels left by the previous frame, since they are set
		// further down. After the first frame on a fresh save, the five tiers contribute 5 and the
		// one-off levels 0, so the total is 5 plus completedMish. The pampHell level counts 2 and
		// the hellBoss level counts 5; every other one-off counts 1.
		int challengeNumber = moneyLevel + floorLevel + turretLevel + perkLevel + killLevel
			+ teleLvl + hellLvl + hpLvl + ventLvl + eliteLvl + focusLvl + noShootLvl + toiletLvl
			+ exProofLvl + hellBossLvl + grenadeLvl + guardianLvl + enemyLvl + floor20Lvl + completedMish;
		// For pageOpen 1 to 4, exactly one page object is left active.
		if (pageOpen == 1) {
			page1.SetActive (true);
			page2.SetActive (false);
			page3.SetActive (false);
			page4.SetActive (false);
		}
		if (pageOpen == 2) {
			page1.SetActive (false);
			page2.SetActive (true);
			page3.SetActive (false);
			page4.SetActive (false);
		}
		if (pageOpen == 3) {
			page1.SetActive (false);
			page2.SetActive (false);
			page3.SetActive (true);
			page4.SetActive (false);
		}
		if (pageOpen == 4) {
			page1.SetActive (false);
			page2.SetActive (false);
			page3.SetActive (false);
			page4.SetActive (true);
		}
		// Subtracting 5 cancels the base tier of 1 that each of the five counters has at zero
		// progress. Only tiers beyond the first, completed challenges and completedMish then add
		// experience.
		int challengeModify = challengeNumber - 5;
		// Each extra tier or challenge point is worth 100 experience. Example: floors 10, kills
		// 300, turrets 6, upgrades 0, moneys 0, no challenges and completedMish 0 give tiers 3, 3,
		// 1, 2, 1. That makes challengeNumber 10, challengeModify 5, and exp 20 + 300 + 6 + 500 =
		// 826.
		exp = floors * 2 + kills + turrets + challengeModify * 100;
		levelToDisplay = totalLevel;
		highestGuardian.text = "(Current highest: " + elimGuards.ToString () + ")";
		highestEnemies.text = "(Current highest: " + elimEnem.ToString () + ")";
		// The slider spans the current level, from the last threshold to the next.
		lvlProgress.minValue = xpLastLevel;
		lvlProgress.maxValue = xpToNextLevel;
		lvlProgress.value = exp;
		// At most one level is gained per frame, so when exp is past several thresholds, later
		// frames catch up. In the example above, exp 826 passes 300 and then 820, reaching level 3
		// with 1860 next.
		if (exp >= xpToNextLevel) {
			LevelUp ();
		}
		levelText.text = totalLevel.ToString ();
		// Each counter's slider maximum is its current tier target and its value is the raw count,
		// so the bar fills from 0 rather than from the previous tier.
		moneySlide.maxValue = moneyNext;
		moneySlide.value = moneys;
		killSlide.maxValue = killsNext;
		killSlide.value = kills;
		floorSlide.maxValue = floorsNext;
		floorSlide.value = floors;
		upgradeSlide.maxValue = upgradesNext;
		upgradeSlide.value = upgrades;
		turretSlide.maxValue = turretNext;
		turretSlide.value = turrets;
		killCountText.text = kills.ToString () + " / " + killsNext.ToString ();
		perkCountText.text = upgrades.ToString () + " / " + upgradesNext.ToString ();
		floorCountText.text = floors.ToString () + " / " + floorsNext.ToString ();
		turretCountText.text = turrets.ToString () + " / " + turretNext.ToString ();
		moneyCountText.text = moneys.ToString () + " / " + moneyNext.ToString ();
		// MAX! appears only after the top tier's own goal has been reached and announced. Before
		// that, the label reads 8 once the level-7 threshold is passed.
		if (kill8 == false) {
			killLvl.text = killLevel.ToString ();
		} else {
			killLvl.text = "MAX!";
		}
		if (floor8 == false) {
			floorLvl.text = floorLevel.ToString();
		} else {
			floorLvl.text = "MAX!";
		}
		if (upgrade8 == false) {
			perkLvl.text = perkLevel.ToString ();
		} else {
			perkLvl.text = "MAX!";
		}
		if (turret8 == false) {
			turretLvl.text = turretLevel.ToString ();
		} else {
			turretLvl.text = "MAX!";
		}
		if (money8 == false) {
			moneyLvl.text = moneyLevel.ToString ();
		} else {
			moneyLvl.text = "MAX!";
		}
		// These blocks read completion flags set by the checks further down, so a newly completed
		// challenge shows as COMPLETE on the following frame.
		if (teleporter == false) {
			teleLvl = 0;
			teleportText.color = Color.red;
			teleportText.text = "(INCOMPLETE)";
		} else {
			teleportText.color = Color.cyan;
			teleportText.text = "COMPLETE!";
			teleLvl = 1;
		}
		if (health == false) {
			hpLvl = 0;
			healthText.color = Color.red;
			healthText.text = "(INCOMPLETE)";
		} else {
			hpLvl = 1;
			healthText.color = Color.cyan;
			healthText.text = "COMPLETE!";
		}
		if (vents == false) {
			ventLvl = 0;
			ventText.color = Color.red;
			ventText.text = "(INCOMPLETE)";
		} else { 
			ventLvl = 1;
			ventText.color = Color.cyan;
			ventText.text = "COMPLETE!";
		}
		if (elite == false) {
			eliteLvl = 0;
			eliteText.color = Color.red;
			eliteText.text = "(INCOMPLETE)";
		} else {
			eliteLvl = 1;
			eliteText.color =Color.cyan;
			eliteText.text = "COMPLETE!";
		}
		if (focusKill == false) {
			focusLvl = 0;
			focusText.color = Color.red;
			focusText.text = "(INCOMPLETE)";
		} else {
			focusLvl = 1;
			focusText.color = Color.cyan;
			focusText.text = "COMPLETE!";
		}
		if (pampHell == false) {
			hellLvl = 0;
			pampHellText.color = Color.red;
			pampHellText.text = "(INCOMPLETE)";
		} else {
			hellLvl = 2;
			pampHellText.color = Color.cyan;
			pampHellText.text = "COMPLETE!";
		}
		if (noShoot == false) {
			noShootLvl = 0;
			noShootText.color = Color.red;
			noShootText.text = "(INCOMPLETE)";
		} else {
			noShootLvl = 1;
			noShootText.color = Color.cyan;
			noShootText.text = "COMPLETE!";
		}
		if (toilet == false) {
			toiletLvl = 0;
			toiletText.color = Color.red;
			toiletText.text = "(INCOMPLETE)";
		} else {
			toiletLvl = 1;
			toiletText.color = Color.cyan;
				toiletText.text = "COMPLETE!";
		}
		if (exProof == false) {
			exProofLvl = 0;
			exProofText.color = Color.red;
			exProofText.text = "(INCOMPLETE)";
		} else {
			exProofLvl = 1;
			exProofText.color = Color.cyan;
			exProofText.text = "COMPLETE!";
		}
		if (hellBoss == false) {
			hellBossLvl = 0;
			hellBossText.color = Color.red;
			hellBossText.text = "(INCOMPLETE)";
		} else {
			hellBossLvl = 5;
			hellBossText.color = Color.cyan;
			hellBossText.text = "COMPLETE!";
		}
		if (grenade == false) {
			grenadeLvl = 0;
			grenadeText.color = Color.red;
			grenadeText.text = "(INCOMPLETE)";
		} else {
			grenadeLvl = 1;
			grenadeText.color = Color.cyan;
			grenadeText.text = "COMPLETE!";
		}
		if (guardians == false) {
			guardianLvl = 0;
			guardianText.color = Color.red;
			guardianText.text = "(INCOMPLETE)";
		} else {
			guardianLvl = 1;
			guardianText.color = Color.cyan;
			guardianText.text = "COMPLETE!";
		}
		if (enemies == false) {
			enemyLvl = 0;
			enemyText.color = Color.red;
			enemyText.text = "(INCOMPLETE)";
		} else {
			enemyLvl = 1;
			enemyText.color = Color.cyan;
			enemyText.text = "COMPLETE!";
		}
		if (floor20 == false) {
			floor20Lvl = 0;
			floor20Text.color = Color.red;
			floor20Text.text = "(INCOMPLETE)";
		} else {
			floor20Lvl = 1;
			floor20Text.color = Color.cyan;
			floor20Text.text = "COMPLETE!";
		}
			

		highScoreText.text = "Highest Score: " + highestScore.ToString();
		highFloorText.text = "Highest Floor: " + highestFloor.ToString();
		// Each one-off check clears its flag while the count is under its goal. Once the goal is
		// met, it sets the flag only if no challenge popup is showing, so a blocked announcement
		// is retried on a later frame.
		if (elimEnem < 500) {
			enemies = false;
		} else if (enemies == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "ELIMINATE 500 ENEMIES (SINGLE RUN)";
			enemies = true;
		}
		if (elimGuards < 5) {
			guardians = false;
		} else if (guardians == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "ELIMINATE 5 GUARDIANS (SINGLE RUN)";
			guardians = true;
		}
		if (floor < 1) {
			floor20 = false;
		} else if (floor20 == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "CLEAR FLOOR 20";
			floor20 = true;
		}
		// From here on, each one-off check also sets a Steam achievement. The enemy, guardian and
		// floor 20 checks above only raise the popup.
		if (grenades < 50) {
			grenade = false;
		} else if (grenade == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "CARRY 50 GRENADES";
			grenade = true;
			Steamworks.SteamUserStats.SetAchievement ("GRENADE");
		}
		if (hellBosses < 1) {
			hellBoss = false;
		} else if (hellBoss == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "DEFEAT THE HELL BOSS";
			hellBoss = true;
			Steamworks.SteamUserStats.SetAchievement ("HELLBOSS");
		}
		if (exProofs < 1) {
			exProof = false;
		} else if (exProof == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "EXPLOSION PROOF";
			exProof = true;
			Steamworks.SteamUserStats.SetAchievement ("EXPROOF");
		}
		if (toilets < 1) {
			toilet = false;
		} else if (toilet == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "UNCLOG THE TOILET";
			toilet = true;
			Steamworks.SteamUserStats.SetAchievement ("TOILET");
		}
		if (noShoots < 1) {
			noShoot = false;
		} else if (noShoot == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "CLEAR A FLOOR WITHOUT SHOOTING";
			noShoot = true;
			Steamworks.SteamUserStats.SetAchievement ("NOSHOOT");
		}
		if (pampHells < 1) {
			pampHell = false;
		} else if (pampHell == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "REACH PAMP HELL";
			pampHell = true;
			Steamworks.SteamUserStats.SetAchievement ("PAMPHELL");
		}
		if (focusKills < 10) {
			focusKill = false;
		} else if (focusKill == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "GET 10 Kills during a single focus";
			focusKill = true;
			Steamworks.SteamUserStats.SetAchievement ("FOCUSKILL");
		}
		if (eliteGuard < 1) {
			elite = false;
		} else if (elite == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "DEFEAT THE ELITE PAMP GUARDS";
			elite = true;
			Steamworks.SteamUserStats.SetAchievement ("ELITE");
		}
		if (ventClose < 1) {
			vents = false;
		} else if (vents == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "CLOSE ALL VENTS";
			vents = true;
			Steamworks.SteamUserStats.SetAchievement ("VENTS");
		}
		if (teleports < 1) {
			teleporter = false;
		} else if (teleporter == false && ChallengePan.showing == false) {
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "Use a teleporter";
			teleporter = true;
			Steamworks.SteamUserStats.SetAchievement ("TELEPORTER");
		}
		if (maxHealth < 1) {
			health = false;
		} else if (health == false && ChallengePan.showing == false) {
			// Of these checks, only this one writes its count back to PlayerPrefs and saves.
			PlayerPrefs.SetInt ("healthy", maxHealth);
			PlayerPrefs.Save ();
			ChallengePan.timer = 5f;
			ChallengePan.challenge = "Have 200 Health";
			health = true;
			Steamworks.SteamUserStats.SetAchievement ("HEALTH");
		}
		// Tier ladder: each passed threshold announces its tier once and moves on to the next
		// test, so the first failing test fixes the level and target. Example: kills 600 passes
		// 50, 250 and 575 and stops at 1250, giving level 4 and "600 / 1250". Any of tiers 1 to 3
		// skipped because a popup was showing are tried again on later frames.
		if (kills < 50) {
			killLevel = 1;
			killsNext = 50;
		} else {
			if (kill1 == false && ChallengePan.showing == false) {
				ChallengePan.timer = 5f;
				ChallengePan.challenge = "Kill 50 Enemies";
				kill1 = true;
				Steamworks.SteamUserStats.SetAchievement ("KILL50");
			}
			if (kills < 250) {
				killLevel = 2;
				killsNext = 250;
			} else {
				if (kill2 == false && ChallengePan.showing == false) {
					ChallengePan.timer = 5f;
					ChallengePan.challenge = "Kill 250 Enemies";
					kill2 = true;
					Steamworks.SteamUserStats.SetAchievement ("KILL250");
				}
				if (kills < 575) {
					killLevel = 3;
					killsNext = 575;
				} else {
					if (kill3 == false && ChallengePan.showing == false) {
						ChallengePan.timer = 5f;
						ChallengePan.challenge = "Kill 575 Enemies";
						kill3 = true;
						Steamworks.SteamUserStats.SetAchievement ("KILL575");
					}
					if (kills < 1250) {
						killLevel = 4;
						killsNext = 1250;
					} else {
						if (kill4 == false && ChallengePan.showing == false) {
							ChallengePan.timer = 5f;
							ChallengePan.challenge = "Kill 1250 Enemies";
							kill4 = true;
							Steamworks.SteamUserStats.SetAchievement ("KILL1250");
						}
						if (kills < 2800) {
							killLevel = 5;
							killsNext = 2800;
						} else {
							if (kill5 == false && ChallengePan.showing == false) {
								ChallengePan.timer = 5f;
								ChallengePan.challenge = "Kill 2800 Enemies";
								kill5 = true;
								Steamworks.SteamUserStats.SetAchievement ("KILL2800");
							}
							if (kills < 7500) {
								killLevel = 6;
								killsNext = 7500;
							} else {
								if (kill6 == false && ChallengePan.showing == false) {
									ChallengePan.timer = 5f;
									ChallengePan.challenge = "Kill 7500 Enemies";
									kill6 = true;
									Steamworks.SteamUserStats.SetAchievement ("KILL7500");
								}
								if (kills < 15000) {
									killLevel = 7;
									killsNext = 15000;
								} else {
									if (kill7 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Kill 15000 Enemies";
										kill7 = true;
										Steamworks.SteamUserStats.SetAchievement ("KILL15000");
									}
									// The top tier keeps level 8 and the bar full against 50000,
									// with no further target.
									killLevel = 8;
									killsNext = 50000;
									// Reaching the final goal only sets kill8, which switches the
									// level label to MAX!; killsNext stays 50000.
									if (kills >= 50000 && kill8 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Kill 50000 Enemies";
										kill8 = true;
										Steamworks.SteamUserStats.SetAchievement ("KILL50000");
									}
								}
							}
						}
					}
				}
			}
		}
		// The floor ladder follows the same pattern, with thresholds 3, 7, 18, 36, 75, 160 and 325
		// and a top goal of 1000.
		if (floors < 3) {
			floorLevel = 1;
			floorsNext = 3;
		} else {
			if (floor1 == false && ChallengePan.showing == false) {
				ChallengePan.timer = 5;
				ChallengePan.challenge = "Clear 3 Floors";
				floor1 = true;
				Steamworks.SteamUserStats.SetAchievement ("FLOOR3");
			}
			if (floors < 7) {
				floorLevel = 2;
				floorsNext = 7;
			} else {
				if (floor2 == false && ChallengePan.showing == false) {
					ChallengePan.timer = 5;
					ChallengePan.challenge = "Clear 7 Floors";
					floor2 = true;
					Steamworks.SteamUserStats.SetAchievement ("FLOOR7");
				}
				if (floors < 18) {
					floorLevel = 3;
					floorsNext = 18;
				} else {
					if (floor3 == false && ChallengePan.showing == false) {
						ChallengePan.timer = 5;
						ChallengePan.challenge = "Clear 18 Floors";
						floor3 = true;
						Steamworks.SteamUserStats.SetAchievement ("FLOOR18");
					}
					if (floors < 36) {
						floorLevel = 4;
						floorsNext = 36;
					} else {
						if (floor4 == false && ChallengePan.showing == false) {
							ChallengePan.timer = 5;
							ChallengePan.challenge = "Clear 36 Floors";
							floor4 = true;
							Steamworks.SteamUserStats.SetAchievement ("FLOOR36");
						}
						if (floors < 75) {
							floorLevel = 5;
							floorsNext = 75;
						} else {
							if (floor5 == false && ChallengePan.showing == false) {
								ChallengePan.timer = 5;
								ChallengePan.challenge = "Clear 75 Floors";
								floor5 = true;
								Steamworks.SteamUserStats.SetAchievement ("FLOOR75");
							}
							if (floors < 160) {
								floorLevel = 6;
								floorsNext = 160;
							} else {
								if (floor6 == false && ChallengePan.showing == false) {
									ChallengePan.timer = 5;
									ChallengePan.challenge = "Clear 160 Floors";
									floor6 = true;
									Steamworks.SteamUserStats.SetAchievement ("FLOOR160");
								}
								if (floors < 325) {
									floorLevel = 7;
									floorsNext = 325;
								} else {
									if (floor7 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5;
										ChallengePan.challenge = "Clear 325 Floors";
										floor7 = true;
										Steamworks.SteamUserStats.SetAchievement ("FLOOR325");
									}
									// Past 325 floors the level stays at 8 and the bar counts
									// toward 1000.
									floorLevel = 8;
									floorsNext = 1000;
									if (floors >= 1000 && floor8 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5;
										ChallengePan.challenge = "Clear 1000 Floors";
										floor8 = true;
										Steamworks.SteamUserStats.SetAchievement ("FLOOR1000");
									}
								}
							}
						}
					}
				}
			}
		}
		// The perk ladder uses thresholds 10, 25, 58, 142, 260, 600 and 1255, then a top goal of
		// 5000.
		if (upgrades < 10) {
			perkLevel = 1;
			upgradesNext = 10;
		} else {
			if (upgrade1 == false && ChallengePan.showing == false) {
				ChallengePan.timer = 5f;
				ChallengePan.challenge = "Buy 10 Perks";
				upgrade1 = true;
				Steamworks.SteamUserStats.SetAchievement ("PERK10");
			}
			if (upgrades < 25) {
				perkLevel = 2;
				upgradesNext = 25;
			} else {
				if (upgrade2 == false && ChallengePan.showing == false) {
					ChallengePan.timer = 5f;
					ChallengePan.challenge = "Buy 25 Perks";
					upgrade2 = true;
					Steamworks.SteamUserStats.SetAchievement ("PERK25");
				}
				if (upgrades < 58) {
					perkLevel = 3;
					upgradesNext = 58;
				} else {
					if (upgrade3 == false && ChallengePan.showing == false) {
						ChallengePan.timer = 5f;
						ChallengePan.challenge = "Buy 58 Perks";
						upgrade3 = true;
						Steamworks.SteamUserStats.SetAchievement ("PERK58");
					}
					if (upgrades < 142) {
						perkLevel = 4;
						upgradesNext = 142;
					} else {
						if (upgrade4 == false && ChallengePan.showing == false) {
							ChallengePan.timer = 5f;
							ChallengePan.challenge = "Buy 142 Perks";
							upgrade4 = true;
							Steamworks.SteamUserStats.SetAchievement ("PERK142");
						}
						if (upgrades < 260) {
							perkLevel = 5;
							upgradesNext = 260;
						} else {
							if (upgrade5 == false && ChallengePan.showing == false) {
								ChallengePan.timer = 5f;
								ChallengePan.challenge = "Buy 260 Perks";
								upgrade5 = true;
								Steamworks.SteamUserStats.SetAchievement ("PERK260");
							}
							if (upgrades < 600) {
								perkLevel = 6;
								upgradesNext = 600;
							} else {
								if (upgrade6 == false && ChallengePan.showing == false) {
									ChallengePan.timer = 5f;
									ChallengePan.challenge = "Buy 600 Perks";
									upgrade6 = true;
									Steamworks.SteamUserStats.SetAchievement ("PERK600");
								}
								if (upgrades < 1255) {
									perkLevel = 7;
									upgradesNext = 1255;
								} else {
									if (upgrade7 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Buy 1255 Perks";
										upgrade7 = true;
										Steamworks.SteamUserStats.SetAchievement ("PERK1255");
									}
									perkLevel = 8;
									upgradesNext = 5000;
									// Setting upgrade8 here is what turns the perk level label to
									// MAX!.
									if (upgrades >= 5000 && upgrade8 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Buy 5000 Perks";
										upgrade8 = true;
										Steamworks.SteamUserStats.SetAchievement ("PERK5000");
									}
								}
							}
						}
					}
				}
			}
		}
		// The turret ladder reads the count loaded from the repairs key, with thresholds 5, 12,
		// 25, 55, 125, 325 and 1000, then a top goal of 2500.
		if (turrets < 5) {
			turretLevel = 1;
			turretNext = 5;
		} else {
			if (turret1 == false && ChallengePan.showing == false) {
				ChallengePan.timer = 5f;
				ChallengePan.challenge = "Fix 5 Turrets";
				turret1 = true;
				Steamworks.SteamUserStats.SetAchievement ("TURRET5");
			}
			if (turrets < 12) {
				turretLevel = 2;
				turretNext = 12;
			} else {
				if (turret2 == false && ChallengePan.showing == false) {
					ChallengePan.timer = 5f;
					ChallengePan.challenge = "Fix 12 Turrets";
					turret2 = true;
					Steamworks.SteamUserStats.SetAchievement ("TURRET12");
				}
				if (turrets < 25) {
					turretLevel = 3;
					turretNext = 25;
				} else {
					if (turret3 == false && ChallengePan.showing == false) {
						ChallengePan.timer = 5f;
						ChallengePan.challenge = "Fix 25 Turrets";
						turret3 = true;
						Steamworks.SteamUserStats.SetAchievement ("TURRET25");
					}
					if (turrets < 55) {
						turretLevel = 4;
						turretNext = 55;
					} else {
						if (turret4 == false && ChallengePan.showing == false) {
							ChallengePan.timer = 5f;
							ChallengePan.challenge = "Fix 55 Turrets";
							turret4 = true;
							Steamworks.SteamUserStats.SetAchievement ("TURRET55");
						}
						if (turrets < 125) {
							turretLevel = 5;
							turretNext = 125;
						} else {
							if (turret5 == false && ChallengePan.showing == false) {
								ChallengePan.timer = 5f;
								ChallengePan.challenge = "Fix 125 Turrets";
								turret5 = true;
								Steamworks.SteamUserStats.SetAchievement ("TURRET125");
							}
							if (turrets < 325) {
								turretLevel = 6;
								turretNext = 325;
							} else {
								if (turret6 == false && ChallengePan.showing == false) {
									ChallengePan.timer = 5f;
									ChallengePan.challenge = "Fix 325 Turrets";
									turret6 = true;
									Steamworks.SteamUserStats.SetAchievement ("TURRET325");
								}
								if (turrets < 1000) {
									turretLevel = 7;
									turretNext = 1000;
								} else {
									if (turret7 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Fix 1000 Turrets";
										turret7 = true;
										Steamworks.SteamUserStats.SetAchievement ("TURRET1000");
									}
									turretLevel = 8;
									turretNext = 2500;
									if (turrets >= 2500 && turret8 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Fix 2500 Turrets";
										turret8 = true;
										Steamworks.SteamUserStats.SetAchievement ("TURRET2500");
									}
								}
							}
						}
					}
				}
			}
		}
		// The money ladder uses thresholds 750, 3500, 9500, 18000, 35000, 70000 and 190000, then a
		// top goal of 1000000. Example: moneys 20000 passes 18000 and stops at 35000, giving level
		// 5 and "20000 / 35000".
		if (moneys < 750) {
			moneyNext = 750;
			moneyLevel = 1;
		} else {
			if (money1 == false && ChallengePan.showing == false) {
				ChallengePan.timer = 5f;
				ChallengePan.challenge = "Spend £750";
				money1 = true;
				Steamworks.SteamUserStats.SetAchievement ("MONEY1");
			}
			if (moneys < 3500) {
				moneyNext = 3500;
				moneyLevel = 2;
			} else {
				if (money2 == false && ChallengePan.showing == false) {
					ChallengePan.timer = 5f;
					ChallengePan.challenge = "Spend £3500";
					money2 = true;
					Steamworks.SteamUserStats.SetAchievement ("MONEY2");
				}
				if (moneys < 9500) {
					moneyNext = 9500;
					moneyLevel = 3;
				} else {
					if (money3 == false && ChallengePan.showing == false) {
						ChallengePan.timer = 5f;
						ChallengePan.challenge = "Spend £9500";
						money3 = true;
						Steamworks.SteamUserStats.SetAchievement ("MONEY3");
					}
					if (moneys < 18000) {
						moneyNext = 18000;
						moneyLevel = 4;
					} else {
						if (money4 == false && ChallengePan.showing == false) {
							ChallengePan.timer = 5f;
							ChallengePan.challenge = "Spend £18000";
							money4 = true;
							Steamworks.SteamUserStats.SetAchievement ("MONEY4");
						}
						if (moneys < 35000) {
							moneyNext = 35000;
							moneyLevel = 5;
						} else {
							if (money5 == false && ChallengePan.showing == false) {
								ChallengePan.timer = 5f;
								ChallengePan.challenge = "Spend £35000";
								money5 = true;
								Steamworks.SteamUserStats.SetAchievement ("MONEY5");
							}
							if (moneys < 70000) {
								moneyNext = 70000;
								moneyLevel = 6;
							} else {
								if (money6 == false && ChallengePan.showing == false) {
									ChallengePan.timer = 5f;
									ChallengePan.challenge = "Spend £70000";
									money6 = true;
									Steamworks.SteamUserStats.SetAchievement ("MONEY6");
								}
								if (moneys < 190000) {
									moneyNext = 190000;
									moneyLevel = 7;
								} else {
									if (money7 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Spend £190000";
										money7 = true;
										Steamworks.SteamUserStats.SetAchievement ("MONEY7");
									}
									moneyNext = 1000000;
									moneyLevel = 8;
									// Reaching 1000000 is what turns the money level label to
									// MAX!.
									if (moneys >= 1000000 && money8 == false && ChallengePan.showing == false) {
										ChallengePan.timer = 5f;
										ChallengePan.challenge = "Spend £1000000";
										money8 = true;
										Steamworks.SteamUserStats.SetAchievement ("MONEY8");
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Advances one level when xp has reached the threshold, and requests the level-up sound
	/// when it does. The level only moves while the level-up popup is idle. Otherwise it waits
	/// for a later frame.
	/// </summary>
	void LevelUp(){
		// Repeats the caller's check, so a call below the threshold does nothing.
		if (exp >= xpToNextLevel) {
			if (ChallengePan.lvlShowing == false) {
				AudioPlayer.lvlUpPlay = 5;
				ChallengePan.lvlTimer = 5f;
				// The old threshold becomes the new slider minimum before the threshold grows.
				// Example: 300 becomes 300 + 300 + 220 = 820, then 820 becomes 1860, then 3940.
				xpLastLevel = xpToNextLevel;
				xpToNextLevel = xpToNextLevel + xpToNextLevel + 220;
				totalLevel += 1;
			}
		}
	}
	/// <summary>
	/// Moves to the next page and wraps from 4 back to 1; Update shows that page on its next run.
	/// </summary>
	public void PageUp (){
		if (pageOpen < 4) {
			pageOpen += 1;
		} else {
			pageOpen = 1;
		}
	}
	/// <summary>
	/// Moves to the previous page and wraps from 1 to 4.
	/// </summary>
	public void PageDown (){
		if (pageOpen > 1) {
			pageOpen -= 1;
		} else {
			pageOpen = 4;
		}
	}
}
