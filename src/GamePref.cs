/// <summary>
/// Holds the coin count and the left-hand setting as PlayerPrefs values; addCoin reads, adds and
/// writes back, so a negative number lowers the count.
/// </summary>
public static class GamePref
{
	static GamePreference<int> coin = new GamePreference<int>("CoinKey", 0);
	public static GameBooleanPreference isLeftHand = new GameBooleanPreference("LeftHandKey", false);

	public static int getCoin()
	{
		return coin.getValue();
	}

	public static void addCoin(int number)
	{
		coin.setValue(coin.getValue() + number);
	}

	public static void setLeftHand(bool value)
	{
		isLeftHand.setValue(value);
	}
}
