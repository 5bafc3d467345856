/*
 * Start-screen menu. All four panels start hidden and each Show/Hide pair only toggles its own
 * panel. ShowIslands loads the island-choice scene, and ShareButton opens the Android share sheet
 * with a fixed text message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour {

	[SerializeField]
	GameObject optionsPanel;
	[SerializeField]
	GameObject removeAdsPanel;
	[SerializeField]
	GameObject infoPanel;
	[SerializeField]
	GameObject fbPanel;

	// Use this for initialization
	void Start() {
		optionsPanel.SetActive(false);
		removeAdsPanel.SetActive(false);
		infoPanel.SetActive(false);
		fbPanel.SetActive(false);
	}

	// Update is called once per frame
	void Update() {

	}
	public void ShowIslands() {
		SceneManager.LoadScene("01_choose_island");
	}
	public void ShowOptions() {
		optionsPanel.SetActive(true);
	}
	public void HideOptions() {
		optionsPanel.SetActive(false);
	}
	public void ShowRemoveAds() {
		removeAdsPanel.SetActive(true);
	}
	public void HideRemoveAds() {
		removeAdsPanel.SetActive(false);
	}
	/// <summary>
	/// Builds an ACTION_SEND intent carrying the message as plain text, wraps it in a system
	/// chooser titled "Share" and starts it from the current Unity activity. This needs the Android
	/// Java bridge, which exists only in Android players.
	/// </summary>
	public void ShareButton() {
		string message = "Vikings! Harbor Manager:\nhttps://play.google.com/store/apps/details?id=pl.welvovel.vikings";
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		// setAction, putExtra and setType return the intent itself, hence Call<AndroidJavaObject>.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
		currentActivity.Call("startActivity", chooser);
	}
	public void ShowInfoPanel() {
		infoPanel.SetActive(true);
	}
	public void CloseInfoPanel() {
		infoPanel.SetActive(false);
	}
	public void ShowRanking() {
		fbPanel.SetActive(true);
	}
	public void HideRanking() {
		fbPanel.SetActive(false);
	}
}
