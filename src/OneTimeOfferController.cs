/*
 * Forwards closing of the offer window to the ResultWindow that opened it and set resultWindow.
 */
using UnityEngine;

public class OneTimeOfferController : MonoBehaviour 
{
	public Button buyButton;
	[System.NonSerialized]
	public ResultWindow resultWindow;

	void CloseOneTimeOffer()
	{
		resultWindow.CloseOneTimeOffer();
	}
}
