/*
 * Fills one shop card from ShopItemPackagesPref.itemPackages[packageID] and wires its buy button.
 * The view refreshes on enable, and also whenever ShopPackageFunction.onUpdatePackageSale fires
 * while the card is active. That handler is subscribed in Awake and removed in OnDestroy. A
 * successful purchase applies the package, refreshes every card and raises onBought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System;

public class ShopItemPackageController : MonoBehaviour
{
	public int packageID;
	public UnityEvent onBought;
	ShopItemPackagesPref.ItemPackageInfo info => ShopItemPackagesPref.itemPackages[packageID];
	Action onUpdatePackageSale;
	void Awake()
	{
		onUpdatePackageSale = () => {
			// The null check covers the event reaching a destroyed component.
			if(this != null && gameObject.activeInHierarchy)
				UpdateView();
		};
		ShopPackageFunction.onUpdatePackageSale += onUpdatePackageSale;
	}
	void OnDestroy()
	{
		ShopPackageFunction.onUpdatePackageSale -= onUpdatePackageSale;
	}
	void OnEnable()
	{
		UpdateView();
	}

	public void UpdateView()
	{
		
		if(info.shopInterface.isAvailableToBuy())
		{
			transform.Find("Title").GetComponentInChildren<Text>().text = info.title;
			transform.Find("Content/Image").GetComponentInChildren<Image>().sprite = info.imageSprite;
			
			var _saleView = transform.Find("Content/Sale");
			int _xsale = info.shopInterface.sale();
			// The sale badge is hidden at 0 or 100 percent; for example, a sale of 30 shows "30%".
			_saleView.gameObject.SetActive(!(_xsale == 0 || _xsale == 100));
			_saleView.GetComponentInChildren<Text>().text = string.Empty + _xsale + "%";
			

			var _buyView = transform.Find("Buy");
			_buyView.GetComponentInChildren<Text>().text = info.shopInterface.newPrice();
			ButtonLurchController _buttonLurchController = _buyView.GetComponentInChildren<ButtonLurchController>();
			// Replacing the event instead of adding to it keeps repeated refreshes from stacking
			// several buy handlers.
			_buttonLurchController.onClicked = new UnityEvent();
			_buttonLurchController.onClicked.AddListener(clickedBuy);
		}
		else
		{
			// A package that can't be bought hides its own card.
			gameObject.SetActive(false);
		}
	}

	public void clickedBuy()
	{
		Action<bool> _action = (result) => {
			if(result)
			{
				//Buy package
				info.shopInterface.buyPackage();
				
				//Update view
				foreach (ShopItemPackageController _package in FindObjectsOfType<ShopItemPackageController>())
				{
					_package.UpdateView();
				}
				onBought.Invoke();

			}
		};
		//Get package information
		float _price = ShopPackageFunction.shopPackages[packageID].price.getValue();
		// The price is looked up in ShopPackageFunction.shopPackages with the same packageID, so
		// both tables share indexes. _action applies the package only when result is true.
		GlobalFunction.purchaseItemsPackage(_price, _action);
	}
}
