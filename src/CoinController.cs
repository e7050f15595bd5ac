using UnityEngine;
using UnityEngine.UI;

// Shows the player's coins in its Text, counting up to them over time seconds after delay seconds.
public class CoinController : MonoBehaviour
{
	int shownCoin;

	public void updateUI(float delay, float time)
	{
		if(shownCoin == GamePref.getCoin())
			return;
		Text coinText = GetComponent<Text>();
		int fromCoin = shownCoin;
		shownCoin = GamePref.getCoin();
		StartCoroutine(UniGOFunc.delayCoroutine(() => {
			TweenAction.addTweenAction(gameObject, (float t) => {
				coinText.text = Mathf.RoundToInt(t).ToString();
			}, new Vector2(fromCoin, shownCoin), time, null);
		}, delay));
	}
}
