/*
 * Public handler that loads the scene named "00_start", replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndSceneManager : MonoBehaviour
{
	public void BackToStart()
	{
		SceneManager.LoadScene("00_start");
	}
}
