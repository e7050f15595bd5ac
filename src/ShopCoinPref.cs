/*
 * The items getter parses the stored JSON on every read, so a list stored by requestRemoteValues
 * shows on the next read without a restart. Until something is stored, the built-in list is
 * returned.
 */
using UnityEngine;

// The shop's coin products: these until remote config's "inappproduct" sends others, which are kept.
public class ShopCoinPref
{
	public static ShopCoinPref Instance = new ShopCoinPref();
	static string key = "ShopCoinKey";
	static GlobalCoinFunction.ShopCoinItem[] defaultItems = new GlobalCoinFunction.ShopCoinItem[]
	{
		new GlobalCoinFunction.ShopCoinItem() { coin = 1000, price = "0.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 2200, price = "1.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 6000, price = "4.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 13000, price = "9.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 28000, price = "19.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 60000, price = "39.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 95000, price = "59.99" },
		new GlobalCoinFunction.ShopCoinItem() { coin = 150000, price = "89.99" }
	};

	public GlobalCoinFunction.ShopCoinItem[] items
	{
		get
		{
			var information = JsonUtility.FromJson<GlobalCoinFunction.ShopCoinInformation>(PlayerPrefs.GetString(key, string.Empty));
			// Only a null parse result gives defaultItems; a parsed object is returned as it is,
			// even when its items is empty or null.
			return information != null ? information.items : defaultItems;
		}
	}

	/// <summary>
	/// Unity calls this once as the game starts, with no instance needed.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void requestRemoteValues()
	{
		// The answer may come later; each one overwrites the stored JSON and is saved at once.
		GlobalCoinFunction.requestShopCoinValue(information => {
			PlayerPrefs.SetString(key, JsonUtility.ToJson(information));
			PlayerPrefs.Save();
		});
	}
}
