/*
 * Gives each shop package a fixed old cost, plus a price and a sale value kept in PlayerPrefs
 * under keys numbered by the package's index. At startup it asks for remote values, stores them,
 * and raises onUpdatePackageSale after each answer so that views can refresh.
 */
using System;
using UnityEngine;

public static class ShopPackageFunction
{
	public class ShopPackageInfo
	{
		public float oldCost;
		public GamePreference<float> price;
		public GamePreference<int> sale;

		public ShopPackageInfo(int index, float oldCost, float price)
		{
			this.oldCost = oldCost;
			// Keys are the prefix plus the index, such as "PackagePriceKey3"; the price argument
			// is only the default until a value is stored.
			this.price = new GamePreference<float>("PackagePriceKey" + index, price);
			// Every package's sale defaults to 50.
			sale = new GamePreference<int>("PackageSaleKey" + index, 50);
		}
	}

	// One per ShopItemPackagesPref.itemPackages entry: the five weapon packages, then the four coin-and-item ones.
	public static ShopPackageInfo[] shopPackages = new ShopPackageInfo[]
	{
		new ShopPackageInfo(0, 5.99f, 2.99f),
		new ShopPackageInfo(1, 5.99f, 2.99f),
		new ShopPackageInfo(2, 5.99f, 2.99f),
		new ShopPackageInfo(3, 7.99f, 3.99f),
		new ShopPackageInfo(4, 7.99f, 3.99f),
		new ShopPackageInfo(5, 9.99f, 4.99f),
		new ShopPackageInfo(6, 9.99f, 4.99f),
		new ShopPackageInfo(7, 9.99f, 4.99f),
		new ShopPackageInfo(8, 13.99f, 6.99f)
	};

	/// <summary>
	/// Raised once after each of the two remote answers has been stored.
	/// </summary>
	public static event Action onUpdatePackageSale;

	// Remote config's "packsale" and "inapppack" values, kept for later starts.
	[RuntimeInitializeOnLoadMethod]
	static void requestRemoteValues()
	{
		GlobalFunction.requestSale(sales => {
			// Both bounds are checked, so only the packages the two arrays share are updated: 5
			// sales set packages 0 to 4 and leave the rest.
			for(int i = 0; i < sales.Length && i < shopPackages.Length; i++)
				shopPackages[i].sale.setValue(sales[i]);
			onUpdatePackageSale?.Invoke();
		});
		GlobalCoinFunction.requestShopPackageValue(prices => {
			// This loop walks every package, so prices needs at least one entry per package.
			for(int i = 0; i < shopPackages.Length; i++)
				shopPackages[i].price.setValue(prices[i]);
			onUpdatePackageSale?.Invoke();
		});
	}
}
