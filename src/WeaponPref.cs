using System.Linq;

public static class WeaponPref
{
	public class WeaponInfo
	{
		public int identify;
		public GameBooleanPreference isOwned;

		public void setActive()
		{
			activeWeapon.setValue(identify);
		}
	}

	static GamePreference<int> activeWeapon = new GamePreference<int>("ActiveWeaponKey", 0);

	// Weapon 0, the first weapon, is owned from the start; 1 to 9 are Tenis, Spear, Knife, Axe, Grenade,
	// Magic Card, Bottle, Shovel and Brick, which the weapon packages sell.
	public static WeaponInfo[] weaponInfo = Enumerable.Range(0, 10).Select(i => new WeaponInfo() {
		identify = i,
		isOwned = new GameBooleanPreference("WeaponOwnedKey" + i, i == 0)
	}).ToArray();

	public static WeaponInfo getCurrentActiveWeapon()
	{
		return weaponInfo[activeWeapon.getValue()];
	}
}
