/*
 * Lets the player tap this ship to fire at every Boat within GameManager.shotDistance. Taps that
 * come sooner than clickRate seconds after the last accepted one are ignored.
 */
using UnityEngine;

public class TransportShipManager : MonoBehaviour {

    public float clickRate;

    private float nextClick;

    Boat[] nearBoats;

    GamePlayManager gamePlayManager;

    void Awake()
	{
        gamePlayManager = FindObjectOfType<GamePlayManager>();
	}

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The tap counts only when the collider that OverlapPoint returns at the tap point is
            // this object's CircleCollider2D.
            if (gameObject.GetComponent<CircleCollider2D>() == Physics2D.OverlapPoint(mousePos))
            {
                if (Time.time > nextClick)
                {
                    // With clickRate 0.5, a tap accepted at 2.0 s blocks further taps until after
                    // 2.5 s.
                    nextClick = Time.time + clickRate;
                    CheckNearBoatsAndFire();
                }
            }
        }
    }

    void CheckNearBoatsAndFire()
    {
        //finde all boats
        nearBoats = FindObjectsOfType<Boat>();

        //check distainces
        foreach (Boat nearBoat in nearBoats)
        { 
            float distance = Vector3.Distance(transform.position, nearBoat.transform.position);
		
			if (distance <= GameManager.shotDistance) 
			{
				gamePlayManager.ShotBullet(nearBoat.transform.position, transform.position);
			}
        }
    }
}
