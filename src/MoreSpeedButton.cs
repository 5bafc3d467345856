using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MoreSpeedButton : MonoBehaviour {
	Button button;
	Image image;
	Color c;
	// Use this for initialization

	void Awake() {
		button = GetComponent<Button>();
		image = button.GetComponent<Image>();
	}
	void Start() {
		// The base colour is captured once, so only alpha changes afterwards.
		c = image.color;
	}
	// Update is called once per frame
	void Update() {
		// 60% alpha at normal speed; full alpha at any other scale, including 0 while paused.
		if (Time.timeScale == 1f) {
			c.a = 0.6f;
			image.color = c;
		} else {
			c.a = 1f;
			image.color = c;
		}
	}
}
