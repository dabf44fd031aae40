/*
 * Connects the game to the Facebook SDK: initialization, login, profile fetch, purchase and custom
 * app events, friend invites, thank-you requests and room challenges sent as app requests. Graph
 * API replies arrive in callbacks that store parsed lists in public fields and raise Mark flags,
 * which other code can poll to learn when a list is ready. After login, the game-friend list
 * starts a chain of BigDB loads (server id, then UserBase, then PlayerContestAssets). Each load
 * starts the next one from its callback, so one record is in flight at a time. A separate
 * word-list routine fetches a frequency for each word from the Ngram page and writes the results
 * to a text file.
 */
using Facebook.Unity;
using PlayerIOClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A MonoBehaviour whose static Instance is set in Awake. Most callers reach it through that field
/// rather than holding a reference.
/// </summary>
public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler Instance;

    /// <summary>
    /// Number put before the first '&amp;' in the data of a thank-you request. Challenge requests
    /// use ReqChallenge and invites use ReqInvite, so GetApprequestsCallBackChallenge can tell them
    /// apart by this prefix.
    /// </summary>
    private int ReqThanks = 1;

    private int ReqChallenge = 2;

    private List<string> sidList = new List<string>();

    private static List<FacebookFriend> friendsList;

    /// <summary>
    /// Ids of invitable friends, added in the same order as InvitableFriendsMessage. It is rebuilt
    /// on each successful InvitableFriendsCallBack.
    /// </summary>
    private List<string> allInvitablefriendsList = new List<string>();

    /// <summary>
    /// Set once the server-id lookup chain has ended, or when the friend list is empty. While true,
    /// GetServeridList returns at once, so the BigDB chain runs at most once until something clears
    /// it.
    /// </summary>
    private bool allMark;

    /// <summary>
    /// Guards RequestChallengeWithFriends so that a second call made while a room is being created
    /// is ignored. Both CreateRoom callbacks clear it.
    /// </summary>
    private bool creatingRoom;

    /// <summary>
    /// Token string of the last successful login. It is written after the login callback has
    /// already run.
    /// </summary>
    public static string acToken = string.Empty;

    public int HowManyFriendsIinvite = -1;

    public List<string> SendtoWhoId = new List<string>();

    public List<string> SendToWhoName = new List<string>();

    /// <summary>
    /// Never assigned, so invites carry the default 0 as the prefix of their request data.
    /// </summary>
    private int ReqInvite;

    public List<GameFriends> GameFriendsList = new List<GameFriends>();

    public List<string> GameFriendsIdList = new List<string>();

    public bool MarkInvitable;

    public bool MarkGetApprequest;

    public bool InstalledFacebook;

    public bool markGameFriendMList;

    public bool MarkLoadNextTotalWinning;

    public List<FriendMessage> GameFriendMList = new List<FriendMessage>();

    public List<FacebookFriendMsg> FacebookFriendMsgList = new List<FacebookFriendMsg>();

    public int InviteMeNumeber;

    public int IInviteAndTheyComenumber;

    public List<FacebookFriend2> InvitableFriends = new List<FacebookFriend2>();

    public List<FriendMessage> InvitableFriendsMessage = new List<FriendMessage>();

    public List<RequestTo> RequestTo = new List<RequestTo>();

    public List<string> GameFriends;

    public List<string> Requestedfriends;

    private int finished;

    private int started;

    private StringBuilder word_sb = new StringBuilder();

    private Dictionary<string, bool> map = new Dictionary<string, bool>();

    private List<string> wordsList = new List<string>();

    /// <summary>
    /// Instance is assigned only in the branch that starts SDK initialization. When the SDK is
    /// already initialized, the app is only marked active and the presence of the Facebook app
    /// package is recorded.
    /// </summary>
    private void Awake()
    {
        this.GameFriends = new List<string>();
        this.Requestedfriends = new List<string>();
        if (!FB.IsInitialized)
        {
            FB.Init(new InitDelegate(this.InitCallback), new HideUnityDelegate(this.OnHideUnity), null);
            FacebookHandler.Instance = this;
        }
        else
        {
            FB.ActivateApp();
            this.InstalledFacebook = NotificationPushHelper.Instance.PackageInstalled("com.facebook.katana");
        }
    }

    /// <summary>
    /// Runs after FB.Init finishes. The PlayerPrefs key "play_others" starts at 0 and is set to 1
    /// here, so the package check and its analytics event run once per stored preferences. They run
    /// again only if the key is cleared.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            this.InstalledFacebook = NotificationPushHelper.Instance.PackageInstalled("com.facebook.katana");
            if (PlayerPrefs.GetInt("play_others", 0) == 0)
            {
                PlayerPrefs.SetInt("play_others", 1);
                // If any of these package names is installed, the play_others event goes to both
                // Facebook and analytics. Otherwise only the not_play_others analytics event is
                // sent.
                if (NotificationPushHelper.Instance.PackageInstalled("com.miniclip.eightballpool") || NotificationPushHelper.Instance.PackageInstalled("com.xs.pooltd") || NotificationPushHelper.Instance.PackageInstalled("com.pocketplay.pool") || NotificationPushHelper.Instance.PackageInstalled("com.uken.pool") || NotificationPushHelper.Instance.PackageInstalled("sports8.ball.pool.billiards.free"))
                {
                    FacebookHandler.Instance.AlikeLog("play_others", 0f);
                    AnalyticsManager.Instance.CustomEvent("number", "play_others", "all", 1L);
                }
                else
                {
                    AnalyticsManager.Instance.CustomEvent("number", "not_play_others", "all", 1L);
                }
            }
        }
        else
        {
            LogHelper.Instance.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Called by the SDK when its own UI hides or shows the game. Setting timeScale to 0 freezes
    /// time-based gameplay while the game is hidden, and 1 resumes it.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Looks up productID in the cash shop config and logs a purchase event carrying that entry's
    /// price. It also records the player's level, total games played and every Eventmanager state
    /// flag that is on. Only the first matching entry is logged, because of the break. An unknown
    /// product ID, or an SDK that is not initialized, logs nothing.
    /// </summary>
    public void Log(string productID)
    {
        if (FB.IsInitialized)
        {
            int num = JsonManager.Instance.cashShopConfigure.Count;
            for (int i = 0; i < num; i++)
            {
                if (JsonManager.Instance.cashShopConfigure[i].ProductID.Equals(productID))
                {
                    FB.LogAppEvent("MyPurchase", JsonManager.Instance.cashShopConfigure[i].Price, null);
                    AnalyticsManager.Instance.CustomEvent("purchase", "level" + PlayerDataManager.Instance.currRoledata.userbase.Level.ToString(), "all", 1L);
                    AnalyticsManager.Instance.CustomEvent("purchase", "game" + PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalGames.ToString(), "all", 1L);
                    // Each flag is tested on its own, so a single purchase can produce several of
                    // these state events.
                    if (Eventmanager.Instance.OnState(8192L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "ANGLE_SLOP", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(8L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "ENTER_SECONDGAME", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(4096L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "FINISH_GAME", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(1L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "FIRST_IN", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(16L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "FROM_FACEBOOK", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(32L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "FROM_GUEST", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(4L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "LOSE_FIRST", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(64L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "PLAY_ADS", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(1024L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "PRESS_BOTTOM", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(2048L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "PRESS_TOP", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(128L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "REWARD_FROMSIGNIN", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(16384L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "SHOTBUTTON", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(2L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "WIN_FIRST", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(131072L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "JUSTWIN", "all", 1L);
                    }
                    if (Eventmanager.Instance.OnState(262144L))
                    {
                        AnalyticsManager.Instance.CustomEvent("purchase", "JUSTLOSE", "all", 1L);
                    }
                    break;
                }
            }
        }
    }

    public void AlikeLog(string type, float number = 0f)
    {
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(type, number, null);
        }
    }

    /// <summary>
    /// Asks for read permissions only. On success, the caller's callback gets the token before
    /// acToken is stored, and then app requests and the friend list are fetched. A cancelled or
    /// failed login only writes a log line, and func is not called.
    /// </summary>
    public void Login(PlayerIOClient.Callback<AccessToken> func)
    {
        List<string> permissions;
        permissions = new List<string>
        {
            "public_profile",
            "email",
            "user_friends"
        };
        FB.LogInWithReadPermissions(permissions, delegate (ILoginResult result)
        {
            if (FB.IsLoggedIn)
            {
                AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
                func(currentAccessToken);
                FacebookHandler.acToken = currentAccessToken.TokenString;
                this.GetApprequest();
                this.GetGameFriendList();
            }
            else
            {
                LogHelper.Instance.Log("User cancelled login");
            }
        }
        );
    }

    /// <summary>
    /// Sends two independent Graph requests, so the name and picture callbacks may finish in either
    /// order. Each one saves only its own field and passes an empty string for the other.
    /// </summary>
    public void GetProfile()
    {
        FB.API("/me?fields=first_name", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetNickNameCallBack), null);
        FB.API("/me/picture?redirect=false&type=large", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.ProfilePhotoCallback), null);
    }

    private void GetNickNameCallBack(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            // The name is read from ResultDictionary with the same key that was requested in the
            // fields query.
            PlayerDataManager.Instance.currRoledata.userbase.NickName = result.ResultDictionary["first_name"].ToString();
            if (UIManager.Instance.ContainsUI("MainLeftTopUI"))
            {
                (UIManager.Instance.GetUI("MainLeftTopUI") as MainLeftTopUI).nickName.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
            }
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.SavePlayerNickName(PlayerDataManager.Instance.currRoledata.userbase.NickName, string.Empty);
        }
    }

    private void ProfilePhotoCallback(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            // Because of redirect=false, the picture endpoint returns a data object holding the
            // image URL rather than the image itself.
            IDictionary dictionary = result.ResultDictionary["data"] as IDictionary;
            PlayerDataManager.Instance.currRoledata.userbase.IconUrl = dictionary["url"].ToString();
            PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, delegate (Texture2D icon)
            {
                if (UIManager.Instance.ContainsUI("MainLeftTopUI"))
                {
                    (UIManager.Instance.GetUI("MainLeftTopUI") as MainLeftTopUI).roleicon.mainTexture = icon;
                }
            }, -1f);
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.SavePlayerNickName(string.Empty, PlayerDataManager.Instance.currRoledata.userbase.IconUrl);
        }
    }

    public void LogOut()
    {
        FB.LogOut();
    }

    /// <summary>
    /// When the app resumes (pauseStatus false), it is marked active again. If the SDK never
    /// finished initializing, it is initialized first.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(delegate
                {
                    FB.ActivateApp();
                }, null, null);
            }
        }
    }

    /// <summary>
    /// Reads the whole response body as UTF-8 and closes both the reader and the stream. A response
    /// with no stream gives an empty string.
    /// </summary>
    private string GetBody(HttpWebResponse response)
    {
        Stream responseStream = response.GetResponseStream();
        if (responseStream == null)
        {
            return string.Empty;
        }
        StreamReader streamReader = new StreamReader(responseStream, Encoding.GetEncoding("utf-8"));
        if (streamReader == null)
        {
            return string.Empty;
        }
        string result = streamReader.ReadToEnd();
        streamReader.Close();
        responseStream.Close();
        return result;
    }

    /// <summary>
    /// Accepts a server certificate only when SslPolicyErrors reports no error at all.
    /// </summary>
    public bool MyRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }

    /// <summary>
    /// Asks for at most 50 invitable friends with id, name and picture. Only this first page is
    /// requested.
    /// </summary>
    public void GetInvitableFriends()
    {
        FB.API("/me/invitable_friends?limit=50&fields=id,name,picture", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.InvitableFriendsCallBack), null);
    }

    /// <summary>
    /// Takes the text from the last '[' to the last ']' of the raw reply and treats it as the
    /// friend array. For {"data":[]} that is "[]", which has no '{', so the list stays empty.
    /// MarkInvitable is set on every successful path, including the empty ones. An error or a
    /// cancel leaves it untouched.
    /// </summary>
    private void InvitableFriendsCallBack(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            this.InvitableFriends.Clear();
            this.InvitableFriendsMessage.Clear();
            this.allInvitablefriendsList.Clear();
            int start = result.RawResult.ToString().LastIndexOf("[");
            int end = result.RawResult.ToString().LastIndexOf("]");
            // A negative index means a bracket was not found. Index 0 cannot be the array, because
            // the reply starts with an object.
            if (start <= 0 || end <= 0 || end <= start)
            {
                this.MarkInvitable = true;
                this.InvitableFriends = new List<FacebookFriend2>();
                return;
            }
            Debug.Log(result.RawResult.ToString());
            string text = result.RawResult.ToString().Substring(start, end - start + 1);
            if (!text.Contains("{"))
            {
                this.InvitableFriends = new List<FacebookFriend2>();
                this.MarkInvitable = true;
                return;
            }
            this.InvitableFriends = JsonManager.Instance.getJsonArray<FacebookFriend2>(text);
            if (this.InvitableFriends.Count > 0)
            {
                for (int i = 0; i < this.InvitableFriends.Count; i++)
                {
                    FriendMessage friendMessage = new FriendMessage();
                    if (this.InvitableFriends[i].id != null)
                    {
                        friendMessage.FBid = this.InvitableFriends[i].id;
                    }
                    // The picture URL is nested two levels deep. Each level is checked, so a
                    // missing picture leaves iconUrl unset instead of throwing.
                    if (this.InvitableFriends[i].picture != null && this.InvitableFriends[i].picture.data != null && this.InvitableFriends[i].picture.data.url != null)
                    {
                        friendMessage.iconUrl = this.InvitableFriends[i].picture.data.url;
                    }
                    if (this.InvitableFriends[i].name != null)
                    {
                        friendMessage.nickName = this.InvitableFriends[i].name;
                    }
                    this.InvitableFriendsMessage.Add(friendMessage);
                    this.allInvitablefriendsList.Add(this.InvitableFriends[i].id);
                }
            }
            this.MarkInvitable = true;
        }
    }

    public void SendInviteMessage(List<string> id)
    {
        this.SendMessageClassical(id);
    }

    /// <summary>
    /// Sends only after the invitable list has loaded once (MarkInvitable) and only when there is
    /// at least one id. The request data is ReqInvite followed by '&amp;', which is "0&amp;".
    /// </summary>
    private void SendMessageClassical(List<string> id)
    {
        if (id != null && id.Count > 0 && this.MarkInvitable)
        {
            FB.AppRequest(JsonManager.Instance.languageConfigure[792], id, null, null, null, this.ReqInvite + "&", null, delegate (IAppRequestResult result)
            {
                if (result.Cancelled)
                {
                    AnalyticsManager.Instance.CustomEvent("number", "Cancel_Invite", "all", 1L);
                    return;
                }
                if (!string.IsNullOrEmpty(result.Error))
                {
                    AnalyticsManager.Instance.CustomEvent("number", "Error_Invite", "all", 1L);
                    return;
                }
                AnalyticsManager.Instance.CustomEvent("number", "Success_Invite", "all", 1L);
                FacebookHandler.Instance.AlikeLog("Invite", 0f);
                // The raw reply is one JSON object. Wrapping it in brackets lets the array parser
                // read it as a single-element list.
                List<RequestTo> jsonArray = JsonManager.Instance.getJsonArray<RequestTo>("[" + result.RawResult.ToString() + "]");
                // Recipients in "to" are comma-separated. Ten ids such as "a,b,...,j" split into
                // 10 entries and trigger the free cue reward. A single recipient has no comma and
                // is never counted.
                if (jsonArray[0].to.Contains(","))
                {
                    string[] array = Regex.Split(jsonArray[0].to, ",", RegexOptions.IgnoreCase);
                    if (array.Length >= 10)
                    {
                        PopupFriendUI.ClaimFreeCue();
                    }
                }
            }
            );
        }
    }

    /// <summary>
    /// Fetches the app requests the player has received. The reply is handled by
    /// GetApprequestsCallBack.
    /// </summary>
    public void GetApprequest()
    {
        FB.API("/me/apprequests", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetApprequestsCallBack), null);
    }

    /// <summary>
    /// Parses the received requests, counts thank-you messages and distinct inviters, and fills
    /// SendtoWhoId and SendToWhoName for SendThanksMessage. MarkGetApprequest then signals that
    /// these values are ready.
    /// </summary>
    private void GetApprequestsCallBack(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            if (this.FacebookFriendMsgList == null)
            {
                this.FacebookFriendMsgList = new List<FacebookFriendMsg>();
            }
            this.FacebookFriendMsgList.Clear();
            // As in InvitableFriendsCallBack, the request array is taken from the last '[' to the
            // last ']' of the raw reply.
            int startIndex = result.RawResult.ToString().LastIndexOf("[");
            int endIndex = result.RawResult.ToString().LastIndexOf("]");
            string raw = result.RawResult.ToString().Substring(startIndex, endIndex - startIndex + 1);
            this.FacebookFriendMsgList = JsonManager.Instance.getJsonArray<FacebookFriendMsg>(raw);
            this.IInviteAndTheyComenumber = this.IInviteAndTheyCome();
            this.InviteMeNumeber = this.InviteMe();
            if (this.InviteMeNumeber != 0)
            {
                this.SendtoWhoId = this.DealTheInviteMessageFromOthers();
                // The count becomes the number of distinct inviters collected for the thanks
                // message.
                this.InviteMeNumeber = this.SendtoWhoId.Count;
            }
            else
            {
                this.SendtoWhoId = new List<string>();
                this.SendToWhoName = new List<string>();
            }
            this.MarkGetApprequest = true;
        }
    }

    /// <summary>
    /// Collects the sender ids of requests whose text matches a known invite message, then counts
    /// them with duplicates removed.
    /// </summary>
    private int InviteMe()
    {
        if (this.FacebookFriendMsgList == null || this.FacebookFriendMsgList.Count == 0)
        {
            return 0;
        }
        List<string> list = new List<string>();
        for (int i = 0; i < this.FacebookFriendMsgList.Count; i++)
        {
            if (this.CheckOldMessage(792, this.FacebookFriendMsgList[i].message) && this.FacebookFriendMsgList[i].from != null && this.FacebookFriendMsgList[i].from.id != null)
            {
                list.Add(this.FacebookFriendMsgList[i].from.id);
            }
        }
        return this.delectSameObject(list);
    }

    /// <summary>
    /// Each request is deleted three ways: by bare id, by "/"+id, and as a GET with method=delete.
    /// The callbacks ignore the outcome.
    /// </summary>
    public void DelectAllrequests()
    {
        if (this.FacebookFriendMsgList == null || this.FacebookFriendMsgList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < this.FacebookFriendMsgList.Count; i++)
        {
            FB.API(this.FacebookFriendMsgList[i].id, HttpMethod.DELETE, new FacebookDelegate<IGraphResult>(this.delectCallBack), null);
            FB.API("/" + this.FacebookFriendMsgList[i].id, HttpMethod.DELETE, new FacebookDelegate<IGraphResult>(this.delectCallBack), null);
            FB.API("/" + this.FacebookFriendMsgList[i].id + "?method=delete", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.delectCallBack), null);
        }
    }

    private void delectCallBack(IGraphResult result)
    {
        if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
        {
        }
    }

    /// <summary>
    /// Returns the number of distinct values. Each value is counted only at its last occurrence: an
    /// index is subtracted when a later equal entry exists. For [a,b,a,a], index 0 and index 2 each
    /// find a later 'a', so 4 - 2 = 2.
    /// </summary>
    private int delectSameObject(List<string> a)
    {
        if (a == null || a.Count == 0)
        {
            return 0;
        }
        if (a.Count == 1)
        {
            return 1;
        }
        int num = a.Count;
        for (int i = 0; i < a.Count - 1; i++)
        {
            for (int j = i + 1; j < a.Count; j++)
            {
                if (a[i] == a[j])
                {
                    num--;
                    break;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Counts requests whose text matches a known thank-you message. This counts messages, not
    /// distinct senders.
    /// </summary>
    private int IInviteAndTheyCome()
    {
        if (this.FacebookFriendMsgList == null || this.FacebookFriendMsgList.Count == 0)
        {
            return 0;
        }
        int num = 0;
        for (int i = 0; i < this.FacebookFriendMsgList.Count; i++)
        {
            if (this.CheckOldMessage(793, this.FacebookFriendMsgList[i].message))
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Returns each inviter id once, in first-seen order. Names are appended to SendToWhoName in
    /// the same order as the ids go into the returned list.
    /// </summary>
    private List<string> DealTheInviteMessageFromOthers()
    {
        if (this.FacebookFriendMsgList == null || this.FacebookFriendMsgList.Count == 0)
        {
            return new List<string>();
        }
        List<string> list = new List<string>();
        for (int i = 0; i < this.FacebookFriendMsgList.Count; i++)
        {
            if (this.CheckOldMessage(792, this.FacebookFriendMsgList[i].message) && this.FacebookFriendMsgList[i].from != null && this.FacebookFriendMsgList[i].from.id != null && !list.Contains(this.FacebookFriendMsgList[i].from.id))
            {
                this.SendToWhoName.Add(this.FacebookFriendMsgList[i].from.name);
                list.Add(this.FacebookFriendMsgList[i].from.id);
            }
        }
        return list;
    }

    public void SendThanksMessage()
    {
        this.SendMessageForThanksInvite(this.SendtoWhoId);
    }

    /// <summary>
    /// Sends the thank-you text to every collected inviter, with data "1&amp;". Nothing is done
    /// with the result.
    /// </summary>
    private void SendMessageForThanksInvite(List<string> id)
    {
        if (id != null && id.Count > 0)
        {
            FB.AppRequest(JsonManager.Instance.languageConfigure[793], id, null, null, null, this.ReqThanks + "&", null, delegate (IAppRequestResult result)
            {
                if (result.Cancelled || !string.IsNullOrEmpty(result.Error))
                {
                }
            }
            );
        }
    }

    /// <summary>
    /// Requests the first 50 friends who also use the app. Paging beyond that is not followed.
    /// </summary>
    public void GetGameFriendList()
    {
        FB.API("/me/friends?limit=50", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetGameFriendListCallBack), null);
    }

    private void GetGameFriendListCallBack(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            this.GameFriendsList.Clear();
            // Reuses the bracket slicing from the other callbacks. An empty array ends the whole
            // friend pipeline at once by setting its completion flags.
            int start = result.RawResult.ToString().LastIndexOf("[");
            int end = result.RawResult.ToString().LastIndexOf("]");
            string text = result.RawResult.ToString().Substring(start, end - start + 1);
            if (!text.Contains("{"))
            {
                this.GameFriendsList = new List<GameFriends>();
                this.GameFriendsIdList = new List<string>();
                this.allMark = true;
                this.MarkLoadNextTotalWinning = true;
                this.GameFriendMList = new List<FriendMessage>();
            }
            else
            {
                this.GameFriendsList = JsonManager.Instance.getJsonArray<GameFriends>(text);
                this.GameFriendsIdList = this.GamefriendsId();
            }
        }
    }

    /// <summary>
    /// Prefixes each Facebook id with "simplef" to form the key looked up in the "serverid" table.
    /// </summary>
    private List<string> GamefriendsId()
    {
        if (this.GameFriendsList == null || this.GameFriendsList.Count == 0)
        {
            return new List<string>();
        }
        List<string> list = new List<string>();
        for (int i = 0; i < this.GameFriendsList.Count; i++)
        {
            list.Add("simplef" + this.GameFriendsList[i].id);
        }
        return list;
    }

    /// <summary>
    /// Starts the chain LoadNextSid, then WaitforData, LoadNext, GetTotalWinning and
    /// LoadNextTotalWinning. MarkLoadNextTotalWinning is set when the chain ends. With no game
    /// friends it skips the loads and sets that flag directly.
    /// </summary>
    public void GetServeridList()
    {
        if (this.allMark)
        {
            return;
        }
        this.sidList.Clear();
        this.sidList = new List<string>();
        if (this.GameFriendsIdList != null && this.GameFriendsIdList.Count >= 1)
        {
            this.LoadNextSid(this.GameFriendsIdList, 0);
        }
        else
        {
            this.GameFriendsList = new List<GameFriends>();
            this.GameFriendsIdList = new List<string>();
            this.MarkLoadNextTotalWinning = true;
            this.GameFriendMList = new List<FriendMessage>();
        }
    }

    private void LoadNextSid(List<string> List1, int k)
    {
        // Keys are loaded one at a time, each load starting the next. A failed load retries the
        // same key with no limit, and a null result skips that key.
        DataManager.Instance.Client.BigDB.Load("serverid", List1[k], delegate (DatabaseObject result)
        {
            if (result != null)
            {
                // The stored "id" value becomes the key used for the UserBase and
                // PlayerContestAssets loads.
                this.sidList.Add(result.GetValue("id").ToString());
            }
            if (List1.Count > k + 1)
            {
                this.LoadNextSid(List1, k + 1);
            }
            else
            {
                this.allMark = true;
                if (this.sidList.Count > 0)
                {
                    this.StartCoroutine(this.WaitforData());
                }
                else
                {
                    this.MarkLoadNextTotalWinning = true;
                }
            }
        }, delegate (PlayerIOError value)
        {
            this.LoadNextSid(List1, k);
        });
    }

    /// <summary>
    /// allMark is already true when this is started, so the loop does not wait. LoadNext runs
    /// within the StartCoroutine call.
    /// </summary>
    private IEnumerator WaitforData()
    {
        while (!this.allMark)
        {
            yield return null;
        }
        this.LoadNext(this.sidList, 0);
        yield return null;
    }

    /// <summary>
    /// Builds one FriendMessage per UserBase record found. Errors retry the same key, with no
    /// limit.
    /// </summary>
    private void LoadNext(List<string> List1, int k)
    {
        DataManager.Instance.Client.BigDB.Load("UserBase", List1[k], delegate (DatabaseObject result)
        {
            if (result != null)
            {
                FriendMessage friendMessage = new FriendMessage();
                // FBid is taken from the game friend at the same index k as the server id in
                // List1.
                if (this.GameFriendsList.Count > k && this.GameFriendsList[k].id != null)
                {
                    friendMessage.FBid = this.GameFriendsList[k].id;
                }
                friendMessage.id = List1[k];
                friendMessage.iconUrl = result.GetValue("IconUrl").ToString();
                // Level is stored as text in the record and parsed to int. A non-numeric value
                // would throw inside the callback.
                friendMessage.level = int.Parse(result.GetValue("Level").ToString());
                friendMessage.nickName = result.GetValue("NickName").ToString();
                this.GameFriendMList.Add(friendMessage);
            }
            // As in LoadNextSid, a null result here moves on to the next key, so friends without a
            // UserBase record are skipped.
            if (List1.Count > k + 1)
            {
                this.LoadNext(List1, k + 1);
            }
            else
            {
                this.markGameFriendMList = true;
                this.StartCoroutine(this.GetTotalWinning());
            }
        }, delegate (PlayerIOError value)
        {
            this.LoadNext(List1, k);
        });
    }

    /// <summary>
    /// markGameFriendMList was set just before this was started, so loading begins at once.
    /// </summary>
    private IEnumerator GetTotalWinning()
    {
        while (!this.markGameFriendMList)
        {
            yield return null;
        }
        this.LoadNextTotalWinning(this.GameFriendMList, 0);
        yield return null;
    }

    /// <summary>
    /// Adds TotalWinnings to the entry at index k. A null result ends the chain without setting
    /// MarkLoadNextTotalWinning, and an error retries the same entry.
    /// </summary>
    private void LoadNextTotalWinning(List<FriendMessage> List1, int k)
    {
        DataManager.Instance.Client.BigDB.Load("PlayerContestAssets", List1[k].id, delegate (DatabaseObject result)
        {
            if (result != null)
            {
                this.GameFriendMList[k].Totalwinnings = long.Parse(result.GetValue("TotalWinnings").ToString());
                if (List1.Count > k + 1)
                {
                    this.LoadNextTotalWinning(List1, k + 1);
                }
                else
                {
                    this.MarkLoadNextTotalWinning = true;
                }
            }
        }, delegate (PlayerIOError value)
        {
            this.LoadNextTotalWinning(List1, k);
        });
    }

    /// <summary>
    /// Creates a room, then sends the friend a "challenge" request whose data is ReqChallenge,
    /// roomType and roomID joined by '&amp;'. For type "r" and room "x" this gives "2&amp;r&amp;x".
    /// success runs only for a non-null, uncancelled, error-free result. error runs for a failed
    /// request or a failed room creation.
    /// </summary>
    public void RequestChallengeWithFriends(string friendID, string roomType, Action success = null, Action error = null)
    {
        if (this.creatingRoom)
        {
            return;
        }
        this.creatingRoom = true;
        // The AppRequest call takes a list of recipients, so the single friend id is wrapped in
        // one.
        List<string> temp = new List<string>();
        temp.Clear();
        temp.Add(friendID);
        PlayerIORoomSessionManager.Instance.CreateRoom(roomType, delegate (string roomID)
        {
            this.creatingRoom = false;
            FB.AppRequest("challenge", temp, null, null, null, this.ReqChallenge + "&" + roomType + "&" + roomID, string.Empty, delegate (IAppRequestResult ret)
            {
                if (ret != null && !ret.Cancelled && string.IsNullOrEmpty(ret.Error))
                {
                    if (success != null)
                    {
                        success();
                    }
                }
                else if (error != null)
                {
                    error();
                }
            }
            );
        }, delegate
        {
            this.creatingRoom = false;
            if (error != null)
            {
                error();
            }
        }
        );
    }

    public void CancelCurrentChallengeRequest()
    {
        PlayerIORoomSessionManager.Instance.Disconnect();
    }

    /// <summary>
    /// Fetches the received app requests again, this time to find challenges. The reply is handled
    /// by GetApprequestsCallBackChallenge.
    /// </summary>
    public void GetApprequestChallenge()
    {
        FB.API("/me/apprequests", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GetApprequestsCallBackChallenge), null);
    }

    /// <summary>
    /// Replaces FacebookFriendMsgList with the latest requests. For each request whose data starts
    /// with "2&amp;", the remainder goes to DealChallengeMessage. Invites ("0&amp;") and thanks
    /// ("1&amp;") are skipped. Data without '&amp;' is skipped, and a non-numeric prefix makes
    /// int.Parse throw.
    /// </summary>
    private void GetApprequestsCallBackChallenge(IGraphResult result)
    {
        if (string.IsNullOrEmpty(result.Error) && !result.Cancelled)
        {
            int startIndex = result.RawResult.ToString().LastIndexOf("[");
            int num = result.RawResult.ToString().LastIndexOf("]");
            string raw = result.RawResult.ToString().Substring(startIndex, num - startIndex + 1);
            this.FacebookFriendMsgList = JsonManager.Instance.getJsonArray<FacebookFriendMsg>(raw);
            for (int i = 0; i < this.FacebookFriendMsgList.Count; i++)
            {
                if (!string.IsNullOrEmpty(this.FacebookFriendMsgList[i].data))
                {
                    startIndex = this.FacebookFriendMsgList[i].data.IndexOf('&');
                    if (startIndex != -1 && int.Parse(this.FacebookFriendMsgList[i].data.Substring(0, startIndex)) == this.ReqChallenge)
                    {
                        this.DealChallengeMessage(this.FacebookFriendMsgList[i].data.Substring(startIndex + 1), this.FacebookFriendMsgList[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits at the first '&amp;', so "r&amp;x" gives room type "r" and room id "x". Every
    /// challenge found in one reply calls JoinRoom in turn.
    /// </summary>
    private void DealChallengeMessage(string data, FacebookFriendMsg msg)
    {
        int num = data.IndexOf('&');
        if (num == -1)
        {
            return;
        }
        string roomType = data.Substring(0, num);
        string roomID = data.Substring(num + 1);
        PlayerIORoomSessionManager.Instance.JoinRoom(roomType, roomID);
    }

    /// <summary>
    /// Maps a language-config key to its matcher. Any key other than 792 or 793 matches nothing.
    /// </summary>
    private bool CheckOldMessage(int inWhere, string message)
    {
        switch (inWhere)
        {
            case 792:
                return this.Check792(message);
            case 793:
                return this.Check793(message);
            default:
                return false;
        }
    }

    /// <summary>
    /// Exact, case-sensitive comparison against a fixed set of localized invite texts. Any other
    /// wording, even one differing only in punctuation, is not counted as an invite.
    /// </summary>
    private bool Check792(string message)
    {
        return message == "I'm having fun in Pool Town, let's play together!" || message == "Je me suis amusé dans Pool Town, jouons ensemble!" || message == "我正在Pool Town中愉快地玩耍，一起来吧!" || message == "أنا يلهون في Pool Town, دعونا نلعب معا!" || message == "Sto divertendo in Pool Town, giochiamo insieme!" || message == "Me estoy divirtiendo en Pool Town, vamos a jugar juntos!" || message == "Estou me divertindo em Pool Town, vamos jogar juntos!" || message == "Saya bersenang-senang di Pool Town, mari bermain bersama!" || message == "Ich habe Spaß in Pool Town, lass uns zusammen spielen!" || message == "Pool Town'da eğleniyorum, birlikte oyalayalım!" || message == "ฉันมีความสนุกสนานใน Pool Town ลองเล่นด้วยกัน!";
    }

    /// <summary>
    /// Same exact matching as Check792, against the localized thank-you texts.
    /// </summary>
    private bool Check793(string message)
    {
        return message == "I'm in Pool Town now and here is a gift for you!" || message == "Je suis dans Pool Town maintenant et voici un cadeau pour vous!" || message == "我也加入了Pool Town，快来领取我送给你的礼物吧!" || message == "أنا في Pool Town الآن وهنا هو هدية بالنسبة لك!" || message == "Ora sono in Pool Town e qui è un dono per te!" || message == "Estoy en Pool Town ahora y aquí es un regalo para ti!" || message == "Estou em Pool Town agora e aqui é um presente para você!" || message == "Saya di Pool Town sekarang dan inilah hadiah untuk Anda!" || message == "Ich bin jetzt in Pool Town und hier ist ein Geschenk für dich!" || message == "Şimdi Pool Town'dayım ve işte size bir hediye!" || message == "ฉันอยู่ใน Pool Town ตอนนี้และนี่เป็นของขวัญสำหรับคุณ!";
    }

    /// <summary>
    /// GetResponse is synchronous, so the frame blocks until the request completes. The result is
    /// parsed by cutting from "timeseries" to the next ']' and keeping the text after the last
    /// comma. For "timeseries": [1.0, 2.5] this gives 2.5, where +2 skips the comma and the space.
    /// A matching word appends "word:value" and a newline to word_sb.
    /// </summary>
    private IEnumerator findWord2(string word)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://books.google.com/ngrams/graph?content=" + word + "&year_start=2000&year_end=2008&corpus=15&smoothing=3&share=&direct_url=t1%3B%2C" + word + "%3B%2Cc0");
        request.Method = "GET";
        request.UserAgent = "bot " + new System.Random().NextDouble();
        request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
        request.Headers.Set("Accept-Language", "en-US");
        HttpWebResponse response = null;
        try
        {
            response = (HttpWebResponse)request.GetResponse();
        }
        catch (WebException ex)
        {
            // The error response body is logged when the failure had an HTTP response.
            if (ex.Response != null)
            {
                Debug.Log(this.GetBody((HttpWebResponse)ex.Response));
            }
            Debug.Log(ex.Message);
        }
        if (response == null)
        {
            yield break;
        }
        string body = this.GetBody(response);
        request.KeepAlive = false;
        body = body.Substring(body.IndexOf("timeseries"));
        body = body.Substring(0, body.IndexOf(']'));
        body = body.Substring(body.LastIndexOf(',') + 2);
        Debug.Log("+");
        this.word_sb.Append(word);
        this.word_sb.Append(':');
        this.word_sb.Append(body);
        this.word_sb.Append('\n');
        this.finished++;
        yield break;
    }

    /// <summary>
    /// Each line is split on '|' and the first field is skipped. The remaining fields are added
    /// once each, using map to drop repeats and skipping empty ones. For "x|cat|dog|cat", only cat
    /// and dog are added.
    /// </summary>
    private IEnumerator loadwords()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("lettersoup");
        yield return textAsset;
        Debug.Log(textAsset.text);
        string[] lines = textAsset.text.Split(new char[]
        {
            '\n'
        });
        for (int i = 0; i < lines.Length; i++)
        {
            string[] words = lines[i].Split(new char[]
            {
                '|'
            });
            for (int j = 1; j < words.Length; j++)
            {
                if (!this.map.ContainsKey(words[j]))
                {
                    if (string.IsNullOrEmpty(words[j]))
                    {
                        continue;
                    }
                    this.wordsList.Add(words[j]);
                    this.map[words[j]] = true;
                    Debug.Log(words[j]);
                }
            }
        }
        Debug.Log("words count:" + this.wordsList.Count);
        yield break;
    }

    public void readWord()
    {
        this.StartCoroutine(this.loadwords());
    }

    /// <summary>
    /// Processes wordsList from index x, pausing 0.1 seconds after each word. After every 149th
    /// word from index 0 (i = 148, 297, ...) it also waits 600 seconds. All collected results are
    /// written only after the last word.
    /// </summary>
    private IEnumerator WaitForGotWordsFerquency(int x)
    {
        this.started = 0;
        this.finished = 0;
        WaitForSeconds wf = new WaitForSeconds(0.1f);
        WaitForSeconds wf2 = new WaitForSeconds(600f);
        for (int i = x; i < this.wordsList.Count; i++)
        {
            yield return this.findWord2(this.wordsList[i]);
            yield return wf;
            if (i % 149 == 148)
            {
                yield return wf2;
            }
        }
        this.outputLog();
        yield break;
    }

    public void requestWordsFerquency()
    {
        this.StartCoroutine(this.WaitForGotWordsFerquency(0));
    }

    public void outputLog()
    {
        this.writeFile("xxx.txt", this.word_sb.ToString());
    }

    /// <summary>
    /// FileMode.Create replaces any existing file. A bare name such as "xxx.txt" resolves against
    /// the process working directory.
    /// </summary>
    private void writeFile(string fileName, string data)
    {
        FileStream fileStream = new FileStream(fileName, FileMode.Create);
        byte[] bytes = Encoding.UTF8.GetBytes(data);
        fileStream.Write(bytes, 0, bytes.Length);
        fileStream.Flush();
        fileStream.Close();
        fileStream.Dispose();
    }
}
