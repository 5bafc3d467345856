using UnityEngine;
using UnityEngine.SceneManagement;

public class EndSceneManager : MonoBehaviour
{
	public EndSceneManager()
	{
	}

	public void BackToStart()
	{
		SceneManager.LoadScene("00_start");
	}
}
