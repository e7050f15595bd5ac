/// <summary>
/// Calls updateUI with its arguments swapped: time first, then a whole-second delay.
/// </summary>
public class ShopCoinController : CoinController
{
	public void updateCoinUI(float time, int delay)
	{
		updateUI(delay, time);
	}
}
