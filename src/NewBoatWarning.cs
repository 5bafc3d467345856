using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Has no behaviour; GamePlayManager drives the warning's animation and lifetime.
/// </summary>
public class NewBoatWarning : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
	}
}
