/*
 * Handles the rate-me popup. showRateMe counts calls and, once the stored count reaches four,
 * resets the count and opens the popup on the upper canvas. It does nothing if the player already
 * rated or chose never. rate grants 500 coins and marks the game as rated.
 */
using System;
using UnityEngine;

public class RateMeController : MonoBehaviour
{
	[NonSerialized]
	public Popup popup;
	static string ratedPrefKey = "rate me";
	static string rateMeCountPrefKey = "rate me count";
	static int rewardCoin = 500;
	static int rewardRateMeCount = 4;

	void Awake()
	{
		popup = GetComponent<Popup>();
	}
	void Start () {
	}
	
	public void rate() {
		GlobalFunction.rateButton();
		setRated();
		popup.hide();
		GamePref.addCoin(rewardCoin);
		//Update coin UI
		foreach (CoinController _coin in FindObjectsOfType<CoinController>())
		{
			_coin.updateUI(0f, 0.6f);
		}
	}
	public void later() {
		popup.hide();
	}

	public void never() {
		setRated();
		popup.hide();
	}

	public static void showRateMe(){
		if (isRated()) {
			return;
		}
		Debug.Log("Show rate me - Count " + getRateMeCount());
		// Example: calls with counts 0, 1, 2 and 3 each add one. The fifth call sees 4, resets the
		// count to 0 and shows the popup.
		if(getRateMeCount() >= rewardRateMeCount)
		{
			addRateMeCount(-getRateMeCount());
			Instantiate(Resources.Load<RateMeController>("Rate Me"), UniGOFunc.uppderCanvas().transform, false);
		}
		else
			addRateMeCount(1);
	}
	//<<<statics method>>>
	public static bool isRated(){
		// Only the key's presence matters; the stored string is never read.
		return PlayerPrefs.HasKey (ratedPrefKey);
	}
	
	public static void setRated(){
		PlayerPrefs.SetString (ratedPrefKey, "rated");
		PlayerPrefs.Save ();
	}

	public static int getRateMeCount()
	{
		return PlayerPrefs.GetInt(rateMeCountPrefKey, 0);
	}

	public static void addRateMeCount(int _value)
	{
		PlayerPrefs.SetInt(rateMeCountPrefKey, getRateMeCount() + _value);
		PlayerPrefs.Save();
	}

}
