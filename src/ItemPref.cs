/// <summary>
/// Keeps each item's count in PlayerPrefs under the item's name plus "ItemKey", such as
/// "FreezeItemKey"; each add builds a fresh GamePreference, reads the count, adds number and saves.
/// </summary>
public static class ItemPref
{
	public enum Item { Health, SuperDamage, Shield, Freeze }

	static GamePreference<int> count(Item item)
	{
		return new GamePreference<int>(item + "ItemKey", 0);
	}

	public static int getItem(Item item)
	{
		return count(item).getValue();
	}

	static void addItem(Item item, int number)
	{
		count(item).setValue(getItem(item) + number);
	}

	public static void addHealthItem(int number)
	{
		addItem(Item.Health, number);
	}

	public static void addSuperDamageItem(int number)
	{
		addItem(Item.SuperDamage, number);
	}

	public static void addShieldItem(int number)
	{
		addItem(Item.Shield, number);
	}

	public static void addFreezeItem(int number)
	{
		addItem(Item.Freeze, number);
	}
}
