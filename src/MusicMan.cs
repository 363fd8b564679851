using UnityEngine;

/// <summary>
/// Survives scene loads; each scene load that creates another instance keeps an extra copy alive.
/// </summary>
public class MusicMan : MonoBehaviour
{
    AudioSource aud;
    public AudioClip music1;
    public static bool playing;
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


}
