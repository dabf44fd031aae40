using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// The game's own ads as the server keeps them in BigDB, table "Ads", object "current": in "List"
/// one object per ad (ImageUrl, OpenUI).
/// </summary>
public class AdsConfigure
{
    /// <summary>
    /// Picks one ad at random, downloads its picture and hands the ad to done. Nothing is handed
    /// on when there is no ad.
    /// </summary>
    public void LoadOneRandomAd(Action<Advertisement> done)
    {
        DataManager.Instance.Client.BigDB.Load("Ads", "current", delegate (DatabaseObject result)
        {
            DatabaseArray ads = result == null ? null : result.GetArray("List");
            if (ads == null || ads.Count == 0)
            {
                return;
            }
            DatabaseObject ad = ads.GetObject(UnityEngine.Random.Range(0, ads.Count));
            UIManager.Instance.StartCoroutine(Download(ad.GetString("ImageUrl", string.Empty), ad.GetString("OpenUI", string.Empty), done));
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("Ads: " + error.Message);
        });
    }

    private IEnumerator Download(string url, string openUI, Action<Advertisement> done)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        Advertisement ad = new Advertisement();
        ad.Tex = www.texture;
        ad.openUI = openUI;
        done(ad);
    }
}
