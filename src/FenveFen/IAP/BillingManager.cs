/*
 * Puts an IBillingProvider behind a persistent singleton and maps Products values to SKU strings
 * and product types. Awake registers the instance, and Init reads the debug flag and public key
 * from ProjectSettingsManager, subscribes to the provider's events and initializes the provider.
 * Purchase turns a Products value into its properties and forwards them to the provider. Provider
 * callbacks come back as SKU strings and are mapped back to Products. The purchase state of
 * non-consumables is saved to PlayerPrefs, AdMob is switched through ManagerGoogle for SKU_ADMOB,
 * and then the static callbacks are raised.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FenveFen.IAP
{
	/// <summary>
	/// Pairs a SKU with its product type. ToString gives, for example, "admob [NonConsumable]".
	/// </summary>
	public struct ProductProperties
	{
		public string sku;
		public ProductType type;

		public ProductProperties(string sku, ProductType type)
		{
			this.sku = sku; this.type = type;
		}

		public override string ToString ()
		{
			return sku + " [" + type + "]";
		}
	}

	public class BillingManager : MonoBehaviour
	{
		public enum Products
		{
			Empty,
			SKU_ADMOB = 1,
		}


		/// <summary>
		/// Raised with the product and its consumable flag, after the state has been saved. The
		/// cancel event uses the same delegate type as success.
		/// </summary>
		public static PurchaseSuccededCallback OnPurchaseSucceded;
		public static PurchaseSuccededCallback OnPurchaseCancelled;
		public static Action OnPurchaseFailure;

		#pragma warning disable
		private bool debug_mode;
		#pragma warning restore

		private static BillingManager instance;
		private string public_key = string.Empty;

		/// <summary>
		/// Only SKU_ADMOB has an entry. Empty has none, so lookups for Empty fall back to the
		/// callers' defaults.
		/// </summary>
		public static readonly Dictionary<Products, ProductProperties> Products_SKU = new Dictionary<Products, ProductProperties>
		{
			{Products.SKU_ADMOB, new ProductProperties("admob", ProductType.NonConsumable)}
			,
		};

		private IBillingProvider iap_provider = new UnityIAPProvider();

		public bool IsInitialized
		{
			get { return (iap_provider != null && iap_provider.IsInitialized()); }
		}

		/// <summary>
		/// Scans every entry and compares SKUs with exact string equality. An unknown SKU returns
		/// Empty.
		/// </summary>
		public Products GetProduct(string sku_alias)
		{
			foreach (var pair in Products_SKU)
			{
				ProductProperties value = pair.Value;
				if (value.sku.Equals(sku_alias))
				{
					return pair.Key;
				}
			}
			return Products.Empty;
		}
			
		/// <summary>
		/// The array follows the dictionary's enumeration order.
		/// </summary>
		public static ProductProperties[] GetProductIdentifiers()
		{
			ProductProperties[] properties = new ProductProperties[Products_SKU.Count];
			int index = 0;
			foreach (var pair in Products_SKU)
			{
				properties [index++] = pair.Value;
			}

			return properties;
		}

		/// <summary>
		/// Errors are always logged. Other messages are logged only when debug_mode is set.
		/// </summary>
		private void DebugLog(string s, bool error = false)
		{
			if (debug_mode || error)
			{
				if (error)
				{Debug.LogError("BillingManager: " + s);}
				else
				{Debug.Log("BillingManager: " + s);}
			}
		}

		/// <summary>
		/// Created lazily. It reuses a BillingManager already in the scene, or creates a new
		/// GameObject for one, and SetInstance keeps it alive across scene loads.
		/// </summary>
		public static BillingManager Instance
		{
			get
			{
				if (instance == null)
				{
					BillingManager manager = FindObjectOfType<BillingManager> ();
					if (manager == null)
					{
						GameObject gameObject = new GameObject ("BillingManager");
						manager = gameObject.AddComponent<BillingManager> ();
					}
					SetInstance (manager);
				}
				return instance;
			}
		}

		private static void SetInstance(BillingManager manager)
		{
			instance = manager;
			DontDestroyOnLoad (instance.gameObject);
		}

		void Awake()
		{
			SetInstance (this);
			if (instance == this)
			{
				Init ();
			}
			else
			{DebugLog ("BillingManager: not allowed multiple instances", true);}
		}

		/// <summary>
		/// Handlers are attached before the provider's Init runs, so messages and results raised
		/// during initialization reach this class.
		/// </summary>
		private void Init()
		{
			debug_mode = ProjectSettingsManager.settings.billing_manager_debug;
			public_key = ProjectSettingsManager.settings.public_key;

			if (iap_provider != null)
			{
				iap_provider.OnMessageLogged += DebugLog;
				iap_provider.OnPurchaseCancelled += PurchaseCancelled;
				iap_provider.OnPurchaseFailure += PurchaseFailed;
				iap_provider.OnPurchaseSucceded += PurchaseSucceded;
				iap_provider.Init (public_key);
			}
		}

		public void Purchase(Products product)
		{
			DebugLog ("Trying to purchase " + product, false);

			// When the product has no entry, the error is logged and nothing is sent to the
			// provider.
			if (IsInitialized)
			{
				ProductProperties properties;

				// Catch exception: [ArgumentException]: The given key was not present in the dictionary
				if (Products_SKU.TryGetValue (product, out properties))
				{
					iap_provider.Purchase (properties);
				}
				else
				{DebugLog ("Purchase " + product + " failed - no identifier found", true);}

				DebugLog ("Purchase " + properties.ToString(), false);
			}
			else
			{DebugLog (product + " purchase failed, not initialized", true);}
		}

		[System.Obsolete ("Use Purchase(Products product) instead.")]
		public void PurchaseSubscription (Products product)
		{
			Purchase (product);
		}

		public ProductType GetProductType(string sku)
		{
			Products prod = GetProduct (sku);
			return GetProductType (prod);
		}

		/// <summary>
		/// Any product without an entry counts as NonConsumable.
		/// </summary>
		public ProductType GetProductType(Products prod)
		{
			ProductType type = ProductType.NonConsumable;

			ProductProperties properties;
			if (Products_SKU.TryGetValue (prod, out properties))
			{
				type = properties.type;
			}

			return type;
		}

		/// <summary>
		/// Reads the key built by GetProductAlias, for example "BillingManager:Product:SKU_ADMOB".
		/// A stored 1 means purchased, and a missing key means not purchased.
		/// </summary>
		public static bool IsProductPurchased(Products prod)
		{
			return PlayerPrefs.GetInt (GetProductAlias(prod), 0) == 1;
		}

		/// <summary>
		/// Consumables are never written, so IsProductPurchased stays false for them.
		/// </summary>
		private static void SavePurchaseState(Products prod, bool is_consumable, bool is_purchased)
		{
			if (! is_consumable)
			{
				PlayerPrefs.SetInt (GetProductAlias (prod), is_purchased ? 1 : 0);
				PlayerPrefs.Save ();
			}
		}

		private static string GetProductAlias(Products prod)
		{
			return "BillingManager:Product:" + prod.ToString ();
		}

		private void PurchaseSucceded(string sku)
		{
			DebugLog ("purchaseSuccededEvent: '" + sku + "'", false);

			Products prod = GetProduct (sku);
			ProductType type = GetProductType (prod);
			bool is_consumable = type == ProductType.Consumable;

			// Saved before the AdMob switch and the callback, so subscribers already see the
			// product as purchased.
			SavePurchaseState (prod, is_consumable, true);

			switch (prod)
			{
				case (Products.SKU_ADMOB):
				{
					ManagerGoogle.Instance.DisableAdmob();
					break;
				}
			}
			if (OnPurchaseSucceded != null)
			{OnPurchaseSucceded (prod, is_consumable);}
		}

		private void PurchaseCancelled(string sku)
		{
			DebugLog ("purchaseCanceledEvent: '" + sku + "'", false);

			Products prod = GetProduct (sku);
			ProductType type = GetProductType (prod);
			bool is_consumable = type == ProductType.Consumable;

			// A cancellation stores the product as not purchased and, for SKU_ADMOB, turns AdMob
			// back on.
			SavePurchaseState (prod, is_consumable, false);


			switch (prod)
			{
				case (Products.SKU_ADMOB):
				{
					ManagerGoogle.Instance.EnableAdmob();
					break;
				}
			}
			if (OnPurchaseCancelled != null)
			{OnPurchaseCancelled (prod, is_consumable);}
		}

		/// <summary>
		/// Failure carries no SKU, so no purchase state is changed. The callback is invoked only if
		/// it is set.
		/// </summary>
		private void PurchaseFailed()
		{
			if (OnPurchaseFailure == null)
			{return;}
			OnPurchaseFailure ();
		}
	}
}
