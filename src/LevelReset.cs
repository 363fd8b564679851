/*
 * Reloads the first loaded scene by name when this UI element is clicked, restarting the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelReset : MonoBehaviour, IPointerClickHandler {

	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointerClick(PointerEventData data){

		SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);

	}


}
