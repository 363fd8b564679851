/*
 * At start, stores a random index from 0 to Count - 1 into the static select.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallTextures : MonoBehaviour {

    public List<Texture> textures;
    public static int select;

	// Use this for initialization
	void Start () {
        select = Random.Range(0, textures.Count);
	}
	
	void Update () {
		
	}
}
