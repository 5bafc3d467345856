using UnityEngine;

public class DebugText : MonoBehaviour
{
	public DebugText()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
