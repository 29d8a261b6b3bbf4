using System;

namespace FenveFen.IAP
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
	}

	public delegate void PurchaseSuccededCallback(BillingManager.Products product, bool is_consumable);

	/// <summary>
	/// A store that BillingManager drives: it reports each purchase by the product's sku.
	/// </summary>
	public interface IBillingProvider
	{
		event Action<string, bool> OnMessageLogged;
		event Action<string> OnPurchaseSucceded;
		event Action<string> OnPurchaseCancelled;
		event Action OnPurchaseFailure;

		bool IsInitialized();
		void Init(string public_key);
		void Purchase(ProductProperties product);
	}
}
