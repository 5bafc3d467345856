using UnityEngine;

/// <summary>
/// The type of Island's arrow field, which nothing sets or calls.
/// </summary>
public class Arrow : MonoBehaviour {
}
