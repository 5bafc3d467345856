/*
 * Holds game-wide tuning values as statics, a persistent single GameManager, and the game-over
 * flag. The static constructor fills the values before first use. Awake keeps the first
 * GameManager across scenes and destroys later copies. Start initialises player preferences.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static Color greenColor;

	public static Color orangeColor;

	public static Color purpleColor;

	public static GameManager instance;

	public static float camDistance;

	public static float tornadoRotationSpeed;

	public static int tornadoCatchTime;

	public static float dangerDistance;

	public static float helmetUnloadingTime;

	public static float shotDistance;

	public static float bulletSpeed;

	public static int hitsToDestroyTransportBoat;

	public static float RecreateEnemyShipTime;

	public static int shipsToUnlockMedium;

	public static int shipsToUnlockHard;

	public static int score;

	public static int boatsLanded;

	/// <summary>
	/// Can only be changed through SetGameOver.
	/// </summary>
	public bool IsGameOver
	{
		get;
		private set;
	}

	/// <summary>
	/// This property has its own storage, separate from the static boatsLanded field.
	/// </summary>
	public int BoatsLanded
	{
		get;
		set;
	}

	public static int ExtraLives
	{
		get;
		set;
	}

	static GameManager()
	{
		// An alpha of 200 out of 255 makes each colour about 78% opaque.
		GameManager.greenColor = new Color32(76, 168, 111, 200);
		GameManager.orangeColor = new Color32(178, 97, 34, 200);
		GameManager.purpleColor = new Color32(125, 64, 152, 200);
		GameManager.camDistance = 3.5f;
		GameManager.tornadoRotationSpeed = 90f;
		GameManager.tornadoCatchTime = 10;
		GameManager.dangerDistance = 1.3f;
		GameManager.helmetUnloadingTime = 2f;
		GameManager.shotDistance = 3f;
		GameManager.bulletSpeed = 6f;
		GameManager.hitsToDestroyTransportBoat = 5;
		GameManager.RecreateEnemyShipTime = 5f;
		GameManager.shipsToUnlockMedium = 200;
		GameManager.shipsToUnlockHard = 500;
	}

	private void Awake()
	{
		this.MakeSingelton();
	}

	private void MakeSingelton()
	{
		// The first GameManager to wake wins. A copy loaded with a later scene removes its own
		// GameObject.
		if (GameManager.instance != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			GameManager.instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	public void SetGameOver(bool state)
	{
		this.IsGameOver = state;
	}

	private void Start()
	{
		PlayerPrefsManager.InitializePreferences();
	}
}
