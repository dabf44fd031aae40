/*
 * Static wrapper that forwards Google Play in-app billing calls to Prime31's GoogleIAB. It also
 * reads the device language and country from an Android activity class through AndroidJavaObject.
 * Init hands the license key to GoogleIAB, and the query, purchase and consume calls go through
 * the billing session it opens.
 */
using Prime31;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAndAppStroeSDKBinding
{
	public  static  Dictionary<string,string>PriceDic=new Dictionary<string, string> ();
	
	public  GoogleAndAppStroeSDKBinding ()
	{
		
	}
	public static  void Init ()
	{
		string key=string.Empty;
		key = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

		GoogleIAB.init (key);
	}
	public  static  void  QueryInventory(string[] productID)
	{
		GoogleIAB.queryInventory(productID);
	}
	public static  void QueryInventory (string productID)
	{ 
		
	}
	public static  void PurchaseProduct (string productId,string orderid)
	{
		// The developer payload joins the current role's server id and the order id with a comma;
		// server 3 and order "A1" give "3,A1".
		GoogleIAB.purchaseProduct(productId,PlayerDataManager.Instance.currRoledata.serverID+","+orderid);
	}


	

	public static void ConsumeProduct (string productId)
	{
		GoogleIAB.consumeProduct (productId);

	}




	public  static  GPGPlayerInfo GetPlayerInfo ()
	{
		return null;
	}

		
	public static  void Login ()
	{
		
	
		
	}




	public static  bool IsLogin ()
	{
		return false;

	}
	public static  void  LogOut ()
	{
	
		
	}


    public static string GetCurrentLanguage()
    {
        // Builds a new Java instance of the activity class on every call and calls its instance
        // method; this works only on Android.
        AndroidJavaObject activityObject = new AndroidJavaObject("com.wonder.pool.eightball.MainActivity");
        return activityObject.Call<string>("getCurrLanguage");
    }

	public static string GetCurrCountry ()
	{
		AndroidJavaObject activityObject = new AndroidJavaObject("com.wonder.pool.eightball.MainActivity");
		return activityObject.Call<string>("getUserCountry");
	}

	/// <summary>
	/// Instance-level access to the static country lookup.
	/// </summary>
	public string GetCurCountry ()
	{
		return GetCurrCountry ();
	}





}
