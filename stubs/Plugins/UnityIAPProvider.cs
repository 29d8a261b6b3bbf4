// Stand-in for the Unity IAP store plug-in (UnityIAPProvider): own code written from BillingManager's calls.
// It takes no payment: every purchase is answered unpaid (cancelled), unless a test asks for a paid answer.
using System;
using FenveFen.IAP;
using UnityEngine;

public class UnityIAPProvider : IBillingProvider
{
    // Only a test's own code sets this; nothing in the game, the stand-ins or the player does.
    public static bool AnswerPaidForTests;

    public event Action<string, bool> OnMessageLogged;
    public event Action<string> OnPurchaseSucceded;
    public event Action<string> OnPurchaseCancelled;
    public event Action OnPurchaseFailure;

    private bool initialized;

    public bool IsInitialized()
    {
        return initialized;
    }

    public void Init(string public_key)
    {
        initialized = true;
        OnMessageLogged?.Invoke("UnityIAPProvider: initialized", false);
    }

    public void Purchase(ProductProperties product)
    {
        Host.Emit("billing", "purchase " + product.sku);
        if (AnswerPaidForTests)
        {
            Host.Emit("billing", "paid " + product.sku);
            OnPurchaseSucceded?.Invoke(product.sku);
        }
        else
        {
            Host.Emit("billing", "unpaid " + product.sku);
            OnPurchaseCancelled?.Invoke(product.sku);
        }
    }
}
