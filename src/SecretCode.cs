using UnityEngine;
using UnityEngine.UI;

public class SecretCode : MonoBehaviour {

    Text text;
    int code;

	// Use this for initialization
	void Start () {

        // The integer max is exclusive, so codes run from 1000 to 9998.
        code = Random.Range(1000, 9999);

        text = GetComponentInChildren<Text>();

	}
	
	// Update is called once per frame
	void Update () {

        text.text = code.ToString();
		
	}
}
