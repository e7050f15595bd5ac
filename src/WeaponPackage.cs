using System.Linq;

// A package of weapons: on sale while one of them is not owned.
public class WeaponPackage : CoinAndItemsPackage
{
	public int[] weapons;

	public override bool isAvailableToBuy()
	{
		return weapons.Any(weapon => !WeaponPref.weaponInfo[weapon].isOwned.getValue());
	}
	public override void buyPackage()
	{
		foreach (int weapon in weapons)
		{
			WeaponPref.weaponInfo[weapon].isOwned.setValue(true);
		}
	}
}
