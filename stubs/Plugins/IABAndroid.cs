/*
 * Stand-in for the Android in-app billing plugin. Every purchase answers unpaid: it raises
 * purchaseFailedEvent with the product id. Nothing in the game raises purchaseSucceededEvent.
 */
using System;

public static class IABAndroid
{
    public static Action<string> purchaseSucceededEvent;
    public static Action<string> purchaseFailedEvent;

    public static void purchaseProduct(string productId)
    {
        Console.WriteLine("billing: " + productId + " not paid");
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(productId);
        }
    }
}
