/*
 * Counts bullet hits on a ship and shows a one-second explosion for each hit. When the hit budget
 * from GameManager runs out, it asks GamePlayManager to replace the ship.
 */
using UnityEngine;

public class TransportShip : MonoBehaviour {

	Animator anim;

	int healthPoint;

	GamePlayManager gamePlayManager;

	void Awake()
	{
		anim = GetComponentInParent<Animator>();

		gamePlayManager = FindObjectOfType<GamePlayManager>();
	}

	void Start()
	{
		healthPoint = GameManager.hitsToDestroyTransportBoat;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "Bullet")
		{
			Destroy(other.gameObject);

			GameObject explosion = (GameObject)Resources.Load("Prefabs/Explosion");

			GameObject explosionClone = Instantiate(explosion, transform.position, Quaternion.identity);

			Destroy(explosionClone, 1.0f);
		
			// With a budget of 3, the third hit reaches 0 and calls for a replacement. The next
			// hit leaves -1 and later hits stop here, so the call happens once.
			if (healthPoint < 0)
			{
                return;
			}

            healthPoint--;

            if (healthPoint == 0)
			{
                gamePlayManager.DestroyEnemyShipAndCreateNew();
			}
		}
	}
}
