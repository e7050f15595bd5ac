/*
 * Static catalog of the shop's nine bundles: five weapon packs and four coin-and-item combos. Each
 * entry's name builds two resource paths: "img_" plus name for the card sprite and "script_" plus
 * name for its ShopPackageInterface asset. Both are loaded from Resources on first access and
 * cached. Titles join localized text with a running number and are computed once, when the class
 * is initialized.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ShopItemPackagesPref
{
	public class ItemPackageInfo
	{
		public string name;
		public string title;
		public string detailText;
		public string[] detailImageNames;
		Sprite _sprite;
		public Sprite imageSprite {
			get {
				// A failed load leaves the field null, so the load is retried on every access.
				if(_sprite == null)
				{
					_sprite = Resources.Load<Sprite>("img_" + name);
				}
				return _sprite;
			}
		}
		ShopPackageInterface _shopInterface;
		public ShopPackageInterface shopInterface {
			get {
				// If no script asset exists for this name, shopInterface returns null.
				if(_shopInterface == null)
				{
					_shopInterface = Resources.Load<ShopPackageInterface>("script_" + name);
				}
				return _shopInterface;
			}
		}
	}
	/// <summary>
	/// Array order defines packageID: indexes 0 to 4 are the weapon packs and 5 to 8 are the
	/// combos. ShopItemPackageController uses the same index into ShopPackageFunction.shopPackages.
	/// </summary>
	static ItemPackageInfo[] _itemPackages = new ItemPackageInfo[]
	{
		new ItemPackageInfo() {
			// The name must match resource file names exactly, since it forms the img_ and script_
			// paths.
			name = "Pakage_TenisSpearKnife",
			title = GameLanguage.getText("PackageWeapon") + " 1",
			detailText = "Weapons: Tenis + Spear + Knife",
			detailImageNames = new string[3]{"PackWeaponTenis", "PackWeaponSpear", "PackWeaponKnife"}
		},
		new ItemPackageInfo() {
			name = "Pakage_AxeGrenadeMagicCard",
			title = GameLanguage.getText("PackageWeapon") + " 2",
			detailText = "Weapons: Axe + Grenade + Magic Card",
			detailImageNames = new string[3]{"PackWeaponAxe", "PackWeaponGrenade", "PackWeaponMagicCard"}
		},
		new ItemPackageInfo() {
			name = "Pakage_BottleShovelBrick",
			title = GameLanguage.getText("PackageWeapon") + " 3",
			detailText = "Weapons: Bottle + Shovel + Brick",
			detailImageNames = new string[3]{"PackWeaponBottle", "PackWeaponShovel", "PackWeaponBrick"}
		},
		new ItemPackageInfo() {
			name = "Pakage_BrickShovelAxe",
			title = GameLanguage.getText("PackageWeapon") + " 4",
			detailText = "Weapons: Brick + Shovel + Axe",
			detailImageNames = new string[3]{"PackWeaponBrick", "PackWeaponShovel", "PackWeaponAxe"}
		},
		new ItemPackageInfo() {
			name = "Pakage_TenisBottleMagicCard",
			title = GameLanguage.getText("PackageWeapon") + " 5",
			detailText = "Weapons: Tenis + Bottle + Magic Card",
			detailImageNames = new string[3]{"PackWeaponTenis", "PackWeaponBottle", "PackWeaponMagicCard"}
		},
		new ItemPackageInfo() {
			name = "Pakage_4kCoin10Health15SuperDamage",
			title = GameLanguage.getText("PackageItemAndCoin") + " 1",
			detailText = "Combo: 4000 Coins + 10 Health item + 15 Superdamage item",
			detailImageNames = new string[3]{"Pack10HealthItem", "PackCoinItem", "Pack15SuperDamageItem"}
		},
		new ItemPackageInfo() {
			name = "Pakage_4kCoin15SuperDamage15Shield",
			title = GameLanguage.getText("PackageItemAndCoin") + " 2",
			detailText = "Combo: 4000 Coins + 15 Superdamage item + 15 Shield",
			detailImageNames = new string[3]{"Pack15SuperDamageItem", "PackCoinItem", "Pack15ShieldItem"}
		},
		new ItemPackageInfo() {
			name = "Pakage_4kCoin15Shield15Freeze",
			title = GameLanguage.getText("PackageItemAndCoin") + " 3",
			detailText = "Combo: 4000 Coins + 15 Shield item + 15 Freeze item",
			detailImageNames = new string[3]{"Pack15ShieldItem", "PackCoinItem", "Pack15FreezeItem"}
		},
		new ItemPackageInfo() {
			name = "Pakage_15Health15SuperDamage15Shield15Freeze",
			title = GameLanguage.getText("PackageItemAndCoin") + " 4",
			detailText = "Combo: 15 x All Item",
			detailImageNames = new string[4]{"Pack15HealthItem", "Pack15SuperDamageItem", "Pack15ShieldItem", "Pack15FreezeItem"}
		}
	};

	
	/// <summary>
	/// itemPackages refers to the same array, so changes to its elements are seen through both
	/// fields.
	/// </summary>
	public static ItemPackageInfo[] itemPackages = _itemPackages;

}
