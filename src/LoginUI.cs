/*
 * Login screen that signs the player in through one of four channels and then builds the main
 * menu. Start clears user data and, using the channel saved in PlayerPrefs, either re-enters with
 * stored email credentials or reruns the Facebook, Google or guest handler. While the server
 * session is disconnected, EnterGame only stores the credentials, shows a loading UI and starts
 * connecting. Update then calls it again once the session is connected and the login state is IN.
 * That second pass records the channel, removes the login popups and loads the player's menus,
 * store queries and assets.
 */
using UnityEngine;
using System.Collections;
using System;
using Facebook.Unity;
using PlayerIOClient;

public class LoginUI : BaseUI 
{   
    public UIButton FaceBookBtn ;
    public UIButton GoogleBtn ;
    public UIButton GuestBtn ;
    public UIButton ValdazoBtn ;

    /// <summary>
    /// Set by the login and register popups' toggles; decides whether the email and password are
    /// written to PlayerPrefs after login.
    /// </summary>
    [NonSerialized]
    public bool SavePsw = false;
    [NonSerialized]
    public bool register = false;

    /// <summary>
    /// Set while a connection started by EnterGame is pending; Update polls it every frame.
    /// </summary>
    bool waitForConnecting = false;
    string email;
    string psw;
    int channel;
    public TweenPosition RightTopTweenPos;
    public TweenPosition BottomTweenPos;

    void Start ()
    {
        MsgType.lastTime [MsgType.ReqGetFreeCoins] = -300;

        PlayerDataManager.Instance.currRoledata.userbase.ClearUserBase();

        SetShowPos();
        waitForConnecting = false;
        // Channel 0 re-enters automatically only when an email is stored, which EnterGame writes
        // only while SavePsw is on.
        if (PlayerPrefs.GetInt("loginChannel") == 0)
        {
            if (PlayerPrefs.GetString("email") != string.Empty)
            {
                EnterGame(PlayerPrefs.GetString("email"), PlayerPrefs.GetString("psw"));
            }
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 1)
        {
            OnPressFaceBookHandler();
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 2)
        {
            OnPressGoogleHandler();
        }
        else if (PlayerPrefs.GetInt("loginChannel") == 3)
        {
            OnPressGuestHandler();
        }

        ResourcesManager.Instance.Init();       
	}

    void Update()
    {
        if (waitForConnecting)
        {
            // A disconnected session is left waiting here; nothing retries from this method.
            if (PlayerIOServerSessionManager.Instance.State == ConnectState.DISCONNECTED)
            {
                
            }
            else if (PlayerIOServerSessionManager.Instance.State == ConnectState.CONNECTED)
            {
                // Both a connected session and an IN login state are needed before the second
                // EnterGame call.
                if (DataManager.Instance.LoginState == LoginType.IN)
                {
                    waitForConnecting = false;
                    EnterGame(email, psw);
                }
            }
        }
    }

    public void EnterGame(string email, string psw, string uid = "", bool register = false, int loginChannel = 0)
    {
        this.register = register;
        
        if (PlayerIOServerSessionManager.Instance.State == ConnectState.DISCONNECTED)
        {
            waitForConnecting = true;
            this.email = email;
            this.psw = psw;
            channel = loginChannel;
            DataManager.Instance.LoginChannel = loginChannel;
            UIManager.Instance.CreateUI("Loading");
            (UIManager.Instance.GetUI("Loading") as DataLoading).SetLoadingString(JsonManager.Instance.languageConfigure[513]);

            // Social and guest channels register-and-login with a channel letter before the
            // platform user ID; e.g. guest ID abc becomes sabc.
            if (loginChannel == 1)
            {
                PlayerIOServerSessionManager.Instance.RegisterAndLogin("f" + uid, psw);               
            }
            else if (loginChannel == 2)
            {
                PlayerIOServerSessionManager.Instance.RegisterAndLogin("g" + uid, psw);
            }
            else if (loginChannel == 3)
            {
                PlayerIOServerSessionManager.Instance.RegisterAndLogin("s" + uid, psw);
            }
            else if (loginChannel == 0)
            {
                // The email channel either registers with the username prefixed by p, or connects
                // with the email and password.
                if (register)
                {
                    AnalyticsManager.Instance.LogScreen("SignToLogin");
                    PlayerIOServerSessionManager.Instance.Register("p" + uid, psw, email);
                }
                else
                {
                    AnalyticsManager.Instance.LogScreen("SignToRegister");
                    PlayerIOServerSessionManager.Instance.ConnectWithEmail(email, psw);
                }
            }
            // The rest of the method runs only on the later call from Update or on a call made
            // while already connected.
            return;
        }
        else if (PlayerIOServerSessionManager.Instance.State == ConnectState.CONNECTING)
        {
            // A connection already in progress ignores the call.
            return;
        }

        if (UIManager.Instance.ContainsUI("PopUpLoginUI"))
        {
            UIManager.Instance.DestroyUI("PopUpLoginUI");
        }

        if (UIManager.Instance.ContainsUI("PopUpRegisterUI"))
        {
            UIManager.Instance.DestroyUI("PopUpRegisterUI");
        }

        // Reads the channel field stored by the first call, because Update's call passes the
        // default 0 as loginChannel.
        switch (channel)
        {
            case 1:
                AnalyticsManager.Instance.CustomDimension03("LoginFB");
                Eventmanager.Instance.AddState((1 << 4));
                break;
            case 2:
                AnalyticsManager.Instance.CustomDimension03("LoginGG");
                break;
            case 0:
                AnalyticsManager.Instance.CustomDimension03("SignIn");
                break;
            case 3:       
                AnalyticsManager.Instance.CustomDimension03("LoginYK");
                Eventmanager.Instance.AddState(1 << 5);
                break;           
        }
        
        if (SavePsw)
        {
            PlayerPrefs.SetString("email", email);
            PlayerPrefs.SetString("psw", psw);
        }
        // Saves the channel DataManager recorded on the first call, so Start can replay this
        // channel on the next launch.
        SaveUserLoginInfo(DataManager.Instance.LoginChannel);
        UIManager.Instance.DestroyUI("Loading");

        NewGameManager.Instance.IsDisconnect = false;

        UIManager.Instance.DestroyUI("LoginUI");

        if (UIManager.Instance.ContainsUI("MainBG"))
        {
            (UIManager.Instance.GetUI("MainBG") as MainBG).ShowDefalutBG();
        }
        UIManager.Instance.CreateUI("MainLeftTopUI", UIManager.Instance.LeftTop, true);
        UIManager.Instance.CreateUI("MainLeftBottomUI", UIManager.Instance.LeftBottom, true);
        UIManager.Instance.CreateUI("MainRightTopUI", UIManager.Instance.RightTop, true);
        UIManager.Instance.CreateUI("MainRightBottomUI", UIManager.Instance.RightBottom, true);
        UIManager.Instance.CreateUI("MainCenter2DUI", UIManager.Instance.LeftTop, true);
        StartCoroutine(CheckFriendReward());
        GoldAndDiamongManager.Instance.DataList.Clear();

        // A non-empty room ID stored under this server ID triggers a room reconnect.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID+"RoomId")))
        {
            PlayerIORoomSessionManager.Instance.ReConnect();
        }

        WebViewManager.Instance.InitAfterLogin();  
        ActivityManager.Instance.Init();
     
       // The same twelve product IDs are queried twice, once as an array and once as one
       // tab-separated string.
       string[] productarr=new[] {"jewel_30","jewel_90", "jewel_200" ,"jewel_450", "jewel_1400" ,"jewel_3300",
        "coin_4000" ,"coin_15000", "coin_40000" ,"coin_100000", "coin_400000" ,"coin_1200000"};

        GoogleAndAppStroeSDKBinding.QueryInventory(productarr);
        string products =  "jewel_30\tjewel_90\tjewel_200\tjewel_450\tjewel_1400\tjewel_3300\tcoin_4000\tcoin_15000\tcoin_40000\tcoin_100000\tcoin_400000\tcoin_1200000";    

        GoogleAndAppStroeSDKBinding.QueryInventory(products);

        DataManager.Instance.Client.Achievements.Refresh(delegate()
        {
            PopUpAchievementUI.GetVipPoint();
        });
        PrepareCoinsAssets();
        PopUpAdsUI.PopUpAds();
        SlotsManager.Instance.Getweight();

        PlayerDataManager.Instance.currRoledata.playerTechAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate()
        {
            RedIconManager.Instance.RefreshReadIconChange();
        }, null);

       DataManager.Instance.SpecialActivityConf.Load(delegate() { }, null);
       DataManager.Instance.ActivitySevenSign.load();



        LuckyBigTurntable.TurntablesList.Load(delegate() { }, delegate(PlayerIOError value) { });

        NewTimeLimitCue.Instance.ClearAlllist();
        
        // After the cues load, the stored flag is 1 when any cue has Id 36 and 0 otherwise.
        PlayerDataManager.Instance.currRoledata.playerCuesAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate()
        {
            bool iswinone=false;
            for( int i=0; i< PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
            {
                if(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == 36)
                {
                    iswinone=true;
                    break;
                }
            }
            if(!iswinone)
            {
                PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID+"GotInvitedReward", 0);
            }
            else
            {
                PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID+"GotInvitedReward", 1);
            }
        }, null);
        
        CueFragsManager.Instance.Init();
        
        TutorialLogicHelper.Instance.CheckToStartTutorial();      
        if (StoreKitListener.UnfinishedOrders.Count > 0)
        {
            StoreKitListener.ProcessUnfinishedOrders();
        }     

        AudioManager.Instance.PlayBGM(BGMType.BGMLOGIN);
        DataManager.Instance.LevelGiftConfigure.load();

        // firstinTime holds server-time ticks; once seven or more days have passed, the ENTER
        // count is logged and reset, and the window restarts from now.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("firstinTime")))
            PlayerPrefs.SetString("firstinTime", TimeManager.Instance.ServerTime.Ticks.ToString());
        if ((TimeManager.Instance.ServerTime - new DateTime(long.Parse(PlayerPrefs.GetString("firstinTime")))).Days >= 7)
        {
            FacebookHandler.Instance.AlikeLog("ENTER", PlayerPrefs.GetInt("ENTER"));
            PlayerPrefs.SetInt("ENTER", 0);
            PlayerPrefs.SetString("firstinTime", TimeManager.Instance.ServerTime.Ticks.ToString());
        }

        // Counts this entry; after a reset the count starts again at 1.
        PlayerPrefs.SetInt("ENTER", PlayerPrefs.GetInt("ENTER", 0) + 1);
	}


    private void PrepareCoinsAssets()
    {
        // On a load error it calls itself again, with no delay or retry limit, until the load
        // succeeds.
        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate() { },
            delegate(PlayerIOError error) 
            {
                PrepareCoinsAssets();
            });
    }

    IEnumerator CheckFriendReward()
    {
        // Polls once per frame until the Facebook handler marks app requests fetched, then opens
        // the reward popup only if the invited count is positive.
        while (!FacebookHandler.Instance.MarkGetApprequest)
        {
            yield return null;
        }

        if(FacebookHandler.Instance.IInviteAndTheyComenumber > 0)
        UIManager.Instance.CreateUI("PopupFriendRewardUI");
    }

    public void OnPressFaceBookHandler()
    {      
        AnalyticsManager.Instance.LogScreen("ClickFaceBook");
          LogHelper.Instance.Log("facebook");

        // Nothing happens when the handler is null; on success the callback enters with channel 1
        // and the token's user ID.
        if(FacebookHandler.Instance!=null)
        FacebookHandler.Instance.Login(delegate(Facebook.Unity.AccessToken aToken) 
        {
            EnterGame(string.Empty, "password", aToken.UserId, false, 1);  
            
        });
	}

    void SaveUserLoginInfo(int loginChannel)
    {
        PlayerPrefs.SetInt("loginChannel", loginChannel);
    }

    /// <summary>
    /// Offline entry sets the login state and builds a reduced menu without any server connection.
    /// </summary>
    public void OnpressOfflineHanler()
    {
        DataManager.Instance.LoginState = LoginType.Offline;
        InterstitialAdsManager.Inastance.Load();
        NewGameManager.Instance.IsDisconnect = false;
        if (UIManager.Instance.ContainsUI("LoginUI"))
        {
            UIManager.Instance.DestroyUI("LoginUI");
        }
        UIManager.Instance.CreateUI("PopupOfflineUI");
        UIManager.Instance.CreateUI("MainBackLoginUI", UIManager.Instance.LeftTop, true);
        UIManager.Instance.CreateUI("MainRightBottomUI", UIManager.Instance.RightBottom, true);
        (UIManager.Instance.GetUI("MainRightBottomUI") as MainRightBottomUI).Offline();
        (UIManager.Instance.GetUI("MainBG") as MainBG).ShowDefalutBG();
    }

    public void OnPressGoogleHandler()
    {
        AnalyticsManager.Instance.LogScreen("ClickGoogle");
        LogHelper.Instance.Log("google");
        GoogleAndAppStroeSDKBinding.Login();
    }

    public void OnPressGuestHandler()
    {
         // With Facebook installed, the guest button opens a Facebook prompt popup instead of
         // logging in.
         if (FacebookHandler.Instance.InstalledFacebook)
         {
             UIManager.Instance.CreateUI("PopupFaceBookLoginUI");
             return;
         }

        AnalyticsManager.Instance.LogScreen("ClickGuest");

        while(string.IsNullOrEmpty(StoreKitManager.GetUDID()))
        {
            break;
        }

        // Guest login uses the device UDID as the user ID on channel 3.
        EnterGame(string.Empty, "GUEST_PASSWORD_PLACEHOLDER", StoreKitManager.GetUDID(), false, 3);       
    }

    public void OnPressValdazoHandler()
    {
        AnalyticsManager.Instance.LogScreen("ClickSignIn");
        UIManager.Instance.CreateUI("PopUpLoginUI");
        LogHelper.Instance.Log("valdazo");
    }

    public void OnPressOffLineHandler()
    {
    }

    public void SetShowPos()
    {
        GoogleBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// HideBtn plays both button tweens forward, and ShowBtn plays them in reverse to bring the
    /// buttons back.
    /// </summary>
    public void HideBtn()
    {
        RightTopTweenPos.PlayForward();
        BottomTweenPos.PlayForward();
    }

    public void ShowBtn()
    {
        RightTopTweenPos.PlayReverse();
        BottomTweenPos.PlayReverse();
    }
}
