/*
 * Shows the third remove-ads price with a " **" marker. The scene's Purchaser is read every frame,
 * so price changes appear at once.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DisplayAds3Price : MonoBehaviour
{
	private Text text;

	private Purchaser purchaser;

	private void Awake()
	{
		this.purchaser = UnityEngine.Object.FindObjectOfType<Purchaser>();
		this.text = base.GetComponent<Text>();
	}

	private void Update()
	{
		this.text.text = this.purchaser.PriceRemoveAds3.ToString() + " **";
	}
}
