using UnityEngine;

/// <summary>
/// Spins and bobs an icon around the position it had at Start.
/// </summary>
public class Hover : MonoBehaviour
{
    //bobbing thing for little icons
    public float degreesPerSecond = 15.0f;
    public float amplitude = 0.5f;
    public float frequency = 1f;

    // Position Storage Variables
    Vector3 posOffset = new Vector3();
    Vector3 tempPos = new Vector3();

    public bool needsPower;
    public bool boss;

    float bossTimer;

    // Use this for initialization
    void Start()
    {
        // Store the starting position of the object
        posOffset = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // If needsPower is set, the icon freezes whenever the power isn't positive.
        if(needsPower == false)
        {
            Spin();
        }
        else
        {
            if(RandomMaster.powerOut > 0)
            {
                Spin();
            }
        }
    }

    void Spin()
    {
        // Spin object around Y-Axis
        transform.Rotate(new Vector3(0f, Time.deltaTime * degreesPerSecond, 0f), Space.World);

        // Float up/down with a Sin()
        tempPos = posOffset;
        // One bob takes 2 / frequency seconds, so at 1 it takes 2 seconds, going amplitude above
        // and below the start.
        tempPos.y += Mathf.Sin(Time.fixedTime * Mathf.PI * frequency) * amplitude;

        // The position is overwritten every frame from posOffset, so moving the object from
        // elsewhere has no effect.
        transform.position = tempPos;
    }
}
