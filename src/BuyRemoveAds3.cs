/*
 * Connects the Button on this GameObject to the scene's Purchaser, so each click calls
 * Buy_kProductIDConsumableRemoveAds3. Awake finds both references before Start adds the listener.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BuyRemoveAds3 : MonoBehaviour
{
	private Purchaser purchaser;

	private Button button;

	private void Awake()
	{
		this.purchaser = UnityEngine.Object.FindObjectOfType<Purchaser>();
		this.button = base.GetComponent<Button>();
	}

	private void RemoveAds3()
	{
		this.purchaser.Buy_kProductIDConsumableRemoveAds3();
	}

	private void Start()
	{
		this.button.onClick.AddListener(delegate()
		{
            this.RemoveAds3();
        });
	}
}
