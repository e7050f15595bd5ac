/*
 * Wraps the OpenIAB plugin as a single persistent billing object for in-app product and pack
 * purchases. The first instance to run Start becomes mInstance, subscribes to the plugin's billing
 * events, maps each SKU to the same name on the Android app billing store and initialises the
 * plugin; later instances destroy themselves. Purchase turns a price into a SKU, starts the store
 * flow and remembers which completion action to run. When the plugin reports success, the purchase
 * is consumed and that action is invoked; the other events are only logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class PurchaseInappHandler : MonoBehaviour {
	// generalized object of main billing class
	public static PurchaseInappHandler mInstance = null;
	/// <summary>
	/// Set by the callback overload of Purchase and called with true on success; it takes priority
	/// over OnClickEvent.
	/// </summary>
	private System.Action<bool> onSuccessCallback;
	/// <summary>
	/// Set by the shop-item overload of Purchase and invoked on success only when no callback is
	/// set.
	/// </summary>
	private UnityEngine.Events.UnityEvent OnClickEvent;
	/// <summary>
	/// Guards the consume-and-notify step in purchaseSucceededEvent.
	/// </summary>
	private object lockObject = new object ();

	void Start(){

		// Unity's bool conversion treats a destroyed instance as false, so a new object can take
		// over once the previous one is gone. Otherwise this duplicate removes its own GameObject
		// before subscribing to anything.
		if (mInstance) {
			Destroy (this.gameObject);

		} else {
			mInstance = this;


			// Only the surviving instance subscribes, so each plugin event reaches one set of
			// handlers.
			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

			//Archerfight google inappbilling
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_099",OnePF.OpenIAB_Android.APP_BILLING_STORE,"archerfight_product_jdi_099");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_199",OnePF.OpenIAB_Android.APP_BILLING_STORE,"archerfight_product_jdi_199");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_299",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_299");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_499",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_499");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_599",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_599");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_699",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_699");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_899",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_899");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_1399",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_1399");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_1499",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_1499");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_1999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_1999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_2099",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_2099");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_2999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_2999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_3999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_3999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_5999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_5999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_7999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_7999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_8999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_8999");
			OnePF.OpenIAB.mapSku("archerfight_product_jdi_11999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_product_jdi_11999");

			// Pack SKUs are bought through the price overload of Purchase; like the product SKUs,
			// each maps to an identical store-specific name.
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_099",OnePF.OpenIAB_Android.APP_BILLING_STORE,"archerfight_pack_jdi_099");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_199",OnePF.OpenIAB_Android.APP_BILLING_STORE,"archerfight_pack_jdi_199");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_299",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_299");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_399",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_399");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_499",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_499");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_599",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_599");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_699",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_699");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_799",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_799");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_899",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_899");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_999",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_999");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1099",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1099");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1199",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1199");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1299",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1299");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1399",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1399");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1499",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1499");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1599",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1599");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1699",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1699");
			OnePF.OpenIAB.mapSku("archerfight_pack_jdi_1799",OnePF.OpenIAB_Android.APP_BILLING_STORE, "archerfight_pack_jdi_1799");

			// Called after every SKU is mapped, so the plugin starts with the full mapping.
			InitBilling ();

			// Keeps the single billing object and its subscriptions across scene loads.
			DontDestroyOnLoad(this.gameObject);

		}
	}
		
	/// <summary>
	/// A duplicate destroyed in Start also gets here. Removing its handlers, which were never added
	/// and are bound to a different instance, leaves the singleton's subscriptions untouched.
	/// </summary>
	void OnDisable() {
		// Remove all event handlers
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	public void InitBilling(){// this function to connect with billing service
		// Public key for the app billing store, passed through storeKeys below for purchase
		// verification.
		string key = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		// configure hybrid main billing service
		var property_value = new Dictionary<string, string>();
		property_value.Add (OnePF.OpenIAB_Android.APP_BILLING_STORE, key);
		// Store discovery may take 20000 ms (20 s); the 10 * 1000 ms inventory timeout applies
		// only if checkInventory is turned on. Listing only the app billing store as preferred and
		// available limits the search to that one store.
		OnePF.Options options = new OnePF.Options {
			discoveryTimeoutMs = 20000,
			checkInventoryTimeoutMs = 10 * 1000,
			checkInventory = false,
			verifyMode = OnePF.OptionsVerifyMode.VERIFY_EVERYTHING,
			storeKeys = property_value,
			prefferedStoreNames = new [] {OnePF.OpenIAB_Android.APP_BILLING_STORE},
			availableStoreNames = new [] {OnePF.OpenIAB_Android.APP_BILLING_STORE},
			searchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT
		};

		OnePF.OpenIAB.init (options);

	}
	/// <summary>
	/// Example: a shop item priced "$1.99" loses the "$" and "." to give the SKU suffix "199".
	/// Clearing onSuccessCallback makes successpurchase fire this click event.
	/// </summary>
	public void Purchase(UnityEngine.Events.UnityEvent onClickEvent, int selectIndex){
		OnClickEvent = onClickEvent;
		onSuccessCallback = null;

		// Keeps only ASCII letters, digits, spaces and hyphens.
		System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]");
		var productname = "archerfight_product_jdi_" + rgx.Replace(ShopCoinPref.Instance.items [selectIndex].price,string.Empty);
		OnePF.OpenIAB.purchaseProduct(productname, string.Empty);
	}
	/// <summary>
	/// The float is formatted with the current culture, but both "." and "," separators are
	/// stripped, so 4.99 yields "499" either way. Clearing OnClickEvent makes the callback the
	/// action that fires.
	/// </summary>
	public void Purchase(System.Action<bool> callback, float price){
		onSuccessCallback = callback;
		OnClickEvent = null;

		System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("[^a-zA-Z0-9 -]");
		var productname = "archerfight_pack_jdi_" + rgx.Replace(price.ToString (),string.Empty);
		OnePF.OpenIAB.purchaseProduct(productname, string.Empty);
	}
	/// <summary>
	/// Runs the completion action stored by the latest Purchase call. If a callback is set it is
	/// given true and the click event is skipped.
	/// </summary>
	void successpurchase(string productname){
	
		if (onSuccessCallback != null) {
			onSuccessCallback (true);
		} else if (OnClickEvent != null) {
			OnClickEvent.Invoke ();
		}
	}


	//////////////////////////////////////////////////////////////////////////////////////////////
	void billingSupportedEvent() {
		Debug.Log("billingSupportedEvent");
	}

	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}

	void queryInventorySucceededEvent(OnePF.Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);

	}

	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}

	/// <summary>
	/// Consumes the purchase before reporting success so the same SKU can be bought again. Success
	/// is reported right after consumption is requested, without waiting for
	/// consumePurchaseSucceededEvent.
	/// </summary>
	void purchaseSucceededEvent(OnePF.Purchase purchase) {

			
		Debug.Log ("purchaseSucceededEvent: " + purchase);
		lock (lockObject) {	
				OnePF.OpenIAB.consumeProduct(purchase);
				successpurchase (purchase.Sku);
		}

	}

	/// <summary>
	/// Failure only logs: neither stored action runs, and both stay as set until the next Purchase
	/// call.
	/// </summary>
	void purchaseFailedEvent(int errorCode,string error){
		Debug.Log ("purchaseFailedEvent: " + error);
	}

	/// <summary>
	/// Logged only; success was already reported in purchaseSucceededEvent.
	/// </summary>
	void consumePurchaseSucceededEvent(OnePF.Purchase purchase) {
		
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);

	}

	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

}
