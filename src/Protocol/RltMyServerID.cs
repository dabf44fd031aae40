/*
 * Applies the server's login reply. The optional switch mask, the player's server ID and the
 * server clock are stored first, then the user base is loaded. Everything else waits for that
 * load's success callback, which marks the player logged in and settles the old-player flag and
 * the country.
 */
using System;
using unity_testing;
using UnityEngine;

namespace Protocol
{
    public class RltMyServerID : RltProtocolBase
    {
        string myServerID;
        string serverTime;
        long mask;
        public RltMyServerID()
        {
        }

        public string MyServerID
        {
            get
            {
                return myServerID;
            }

            set
            {
                myServerID = value;
            }
        }

        public string ServerTime
        {
            get
            {
                return serverTime;
            }

            set
            {
                serverTime = value;
            }
        }

        public long Mask
        {
            get
            {
                return mask;
            }

            set
            {
                mask = value;
            }
        }

        public override void handler()
        {
            // A mask of 0 leaves the configured SwitchMask unchanged.
            if (mask!=0)
            {
                DataManager.Instance.VersionConf.SwitchMask = mask;
            }
            PlayerDataManager.Instance.currRoledata.serverID = myServerID;
            // DateTime.Parse throws if serverTime is null or not a recognizable date, and then the
            // load below never starts.
            TimeManager.Instance.ServerTime = DateTime.Parse(serverTime);
            PlayerDataManager.Instance.currRoledata.userbase.Load(myServerID, delegate
            {
                DataManager.Instance.LoginState = LoginType.IN;
                // The login state and the paying flag the interstitial's load reads are known now.
                InterstitialAdsManager.Inastance.Load();
                // A Facebook player's name and picture are asked of Facebook.
                if (DataManager.Instance.LoginChannel == (int)LoginChannelType.FaceBookChannel)
                {
                    FacebookHandler.Instance.GetProfile();
                }
                // The OldPlayer preference is decided once per device, with 0 meaning unset. The
                // first load stores -1 for a player at level 1 or below and 1 otherwise. Later
                // loads keep that value, so a player first seen at level 1 stays new after
                // levelling up.
                if (PlayerPrefs.GetInt("OldPlayer",0)==0)
                {
                    if (PlayerDataManager.Instance.currRoledata.userbase.Level<=1)
                    {
                        PlayerPrefs.SetInt("OldPlayer", -1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("OldPlayer", 1);
                    }

                }
                if (PlayerPrefs.GetInt("OldPlayer", 0) == -1)
                {
                    DataManager.Instance.IsOldPlayer = false;
                }
                else if (PlayerPrefs.GetInt("OldPlayer", 0) == 1)
                {
                    DataManager.Instance.IsOldPlayer = true;
                }

                // Only an empty country is filled in, from the store SDK's current country, and
                // that value is then sent to the server.
                if (string.IsNullOrEmpty(PlayerDataManager.Instance.currRoledata.userbase.Country))
                {
                    PlayerDataManager.Instance.currRoledata.userbase.Country = GoogleAndAppStroeSDKBinding.GetCurrCountry();
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqSetCountry(PlayerDataManager.Instance.currRoledata.userbase.Country);
                }
            }, null, false);
        }

    }
}
