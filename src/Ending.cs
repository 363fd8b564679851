using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ending sequence; textNum is the index of the ending text now showing. Each line shows for
/// pace seconds and the last one stays.
/// </summary>
public class Ending : MonoBehaviour
{
    public int textNum;
    public Text text;
    public List<string> lines;
    public float pace = 5f;
    float timer;

    void Start()
    {
        textNum = 0;
        timer = pace;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0f && textNum < lines.Count - 1)
        {
            textNum++;
            timer = pace;
        }
        text.text = lines[textNum];
    }
}
