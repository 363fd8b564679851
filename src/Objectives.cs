/*
 * Tracks a level's side objectives and drives their UI. Once RandomMaster.reallyReady is set, a
 * one-second picker decides once whether an escort happens. Ten seconds later the generator
 * objective turns on if any generators were counted into totalGen. Every frame the panels and
 * toggles are set from the static state, and an escort hides the generator objective. Other
 * scripts share currentGen, totalGen, escortHealth and escortComplete through statics.
 */
using UnityEngine;
using UnityEngine.UI;

public class Objectives : MonoBehaviour
{
    public static int sideObjective;

    public Toggle mainObjective;
    public static bool sideActive;
    public static float sideCheck;

    //generator
    public static bool generators;
    public static bool generatorsComplete;
    public GameObject generatorObjectivePan;
    public Toggle generatorsObjective;
    public Text genText;
    public static int totalGen;
    public static int currentGen;

    //escort
    public GameObject escortPan;
    public Toggle escortTog;
    public Slider escortHp;
    public static bool escortComplete;
    public static int escortHealth;
    public static bool escort;
    int escortChance;
    float picker;
    bool picked;

    public bool sideMissionIsActive;
    public bool generatorMision;
    public bool escortMission;


    // Start is called before the first frame update
    void Start()
    {
        picked = false;
        picker = 1f;
        totalGen = 0;
        currentGen = 0;
        escortHealth = 100;
        sideCheck = 10f;
        // 99 never matches the escort check, so there is no escort until the pick is made.
        escortChance = 99;
    }

    // Update is called once per frame
    void Update()
    {
        OldStuff();
    }

    void OldStuff()
    {
        if (RandomMaster.reallyReady)
        {
            picker -= Time.deltaTime;

            // The picked flag makes this setup run only once per load.
            if (picker <= 0f && !picked)
            {
                sideObjective = 1;
                // From level 3, the roll is 0 to 2 and 0 means escort, a one-in-three chance.
                if (RandomMaster.level > 2)
                    escortChance = Random.Range(0, 3);
                else
                escortChance = 99;
                sideCheck = 10f;
                sideActive = false;
                generators = false;
                generatorsComplete = false;
                escortComplete = false;
                escortHealth = 100;
                picked = true;
            }

            sideCheck -= Time.deltaTime;
            // This is checked every frame, so generators counted after the 10 seconds still switch
            // the objective on. The escort check below can then set escort back to true.
            if (sideCheck <= 0f && totalGen > 0)
            {
                sideActive = true;
                generators = true;
                generatorMision = true;
                escortMission = false;
                escort = false;
            }
        }

        if (escortChance == 0)
        {
            sideActive = true;
            escort = true;
            generators = false;
        }
        else
        {
            escort = false;
        }

        if (sideObjective != 0)
        {
            if (escort)
            {
                escortPan.SetActive(true);
                escortTog.isOn = escortComplete;
                escortHp.value = escortHealth;
                generatorObjectivePan.SetActive(false);
                generatorMision = false;
                escortMission = true;
            }
            else
            {
                escortPan.SetActive(false);
                escortMission = false;
            }
        }
        else
        {
            escortPan.SetActive(false);
            escortMission = false;
        }

        // The main objective tick follows EndRandomy.activated.
        mainObjective.isOn = EndRandomy.activated;

        if (!escort)
        {
            if (sideActive)
            {
                if (generators)
                {
                    generatorMision = true;
                    escortPan.SetActive(false);
                    generatorObjectivePan.SetActive(true);
                    generatorsObjective.isOn = generatorsComplete;
                    genText.text = "Find and Destroy the PAMP Chamber";

                    // For example, with totalGen 2 the objective counts as done once currentGen
                    // reaches 2.
                    if (currentGen >= totalGen)
                    {
                        generatorsComplete = true;
                    }
                    else
                    {
                        generatorsComplete = false;
                    }
                }
                else
                {
                    generatorObjectivePan.SetActive(false);
                }
            }
            else
            {
                generatorObjectivePan.SetActive(false);
            }
        }
        else
        {
            generatorObjectivePan.SetActive(false);
        }

        // While sideObjective is 0, all side objective flags are cleared.
        if (sideObjective == 0)
        {
            sideActive = false;
            generators = false;
            escort = false;
            sideMissionIsActive = false;
        }
        else
        {
            sideMissionIsActive = true;
        }
    }

}
