/*
 * Looks display text up by key in a fixed table, and an unknown key comes back as its own text, so
 * getText("Shop") gives "Shop".
 */
using System.Collections.Generic;

public static class GameLanguage
{
	static Dictionary<string, string> texts = new Dictionary<string, string>()
	{
		{ "PackageWeapon", "Weapon Package" },
		{ "PackageItemAndCoin", "Coin And Item Package" }
	};

	public static string getText(string key)
	{
		return texts.TryGetValue(key, out string text) ? text : key;
	}
}
