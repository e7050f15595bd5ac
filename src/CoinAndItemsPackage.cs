/*
 * A shop package asset that grants coins and consumable items when bought. Its old price, current
 * price and sale percent are read from ShopPackageFunction.shopPackages at shopPackageInfoIndex,
 * so that index must be valid in that table. buyPackage adds each positive count to the stored
 * totals and then refreshes every coin and item counter currently in the scene.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "ShopPackage", menuName = "StickmanArcher/ShopPackage", order = 1)]
public class CoinAndItemsPackage : ShopPackageInterface
{
	public int shopPackageInfoIndex;
	public int numberCoins;
	public int numberHealthItems;
	public int numberSuperDamageItems;
	public int numberShieldItems;
	public int numberFreezeItems;

	public override string oldPrice()
	{
		return ShopPackageFunction.shopPackages[shopPackageInfoIndex].oldCost.ToString() + " $";
	}
	public override string newPrice()
	{
		return ShopPackageFunction.shopPackages[shopPackageInfoIndex].price.getValue().ToString() + " $";
	}
	public override int sale()
	{
		return ShopPackageFunction.shopPackages[shopPackageInfoIndex].sale.getValue();
	}
	public override bool isAvailableToBuy()
	{
		// Always returns true, so ShopItemPackageController.UpdateView never hides a card backed
		// by this package.
		return true;
	}
	public override void buyPackage()
	{
		// Counts of zero or less are skipped, so a package without coins leaves the coin displays
		// untouched.
		if(numberCoins > 0)
		{
			GamePref.addCoin(numberCoins);
			//Update coin UI
			foreach (CoinController _coin in FindObjectsOfType<CoinController>())
			{
				_coin.updateUI(0f, 0.6f);
			}
			foreach (ShopCoinController _scoin in FindObjectsOfType<ShopCoinController>())
			{
				_scoin.updateCoinUI(0.6f, 0);
			}
			
		}

		if(numberHealthItems > 0)
		{
			ItemPref.addHealthItem(numberHealthItems);
		}

		if(numberSuperDamageItems > 0)
		{
			ItemPref.addSuperDamageItem(numberSuperDamageItems);
		}
		if(numberShieldItems > 0)
		{
			ItemPref.addShieldItem(numberShieldItems);
		}
		if(numberFreezeItems > 0)
		{
			ItemPref.addFreezeItem(numberFreezeItems);
		}
		//Update Item number view
		foreach (ItemNumberCountController _item in FindObjectsOfType<ItemNumberCountController>())
		{
			// Item counters are refreshed after all four additions, even when every item count is
			// zero.
			_item.UpdateNumberCount();
		}
	}
	public override ShopPackageFunction.ShopPackageInfo globalInfo()
	{
		return ShopPackageFunction.shopPackages[shopPackageInfoIndex];
	}
}
