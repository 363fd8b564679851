/*
 * Each frame this matches the slider to the parent Enemy's health and maximum, and shows it only
 * while health is below full. Start turns the GraphicRaycaster off so the bar takes no pointer
 * input.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCanvas : MonoBehaviour {

	Slider slide;
	GraphicRaycaster ray;
	
	// Use this for initialization
	void Start () {
		
		slide = GetComponentInChildren<Slider>();
		ray = GetComponent<GraphicRaycaster>();
		
		if(ray != null)
		{
			ray.enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		slide.maxValue = GetComponentInParent<Enemy>().maxHealth;
		slide.value = GetComponentInParent<Enemy>().health;
		
		if(GetComponentInParent<Enemy>().health == GetComponentInParent<Enemy>().maxHealth)
		{
			slide.gameObject.SetActive(false);
		}
		else
		{
			slide.gameObject.SetActive(true);
		}
	}
}
