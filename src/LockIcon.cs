using UnityEngine;

public class LockIcon : MonoBehaviour {
	public int levelNo;
	// Use this for initialization
	void Start () {
		// Hides the lock on level 2 or 3 at the same threshold that enables that island's button.
		switch (levelNo) {
			case 2:
				if (PlayerPrefsManager.GetLanded() >= GameManager.shipsToUnlockMedium) {
					gameObject.SetActive(false);
				}
				break;
			case 3:
				if (PlayerPrefsManager.GetLanded() >= GameManager.shipsToUnlockHard) {
					gameObject.SetActive(false);
				}
				break;
			}
	}

	// Update is called once per frame
	void Update () {

	}
}
