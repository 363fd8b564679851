/*
 * Each frame decides whether the cube is powered and shows cyan emission if so, red if not. With a
 * pipe assigned, power follows that pipe's PipeFix, but only while it is fixed. Without a pipe,
 * the cube is powered while RandomMaster.powerOut stays positive.
 */
using UnityEngine;

public class PowerCube : MonoBehaviour {

	private Renderer rend;
	private Material mat;

	public bool powered;

	public GameObject pipe;

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		mat = rend.material;
	}
	
	// Update is called once per frame
	void Update () {

		if (pipe != null)
		{
			// The pipe object must carry a PipeFix component.
			PipeFix startScript = pipe.GetComponent<PipeFix>();
			if(startScript.isFixed)
			{
				powered = startScript.powered;
			}
			else
			{
				powered = false;
			}
		}
		else if (RandomMaster.powerOut > 0) 
		{
			powered = true;
		}
		else 
		{
			powered = false;
		}
		if (powered) 
		{
			mat.SetColor("_EmissionColor",Color.cyan);
		}
		else 
		{
			mat.SetColor("_EmissionColor",Color.red);
		}

	
	}
}
