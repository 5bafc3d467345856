/*
 * Button handlers: ShowAdd does nothing, and each other method opens a fixed app-store listing
 * address through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MyAdsManager : MonoBehaviour {
	public void ShowAdd() {
	}
	public void ShowLittleMiner() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=pl.welvovel.goldmine");
	}
	public void ShowAsteroid() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=pl.welvovel.asteroids");
	}
	public void ShowAirTraffic() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=pl.welvovel.airport");
	}
	public void ShowGems() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.velbemex.gems");
	}
	public void ShowAliens() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.velbemex.aliens");
	}
	public void ShowDiamond() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.velbemex.diamonds");
	}
}
