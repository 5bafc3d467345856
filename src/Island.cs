/*
 * Level-select button. Islands 2 and 3 stay non-interactable until the saved landed-ship count
 * reaches GameManager's unlock thresholds, and a click loads the matching game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class Island : MonoBehaviour {

	public int islandNo;
	Button button;
	Arrow arrow;
	void Awake() {
		button = GetComponent<Button>();
		button.onClick.AddListener(() => { ChooseIsland(); });
	}
	void Start() {
		switch (islandNo) {
			case 1:
				break;
			case 2:
				if (PlayerPrefsManager.GetLanded() < GameManager.shipsToUnlockMedium) {
					button.interactable = false;
				} else {
					button.interactable = true;
				}
				break;
			case 3:
				if (PlayerPrefsManager.GetLanded() < GameManager.shipsToUnlockHard) {
					button.interactable = false;
				} else {
					button.interactable = true;
				}
				break;
		}
	}
	private void ChooseIsland() {
		// The scene number comes from the clicked object's name, not from islandNo. The name is
		// split on whitespace and the second word parsed, so "Island 2" loads "02_game_2";
		// int.Parse throws if that word is not a number.
		string[] split = EventSystem.current.currentSelectedGameObject.name.Split();
		int index = int.Parse(split[1]);
		string sceneToLoad = "02_game_" + index.ToString();
		SceneManager.LoadScene(sceneToLoad);
	}
}
