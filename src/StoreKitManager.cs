using UnityEngine;
using System.Runtime.InteropServices;
public class StoreKitManager
{
#if UNITY_IOS
    [DllImport("__Internal")]
    private static extern void InitIAPManager();
    [DllImport("__Internal")]
    private static extern bool IsProductAvailable();
    [DllImport("__Internal")]
    private static extern string GetCurrLanguage();
    [DllImport("__Internal")]
    private static extern string GetCurrCountry();
    [DllImport("__Internal")]
    private static extern void RequstProductInfo(string s);
    [DllImport("__Internal")]
    private static extern void BuyProduct(string s,string data);
    [DllImport("__Internal")]
    private static extern void FinishTransaction(string data);
    [DllImport("__Internal")]
    private static extern void ClearAllNotifications();
    [DllImport("__Internal")]
    private static extern string getUDID();
    [DllImport("__Internal")]
    private static extern void saveUDID(string data);

#endif

    public static void Init()
    {
#if UNITY_IOS && !UNITY_EDITOR
        InitIAPManager();
#endif
    }

    public static bool IsCanMakePayment()
    {
#if UNITY_IOS && !UNITY_EDITOR
        return IsProductAvailable();
#else
        return false;
#endif
    }

    public static string GetCurrDefalutLanguage()
    {
#if UNITY_IOS && !UNITY_EDITOR
        return GetCurrLanguage();
#else
        return null;
#endif
    }

    public static string GetCurrDefalutCountry()
    {
#if UNITY_IOS && !UNITY_EDITOR
        return GetCurrCountry();
#else
        return null;
#endif
    }

    public static void RequestProductData(string productIds)
    {
#if UNITY_IOS && !UNITY_EDITOR
        RequstProductInfo(productIds);
#endif
    }

    public static void BuyRequest(string productid, string data)
    {
#if UNITY_IOS && !UNITY_EDITOR
        BuyProduct(productid, data);
#endif
    }

    public static void FinIshTrans(string data)
    {
#if UNITY_IOS && !UNITY_EDITOR
        FinishTransaction(data);
#endif

    }
    public static void ClearAllLocalNotifications()
    {
#if UNITY_IOS && !UNITY_EDITOR
        ClearAllNotifications();
#endif
    }

    public static string GetUDID()
    {
#if UNITY_IOS && !UNITY_EDITOR
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return getUDID();
        }
#endif

        return SystemInfo.deviceUniqueIdentifier;

    }

    public static void SaveUDID(string data)
    {
#if UNITY_IOS && !UNITY_EDITOR
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
        saveUDID(data);
        }
#endif
    }

}
