// Stand-in for the Android plugin's native dialogs, toasts, ads and billing (global namespace).
// There is no device screen, ad network or store: each prints what it would show; the rating
// dialog waits for the player's answer; the store answers every purchase unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public class AndroidRateUsPopUp
{
    public static AndroidRateUsPopUp Showing;
    public event Action<AndroidDialogResult> OnComplete = delegate { };

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Console.WriteLine("dialog: " + title + " / " + message + " [RATED, REMIND, DECLINED]");
        return Showing = new AndroidRateUsPopUp();
    }

    // The player's answer.
    public void Answer(AndroidDialogResult result)
    {
        Showing = null;
        Console.WriteLine("dialog answered: " + result);
        OnComplete(result);
    }
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Console.WriteLine("message: " + title + " / " + message);
        return new AndroidMessage();
    }
}

public static class AndroidToast
{
    public static void ShowToastNotification(string text) { Console.WriteLine("toast: " + text); }
}

public static class AndroidNativeUtility
{
    public static void OpenAppRatingPage(string url) { Application.OpenURL(url); }
}

public class GoogleMobileAdBanner { }

public static class AdMobInterstitial
{
    public static void Show(string adUnitId) { Console.WriteLine("ad: interstitial " + adUnitId); }
}

// The store: it connects on the next frame and answers each purchase with its SKU and whether it
// was paid. Nothing here pays; only a test's own call to PayNextPurchase can.
public static class AndroidBilling
{
    static bool payNext;

    public static void Connect(Action onConnected)
    {
        Engine.NextFrame(() =>
        {
            Console.WriteLine("store: connected");
            onConnected();
        });
    }

    public static void Purchase(string sku, Action<string, bool> onResult)
    {
        bool paid = payNext;
        payNext = false;
        Console.WriteLine("store: purchase " + sku + (paid ? " paid" : " not paid"));
        onResult(sku, paid);
    }

    public static void PayNextPurchase() { payNext = true; }
}
