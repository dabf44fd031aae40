/*
 * Drives the running game through GameRun commands ("wait", "press", "screen") to check the lobby
 * screens: activities, shop, ranking, cue offers, chests, videos, friends, VIP and free coins.
 * Each test first writes the server records the screen will read with ServerKeeps, then logs in as
 * a guest with LogIn, presses UI handlers and checks the UI objects and the player's data. Records
 * read at login must be written before LogIn, because the game loads them then. Records read only
 * when a panel opens (the world ranking) can be written after login, which is what lets those
 * tests use the week number the game reports. Each GameRun sits in a using block, so every test
 * ends with its run disposed.
 */
using System;
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// ServerKeeps, LogIn and Guest are internal, so other classes in the test assembly can call
    /// them; the other helpers are private to these tests.
    /// </summary>
    public class LobbyTests
    {
        /// <summary>
        /// The server's tables that no player writes (the activities on offer, the rankings, the
        /// videos), stored before the player logs in as the service would hold them.
        /// </summary>
        internal static void ServerKeeps(GameRun run, string table, string key, DatabaseObject data)
        {
            PlayerIO.Connect("server", "server", delegate (Client server)
            {
                // The object is created only inside the delete's callback, so the record stored
                // last is the one the test passed, even when a test writes the same key twice (the
                // WorldRank list for one week, for example).
                server.BigDB.DeleteKeys(table, new[] { key }, delegate { server.BigDB.CreateObject(table, key, data, null); });
            }, null);
            // The connect, delete and create all finish in callbacks; this 0.2 second wait in the
            // run lets them complete before the caller's next step.
            run.Do("wait 0.2");
        }

        internal static void LogIn(GameRun run)
        {
            // The first wait lets the login screen come up before the press, and the five seconds
            // cover the guest login. The assert then stops the test at once if login has not
            // completed.
            run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
            Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
        }

        /// <summary>The guest's server id: its device's id.</summary>
        internal static string Guest
        {
            // ServerKeeps uses this as the key for per-player tables, so seeded records are the
            // ones the guest loads; the first test checks that it equals the logged-in serverID.
            get { return "s" + UnityEngine.SystemInfo.deviceUniqueIdentifier; }
        }

        static string Me
        {
            // Reads the logged-in role, so it only holds a value after LogIn.
            get { return PlayerDataManager.Instance.currRoledata.serverID; }
        }

        static string Screen(GameRun run)
        {
            // The screen command writes into the run's output, and the whole output is returned as
            // one string for Contains checks.
            run.Do("screen");
            return run.Output.ToString();
        }

        static DatabaseArray Array(params object[] values)
        {
            // Values are added in argument order; no arguments give an empty array.
            DatabaseArray array = new DatabaseArray();
            foreach (object value in values) array.Add(value);
            return array;
        }

        /// <summary>The sign-in and a count activity: 100 coins at 1, 5 cash at 3.</summary>
        static DatabaseObject Activities()
        {
            DateTime now = DateTime.UtcNow;
            // The count activity is open from a day before now to a day after, so it is live
            // whenever the test runs. ConditionValue and Assets pair up by position: threshold 1
            // with the first asset string, threshold 3 with the second.
            return new DatabaseObject().Set("List", Array(
                new DatabaseObject().Set("Id", 0).Set("Type", 0).Set("Name", 1040),
                new DatabaseObject().Set("Id", 7).Set("Type", 4).Set("Name", 1041).Set("Des", 1042).Set("Des2", 1043)
                    .Set("StartTime", now.AddDays(-1)).Set("CloseTime", now.AddDays(1)).Set("ConditionType", 2)
                    .Set("ConditionValue", Array(1, 3)).Set("Assets", Array("1|100#", "2|5#"))));
        }

        [Fact]
        public void ClaimingAReachedRewardOfAnActivityGivesItsCoins()
        {
            using (GameRun run = new GameRun())
            {
                // The player's count there is 2.
                ServerKeeps(run, "Activities", "current", Activities());
                // The progress is keyed by the activity's Id as a string ("7"). A Count of 2
                // passes threshold 1 but not threshold 3.
                ServerKeeps(run, "ActivityProgress", Guest, new DatabaseObject().Set("7", new DatabaseObject().Set("Count", 2L).Set("Mark", 0)));
                LogIn(run);
                Assert.Equal(Guest, Me);
                run.Do("press MainLeftBottomUI.OnPressActivityPanel", "wait 2");
                PopUpActivityUI ui = UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI;
                // Opens the second entry of the panel's list, which the checks below expect to be
                // the count activity.
                ui.ListScript[1].onPressHandler();
                run.Do("wait 1");

                // Rows come claimable first: 100 coins at 1 is reached, 5 cash at 3 is not.
                ActivityAccumulateComponentUI first = UIManager.Instance.GetComponentUI("ActivityAccumulateComponentUI", 0) as ActivityAccumulateComponentUI;
                ActivityAccumulateComponentUI second = UIManager.Instance.GetComponentUI("ActivityAccumulateComponentUI", 1) as ActivityAccumulateComponentUI;
                // The reached row is reward index 0 and is listed first, so its button is enabled
                // and the next row's is not.
                Assert.Equal(0, first.index);
                Assert.True(first.RewardBtn.isEnabled);
                Assert.False(second.RewardBtn.isEnabled);
                // The balance is read before claiming so the check can look at the change (+100),
                // whatever the starting coins are.
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;

                first.ReceiveReward();
                // The claim is a server round trip, so the wait is long.
                run.Do("wait 10");
                Assert.Equal(coins + 100, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);

                // The claim is kept: when the activities load again the reward shows as claimed.
                ActivityManager.Instance.Init();
                run.Do("wait 1");
                LTAchieveCondition1 activity = ActivityManager.Instance.map[7] as LTAchieveCondition1;
                Assert.True(ActivityManager.Instance.IsGotReward(0, activity.Mark));
                Assert.False(ActivityManager.Instance.IsGotReward(1, activity.Mark));
            }
        }

        [Fact]
        public void TheActivitiesOpenFromUnderTheLoadingScreenWhenNoSignInIsListed()
        {
            using (GameRun run = new GameRun())
            {
                // The count activity alone.
                ServerKeeps(run, "Activities", "current", new DatabaseObject().Set("List", Array(Activities().GetArray("List").GetObject(1))));
                LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressActivityPanel", "wait 2");
                Assert.True(UIManager.Instance.ContainsUI("PopUpActivityUI"));
                // The activity popup must be up and the loading screen hidden, i.e. opening did
                // not leave the player stuck behind it.
                Assert.False(UIManager.Instance.GetUI("Loading").gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheShopOpensWhenNoGiftPackIsOnOffer()
        {
            using (GameRun run = new GameRun())
            {
                // The sign-in and a count activity, no gift packs.
                ServerKeeps(run, "Activities", "current", Activities());
                LogIn(run);
                run.Do("press MainRightBottomUI.OnPressShopPanel", "wait 3");
                ShopUI shop = UIManager.Instance.GetUI("ShopUI") as ShopUI;
                // With no gift packs seeded, the shop must still clear its loading indicator and
                // show the gift list.
                Assert.False(shop.Loading.activeSelf);
                Assert.True(shop.GiftList.activeSelf);
            }
        }

        [Fact]
        public void TheRankingShowsThisWeeksPlayersAndTheirPlaces()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                // The week number comes from the game after login, which is why the ranking
                // records are written after LogIn here.
                int week = WorldRankManager.Instance.GetThisWeekNumber();
                // Week1 equals this week, so Winnings1 belongs to the current week's ranking.
                ServerKeeps(run, "UserBase", "ann", new DatabaseObject().Set("NickName", "Ann").Set("IconUrl", "").Set("Country", "")
                    .Set("Level", 3).Set("Week1", week).Set("Winnings1", 5000L));
                // The list order gives the places: ann first, the player second.
                ServerKeeps(run, "WorldRank", week.ToString(), new DatabaseObject().Set("List", Array("ann", Me)));
                run.Do("press MainRightBottomUI.OnPressRankPanel", "wait 2");

                PopUpRankingListUI ui = UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI;
                Assert.Equal(PopUpRankingListUI.WorldPage, ui.currentPage);
                Assert.Equal(1, ui.ThisWorldRank);
                RankComponentUI top = UIManager.Instance.GetComponentUI("RankComponentUI", 0) as RankComponentUI;
                RankComponentUI mine = UIManager.Instance.GetComponentUI("RankComponentUI", 1) as RankComponentUI;
                Assert.Equal("Ann", top.RoleName.text);
                Assert.Equal("3", top.RoleLevel.text);
                // The second row is the player's own, named "Guest", and LightBG is shown on it.
                Assert.Equal("Guest", mine.RoleName.text);
                Assert.True(mine.LightBG.activeSelf);
            }
        }

        [Fact]
        public void TheWorldTabPressedAgainShowsTheRankingAsItNowStands()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                int week = WorldRankManager.Instance.GetThisWeekNumber();
                // The first list holds only the player, and the panel opens on it.
                ServerKeeps(run, "WorldRank", week.ToString(), new DatabaseObject().Set("List", Array(Me)));
                run.Do("press MainRightBottomUI.OnPressRankPanel", "wait 2");
                // Ann passes the player this week.
                ServerKeeps(run, "UserBase", "ann", new DatabaseObject().Set("NickName", "Ann").Set("IconUrl", "").Set("Country", "").Set("Level", 3));
                // Written after the panel is open, so only a fresh load can show ann at the top.
                ServerKeeps(run, "WorldRank", week.ToString(), new DatabaseObject().Set("List", Array("ann", Me)));
                // Pressing the world tab again must reload, which is proved when row 0 now reads
                // "Ann".
                run.Do("press PopUpRankingListUI.OnPressWorldHanlder", "wait 2");

                Assert.Equal("Ann", (UIManager.Instance.GetComponentUI("RankComponentUI", 0) as RankComponentUI).RoleName.text);
            }
        }

        [Fact]
        public void ClaimingLastWeeksRankRewardMarksTheWeekClaimed()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                int week = WorldRankManager.Instance.GetThisWeekNumber();
                // Last week's list (key week - 1) holds only the player, so the player ranks first
                // there.
                ServerKeeps(run, "WorldRank", (week - 1).ToString(), new DatabaseObject().Set("List", Array(Me)));
                // The player won 300 coins last week.
                PlayerDataManager.Instance.currRoledata.userbase.Week1 = week - 1;
                PlayerDataManager.Instance.currRoledata.userbase.Winnings1 = 300;
                run.Do("press MainRightBottomUI.OnPressRankPanel", "wait 2", "press PopUpRankingListUI.OnpressSeeMyRewardHandler", "wait 1");

                RankGetRewardUI reward = UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI;
                // The player is the only entry, giving place 1, shown as "1th".
                Assert.Equal("1th", reward.Rank.text);
                Assert.True(reward.btn.enabled);
                run.Do("press RankGetRewardUI.OnPressGetReWardBtn", "wait 2");

                // After the claim GotWeek holds the current week and the button is disabled, so
                // the claim cannot be repeated.
                Assert.Equal(week, PlayerDataManager.Instance.currRoledata.userbase.GotWeek);
                Assert.False(reward.btn.enabled);
            }
        }

        [Fact]
        public void AnExpiredFreeCueIsOfferedAtHalfPriceForADay()
        {
            using (GameRun run = new GameRun())
            {
                // The free cue (36, two days) ran out an hour ago.
                DatabaseObject cue = new DatabaseObject().Set("Id", 36).Set("GotTime", DateTime.Now.AddMinutes(-2880 - 60))
                    .Set("LifeTime", 2880).Set("UsedTimes", 0);
                ServerKeeps(run, "PlayerCuesAssets", Guest, new DatabaseObject().Set("CuesList", Array(cue)));
                LogIn(run);

                MainRightTopUI top = UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI;
                Assert.Equal(36, PopupBestOfferUI.HalfPriceCueId);
                Assert.True(top.BuyCueTweenPos.gameObject.activeSelf);
                Assert.Empty(NewTimeLimitCue.Instance.TimeLimitCueListCanUse);
                Assert.Equal(36, Assert.Single(NewTimeLimitCue.Instance.ExpiredCue).Id);
                TimeSpan left = NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(36);
                // The offer lasts a day from expiry: 24 h − 1 h = 23 h left. The range allows for
                // the minutes that pass during login.
                Assert.InRange(left.TotalMinutes, 22 * 60, 23 * 60);

                run.Do("press MainRightTopUI.OnPressBuyCueHandler", "wait 1");
                PopupBestOfferUI offer = UIManager.Instance.GetUI("PopupBestOfferUI") as PopupBestOfferUI;
                // The shop price of 500 is halved to 250.
                Assert.Equal("500", offer.CurrCuePrice.text);
                Assert.Equal("250", offer.CueHalfPrice.text);
                Assert.StartsWith("Golden Cue", offer.CueName.text);
            }
        }

        [Fact]
        public void AChestGivesACueFragmentThatAddsToTheCuesCount()
        {
            using (GameRun run = new GameRun())
            {
                ServerKeeps(run, "PlayerCoinsAssets", Guest, new DatabaseObject().Set("Coins", 0L).Set("Cash", 0).Set("Box", 1)
                    .Set("Score", 0).Set("SevenSignCount", 0));
                // Every treasure cue id from the shop config is seeded with 2 fragments.
                int[] treasures = JsonManager.Instance.cuesShopConfigure.TreasureTabID.ToArray();
                DatabaseObject frags = new DatabaseObject();
                foreach (int id in treasures) frags.Set(id.ToString(), 2);
                ServerKeeps(run, "PlayerCueFrags", Guest, frags);
                LogIn(run);
                Assert.True(CueFragsManager.Instance.InitFinished);
                Assert.Equal(2, CueFragsManager.Instance.GetFragsNumber(treasures[0]));
                Assert.Equal(3, CueFragsManager.Instance.GetFragsMask(treasures[0]));

                // The single seeded Box is opened.
                run.Do("press MainLeftBottomUI.OnPressTreasurehandler", "wait 1", "press OpenBoxUI.OnPressOpenBoxHandler", "wait 5");
                int total = 0;
                foreach (int id in treasures) total += CueFragsManager.Instance.GetFragsNumber(id);
                // One chest adds exactly one fragment. For example, with 4 treasure ids the total
                // goes from 8 to 9, and Box drops from 1 to 0.
                Assert.Equal(2 * treasures.Length + 1, total);
                Assert.Equal(0, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Box);
            }
        }

        [Fact]
        public void TheVideosScreenListsTheVideosAndPlaysOne()
        {
            using (GameRun run = new GameRun())
            {
                ServerKeeps(run, "Videos", "current", new DatabaseObject().Set("List", Array(
                    new DatabaseObject().Set("Id", "v1").Set("Url", "https://video.example/v1")
                        .Set("ImageUrl", "https://video.example/v1.png").Set("ViewCount", 42L))));
                LogIn(run);
                run.Do("press MainLeftTopUI.OnPressVideoHandler", "wait 2");

                VideoComponentUI video = UIManager.Instance.GetComponentUI("VideoComponentUI", 0) as VideoComponentUI;
                // The title is built from the position (#1) and the seeded ViewCount (42).
                Assert.Equal("#1   42 views", video.Title.text);
                run.Do("press VideoComponentUI.OnPressOpenVideoHandler");
                // Opening the video hands its Url to the device web view.
                Assert.Equal("https://video.example/v1", Device.WebView.Url);
            }
        }

        [Fact]
        public void TheFriendsScreenOffersTheInviteReward()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressFriendHandler", "wait 2");
                Assert.True(UIManager.Instance.ContainsUI("PopupFriendUI"));
                // The friends screen's text must contain the reward name in quotes.
                Assert.Contains("\"Golden Cue\"", Screen(run));
            }
        }

        [Fact]
        public void TheVipScreenShowsTheProgressWithinTheTier()
        {
            using (GameRun run = new GameRun())
            {
                // 30 VIP points: 20 past the tier at 10, of the 40 up to the tier at 50.
                ServerDataTests.Profile(run, Guest, new DatabaseObject().Set("NickName", "Guest").Set("Level", 1).Set("Vip", 30));
                LogIn(run);
                run.Do("press MainLeftTopUI.OnPressVIPHandler", "wait 2");
                Assert.Equal("20/40", (UIManager.Instance.GetUI("PopUpVIPUI") as PopUpVIPUI).nowExp.text);
            }
        }

        [Fact]
        public void TheFreeCoinsCountdownRunsInItsLastHour()
        {
            using (GameRun run = new GameRun())
            {
                // Free coins taken seven and a half hours ago: half an hour to the next.
                ServerKeeps(run, "PlayerCoinsAssets", Guest, new DatabaseObject().Set("Coins", 1000L).Set("Cash", 0)
                    .Set("Box", 0).Set("Score", 0).Set("SevenSignCount", 0).Set("FreeTime", DateTime.Now.AddHours(-7.5)));
                LogIn(run);
                // The next free coins come 8 hours after the last claim. 8 h − 7.5 h leaves 30
                // minutes, and the seconds spent logging in make the timer read 00:29:xx.
                Assert.StartsWith("00:29:", (UIManager.Instance.GetUI("MainLeftTopUI") as MainLeftTopUI).FreeCoinsTimer.text);
            }
        }

        [Fact]
        public void TheFreeCoinsScreenShowsTheCoinsEarnedSinceTheLastClaim()
        {
            using (GameRun run = new GameRun())
            {
                // A build of a channel that shows native ads (on the plain channel the ads
                // manager has no ad object for the free coins screen).
                DataManager.Instance.VersionConf.ChannelID = ChannelType.Android8ball;
                LogIn(run);
                run.Do("press MainLeftTopUI.OnPressFreeCoinsHandler", "wait 2");
                PopUpFreeCoinsUI ui = UIManager.Instance.GetUI("PopUpFreeCoinsUI") as PopUpFreeCoinsUI;
                Assert.NotNull(ui);
                // The expected value comes from the game's own elapsed time, capped at 480
                // minutes, at one coin per 10 minutes. For example, 95 minutes gives 9 and
                // anything from 480 minutes up gives 48.
                int minutes = (int)Math.Min(480, TimeManager.Instance.GetFreeCoinsDeltaTime().TotalMinutes);
                Assert.Equal((minutes / 10).ToString(), ui.DesLable.text);
            }
        }
    }
}
