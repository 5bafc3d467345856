/*
 * Button handler that loads the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapMenuManager : MonoBehaviour {
	public void LoadMain() {
		SceneManager.LoadScene("00_start");
	}
}
