/*
 * Exercises the ways into the game through a GameRun: guest, registered email, Facebook and a
 * guest linking Facebook, plus free coins, a failed login with retry, and the raw game-server
 * socket. Restart clears the singletons through GameRun's non-public ForgetSingletons and starts
 * SceneTable again on the same DataPath. In-memory state is therefore lost while saved data is
 * kept, which the second-start tests rely on. Screen sends the "screen" command and returns the
 * run's Output text, and the Contains checks search that text. Each test waits a second for the
 * login screen before pressing, then waits several seconds for the login to finish.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Facebook.Unity;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        [Fact]
        public void AGuestLogsInAndReachesTheLobby()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                Assert.False(UIManager.Instance.ContainsUI("LoginUI"));
                string screen = Screen(run);
                Assert.Contains("MainLeftTopUI", screen);
                Assert.Contains("MainRightTopUI", screen);
                // The quotes make the check match the name as a whole quoted string in the dump,
                // not any longer text that merely contains it.
                Assert.Contains("\"Guest\"", screen);
                Assert.Equal("Guest", PlayerDataManager.Instance.currRoledata.userbase.NickName);
                Assert.Equal(1, PlayerDataManager.Instance.currRoledata.userbase.Level);
                // A new player's cue in use is 400, the same value seeded for Ann in the ranking
                // test.
                Assert.Equal(400, PlayerDataManager.Instance.currRoledata.userbase.UsingCue);
                Assert.False(string.IsNullOrEmpty(PlayerDataManager.Instance.currRoledata.serverID));
                // The channel used is kept in PlayerPrefs under "loginChannel", and the Facebook
                // link test checks that it changes.
                Assert.Equal((int)LoginChannelType.GuestChannel, PlayerPrefs.GetInt("loginChannel"));
            }
        }

        [Fact]
        public void ASecondStartLogsTheGuestInByItself()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
                // Nothing is pressed after the restart. Reaching the lobby within the next 5
                // seconds shows that the second start logs in from the saved data alone.
                Restart(run);
                run.Do("wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                Assert.False(UIManager.Instance.ContainsUI("LoginUI"));
                Assert.Contains("MainLeftTopUI", Screen(run));
            }
        }

        [Fact]
        public void ARegisteredPlayerReachesTheLobbyUnderTheNameGiven()
        {
            using (GameRun run = new GameRun())
            {
                run.RegisterShark();
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                Assert.Equal("Shark", PlayerDataManager.Instance.currRoledata.userbase.NickName);
                Assert.Contains("\"Shark\"", Screen(run));
                // Channel 0: the email and password login.
                Assert.Equal(0, PlayerPrefs.GetInt("loginChannel"));
            }
        }

        [Fact]
        public void AFacebookPlayerIsNamedAfterTheAccount()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressFaceBookHandler", "wait 6");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                // The expected name comes from FB.LocalFirstName, so the test follows whatever
                // first name the Facebook side reports.
                Assert.Contains("\"" + FB.LocalFirstName + "\"", Screen(run));
            }
        }

        [Fact]
        public void AGuestWhoLinksFacebookKeepsTheProfileTakesItsNameAndGetsFiveDiamonds()
        {
            using (GameRun run = new GameRun())
            {
                // The guest logs in first and then links Facebook from the lobby button. The
                // linked profile keeps the guest's data and gains the Facebook flag, the diamonds
                // and the name.
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5",
                    "press MainLeftBottomUI.OnOPressFaceBookHanlder", "wait 5");
                Assert.True(PlayerDataManager.Instance.currRoledata.userbase.Fb);
                Assert.Equal(5, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
                Assert.Equal((int)LoginChannelType.FaceBookChannel, PlayerPrefs.GetInt("loginChannel"));
                Assert.Equal(FB.LocalFirstName, PlayerDataManager.Instance.currRoledata.userbase.NickName);
                // The next start logs in with Facebook, to the same profile and name.
                Restart(run);
                run.Do("wait 5");
                // The 5 diamonds still being there after the restart shows that the Facebook login
                // reached the same profile.
                Assert.Equal(5, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
                Assert.Contains("\"" + FB.LocalFirstName + "\"", Screen(run));
            }
        }

        [Fact]
        public void ANewPlayerTakesFreeCoinsOnceAndWaitsForTheNext()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
                long start = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                run.Do("press MainLeftTopUI.OnPressFreeCoinsHandler", "wait 1",
                    "press PopUpFreeCoinsUI.OnPressReceiveHandler", "wait 5");
                // Never taken before: the most there is, 48 coins (480 minutes at one coin for 10).
                Assert.Equal(start + 48, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                // Taking the coins restarts the timer, so less than a minute has passed since the
                // take.
                Assert.True(TimeManager.Instance.GetFreeCoinsDeltaTime().TotalMinutes < 1);
                // Pressed again at once, under one minute at one coin per 10 minutes yields 0
                // coins, so the total stays at start + 48.
                run.Do("press PopUpFreeCoinsUI.OnPressReceiveHandler", "wait 5");
                Assert.Equal(start + 48, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }

        [Fact]
        public void AnUnknownAccountGetsTheLoginFailedScreen()
        {
            using (GameRun run = new GameRun())
            {
                // The email login popup is opened, the two input commands fill its fields, and the
                // login is pressed for an account that does not exist.
                run.Do("wait 1", "press LoginUI.OnPressValdazoHandler", "wait 1",
                    "input PopUpLoginUI.EmailInput nobody@example.com",
                    "input PopUpLoginUI.PasswordInput secret",
                    "press PopUpLoginUI.OnPressLoginHandler", "wait 2");
                Assert.True(UIManager.Instance.ContainsUI("LoginFailedUI"));
                // The failed screen opens on top of the login screen, which stays present, and the
                // server session ends up disconnected.
                Assert.True(UIManager.Instance.ContainsUI("LoginUI"));
                Assert.Equal(ConnectState.DISCONNECTED, PlayerIOServerSessionManager.Instance.State);
                Assert.NotEqual(LoginType.IN, DataManager.Instance.LoginState);
            }
        }

        [Fact]
        public void RetryAfterAFailedLoginLetsTheGuestIn()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressValdazoHandler", "wait 1",
                    "input PopUpLoginUI.EmailInput nobody@example.com",
                    "input PopUpLoginUI.PasswordInput secret",
                    "press PopUpLoginUI.OnPressLoginHandler", "wait 2",
                    "press LoginFailedUI.OnPressRetryHandler", "wait 1",
                    "press LoginUI.OnPressGuestHandler", "wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                Assert.False(UIManager.Instance.ContainsUI("LoginUI"));
                Assert.Contains("MainLeftTopUI", Screen(run));
            }
        }

        [Fact]
        public void TheGameServerSocketCarriesOneMessageALine()
        {
            using (GameRun run = new GameRun())
            {
                // The listener takes port 1234 on loopback before the session manager is created.
                // AcceptTcpClient then blocks until the manager dials in, so the test hangs if it
                // never does.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 1234);
                listener.Start();
                try
                {
                    // The session manager connects to its ip and port as it wakes.
                    GameServerSessionManager manager = new GameObject("GameServer").AddComponent<GameServerSessionManager>();
                    using (TcpClient server = listener.AcceptTcpClient())
                    {
                        Assert.Equal(ConnectState.CONNECTED, manager.State);
                        StreamWriter writer = new StreamWriter(server.GetStream()) { AutoFlush = true };
                        // Messages go as one line each: the message type, a "|" and a JSON body.
                        // WriteLine ends the message and AutoFlush sends it at once.
                        writer.WriteLine(MsgType.RltCueSlopeValue + "|{\"CueSlopeValue\":0.25}");
                        // Up to 50 tries, each sleeping 20 ms of real time and running 0.05 s of
                        // game time, so the game loop can read and apply the message. That is at
                        // most about 1 s real and 2.5 s game time.
                        for (int i = 0; i < 50 && DataManager.Instance.CueSlopeValue != 0.25f; i++)
                        {
                            System.Threading.Thread.Sleep(20);
                            run.Do("wait 0.05");
                        }
                        Assert.Equal(0.25f, DataManager.Instance.CueSlopeValue);

                        // The outgoing message uses the same line format: the STv3 is serialised
                        // as JSON with x, y and z, and ReadLine blocks until the whole line
                        // arrives.
                        manager.SendMessage(MsgType.SyncCueSlopeValue, new STv3(1, 2, 3));
                        StreamReader reader = new StreamReader(server.GetStream());
                        Assert.Equal(MsgType.SyncCueSlopeValue + "|{\"x\":1,\"y\":2,\"z\":3}", reader.ReadLine());
                    }
                }
                finally
                {
                    // Stopping in finally frees the port even when an assertion above throws.
                    listener.Stop();
                }
            }
        }

        /// <summary>A new start of the game on the same saved data.</summary>
        internal static void Restart(GameRun run)
        {
            // Invoke gets null as its target because the method is static. If GetMethod finds no
            // such method it returns null, and this line throws NullReferenceException.
            typeof(GameRun).GetMethod("ForgetSingletons", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // Starting again on the same DataPath is what keeps the saved login data between the
            // two starts.
            SceneTable.Start(run.DataPath);
        }

        static string Screen(GameRun run)
        {
            // The "screen" command writes into run.Output, which this helper returns as a single
            // string.
            run.Do("screen");
            return run.Output.ToString();
        }
    }
}
