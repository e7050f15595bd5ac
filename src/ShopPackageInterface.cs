/*
 * A ScriptableObject base that each shop package asset implements for its price text,
 * availability, purchase and shared ShopPackageInfo.
 */
using UnityEngine;

public abstract class ShopPackageInterface : ScriptableObject
{
	public abstract string oldPrice();
	public abstract string newPrice();
	public abstract int sale();
	public abstract bool isAvailableToBuy();
	public abstract void buyPackage();
	public abstract ShopPackageFunction.ShopPackageInfo globalInfo();
}
