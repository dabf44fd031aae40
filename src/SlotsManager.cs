/*
 * Runs a three-reel slot machine for each bet size. Each spin uses stored win and loss counters to
 * pick one of six weight tables, draws a payout tier from that table, and encodes matching reel
 * symbols as one base-16 number. The payout is the bet times the tier's odds, or a share of a
 * time-driven pool for the top two tiers. Getweight must load the tables before any spin, and
 * readData refreshes the odds on every spin. Counters are kept in PlayerPrefs keyed by name, bet
 * and server ID, while table choice and pool mode are held in memory for each bet size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using PlayerIOClient;
using System.Linq;
public class SlotsManager
{
    private static SlotsManager _instance;
    /// <summary>
    /// Created on first access and shared from then on; no other code path assigns _instance.
    /// </summary>
    public static SlotsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SlotsManager();
            }
            return _instance;
        }
    }
    int usedCoins;
    int winCoins;
    int loseCoins;
    /// <summary>
    /// Index 0–5 into rate: tables 0–2 are normal play and 3–5 are the same roles in pool mode.
    /// </summary>
    int UseWhichOne;
    long my_time_day;
    bool slotPoolmark;
    /// <summary>
    /// Number of symbols per reel and the base used to pack three reels into one int, so symbols
    /// are 0–15.
    /// </summary>
    int pictureNum = 16;
    public int resultNumc;
    public int resultNumb;
    public int resultNuma;
    public int addCoinsThis = 0;
    int firstPlaythisGame = 0;
    int lastusewhichone = 0;
    int lastA;
    List<SlotsConfigure> slotsConfigure = new List<SlotsConfigure>();
    float[][] rate = new float[6][];
    float[][] weight = new float[6][];
    DateTime SlotStartTime = new DateTime(2017, 7, 1);
    int fivelose = 0;
    public float[] odds = new float[12];
    /// <summary>
    /// Payout tier drawn on the last spin. StartSlot compares it with 11, the no-win tier, before
    /// the next draw, so the starting value counts as a win.
    /// </summary>
    public int m = 100000;
    int lastCathectic = 0;
    /// <summary>
    /// Scales usedCoins when computing win_control, so returning 90% of what was bet gives a ratio
    /// of 1.
    /// </summary>
    float shui = 0.9f;
    /// <summary>
    /// Pool mode per bet size, indexed by digit count minus 2: 50→0, 500→1, 5000→2, 50000→3.
    /// </summary>
    bool[] slotPoolMarkAll = new bool[4];
    int[] lastUseWhichOneAll = new int[4];
    public void readData()
    {
        slotsConfigure = JsonManager.Instance.slotsConfigure;
        odds = slotsConfigure[0].odds.ToArray();
    }

    /// <summary>
    /// 开始转轮
    /// </summary>
    /// <param name="cathectic"></param>
    public void StartSlot(int cathectic)
    {
        // Running totals are read fresh on every spin and written back at the end, so they carry
        // over across sessions.
        usedCoins = PlayerPrefs.GetInt("usedCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 0);
        winCoins = PlayerPrefs.GetInt("wincoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 0);
        loseCoins = PlayerPrefs.GetInt("loseCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 0);
        firstPlaythisGame = PlayerPrefs.GetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 0);
        // Restores this bet size's table and pool mode from the per-bet arrays, because the single
        // fields may hold another bet's state.
        if (lastCathectic != cathectic)
        {
            slotPoolmark = slotPoolMarkAll[cathectic.ToString().Length - 2];
            lastusewhichone = lastUseWhichOneAll[cathectic.ToString().Length - 2];
            UseWhichOne = lastusewhichone;
        }

        // The first 20 spins at a bet size always use table 2. Buying coins or a zero default puts
        // the counter back into this range.
        if (firstPlaythisGame < 20)
        {
            UseWhichOne = 2;
            firstPlaythisGame++;
            PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, firstPlaythisGame);
        }
        else
        {
            // The 1000–1019 range is entered after the usedCoins reset below and forces 20 spins
            // on table 0.
            if (firstPlaythisGame >= 1000 && firstPlaythisGame < 1020)
            {
                UseWhichOne = 0;
                firstPlaythisGame++;
                PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, firstPlaythisGame);
            }
            else
            {

                // Ratio of coins won to 90% of coins bet. Example: 450 won over 1000 bet gives
                // 450/900 = 0.5, below 0.8.
                float win_control = winCoins * 1f / (usedCoins * shui);

                if (slotPoolmark == false)
                {
                    // While the counter is 10000 or more and the previous spin lost (m == 11), the
                    // table stays as it is. The first non-losing spin then drops through to the
                    // 1020 branch.
                    if (firstPlaythisGame >= 10000 && m == 11)
                    {
                        PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, ++firstPlaythisGame);
                    }
                    else
                    {
                        // Written before the checks below, which can raise it to 10000 to hold the
                        // chosen table through later losing spins.
                        PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 1020);
                        // Tables shift by hysteresis from the previous one: 0 goes to 1 above 1.1
                        // or to 2 below 0.8, 1 goes to 2 below 0.95, and 2 goes back to 1 above
                        // 0.95.
                        if (lastusewhichone == 0)
                        {
                            if (win_control > 1.1f)
                            {
                                UseWhichOne = 1;
                            }
                            else
                            {
                                if (win_control < 0.8)
                                {
                                    UseWhichOne = 2;
                                    PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                                }
                            }
                        }
                        else
                        {
                            if (lastusewhichone == 1)
                            {
                                if (win_control < 0.95f)
                                {
                                    UseWhichOne = 2;
                                    PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                                }
                            }
                            else
                            {
                                if (lastusewhichone == 2)
                                {
                                    if (win_control > 0.95f)
                                    {
                                        UseWhichOne = 1;
                                    }
                                }
                            }
                        }

                        // fivelose is updated in IntChangeToOne, so five losing spins in a row
                        // force table 2 on the spin after the fifth.
                        if (fivelose == 5)
                        {
                            UseWhichOne = 2;
                            fivelose = 0;
                            PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                        }
                    }
                }
                else
                {
                    // Same flow as the normal branch, using tables 3, 4 and 5 in place of 0, 1 and
                    // 2.
                    if (firstPlaythisGame >= 10000 && m == 11)
                    {
                        PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, ++firstPlaythisGame);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 1020);
                        if (lastusewhichone == 3)
                        {

                            if (win_control > 1.1f)
                            {
                                UseWhichOne = 4;
                            }
                            else
                            {
                                if (win_control < 0.8)
                                {
                                    UseWhichOne = 5;
                                    PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                                }
                            }
                        }
                        else
                        {
                            if (lastusewhichone == 4)
                            {
                                if (win_control < 0.95f)
                                {
                                    UseWhichOne = 5;
                                    PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                                }
                            }
                            else
                            {
                                if (lastusewhichone == 5)
                                {
                                    if (win_control > 0.95f)
                                    {
                                        UseWhichOne = 4;
                                    }
                                }
                            }
                        }

                        if (fivelose == 5)
                        {
                            UseWhichOne = 5;
                            fivelose = 0;
                            PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 10000);
                        }
                    }
                }

                // loseCoins is the net of payouts minus bets, so -loseCoins is the player's net
                // loss. Pool mode needs that loss to exceed the current pool.
                if (!slotPoolmark && -loseCoins > Pool(cathectic, TimeManager.Instance.ServerTime))
                {
                    // The pool is a ramp that falls back to its base when it wraps, so the value
                    // 10 minutes ahead drops below 40% only inside the last ~600 seconds before a
                    // wrap.
                    if (0.4f * Pool(cathectic, TimeManager.Instance.ServerTime) > Pool(cathectic, TimeManager.Instance.ServerTime.AddMinutes(10)))
                    {
                        slotPoolmark = true;
                        slotPoolMarkAll[cathectic.ToString().Length - 2] = true;
                        // Moves the chosen table into its pool-mode twin.
                        UseWhichOne += 3;
                    }
                }
                else if (slotPoolmark == true)
                {
                    // Pool mode ends once the pool 10 minutes ahead is no longer below 40% of now,
                    // which is after the wrap has passed.
                    if (0.4f * Pool(cathectic, TimeManager.Instance.ServerTime) < Pool(cathectic, TimeManager.Instance.ServerTime.AddMinutes(10)))
                    {
                        if (UseWhichOne >= 3)
                        {
                            UseWhichOne -= 3;
                        }
                        slotPoolMarkAll[cathectic.ToString().Length - 2] = false;
                        slotPoolmark = false;
                    }
                }
            }
        }
        lastusewhichone = UseWhichOne;
        // Stores the choice for this bet size so a later spin at a different bet restores its own
        // table.
        lastUseWhichOneAll[cathectic.ToString().Length - 2] = UseWhichOne;
        readData();
        // rate rows are null until Getweight has run and all zero until its load callback fills
        // them. With all zeros, GotoResult returns 11.
        m = GotoResult(rate[UseWhichOne]);
        // res packs reels as a*256 + b*16 + c. Example: tier 1 gives sss(8) = 2184, which decodes
        // below to c = 8, b = 136 % 16 = 8, a = 8.
        int res = IntChangeToOne(m);
        resultNumc = res % pictureNum;
        resultNumb = (res / pictureNum) % pictureNum;
        resultNuma = res / (pictureNum * pictureNum);
        if (m < 2)
        {
            // Tiers 0 and 1 pay a fraction of the current pool, not a multiple of the bet.
            addCoinsThis = (int)(odds[m] * PoolUseServerTime(cathectic));
        }
        else
        {
            addCoinsThis = (int)((int)cathectic * odds[m]);
        }
        // Every tier except 11 counts as a win for analytics and the popup's static win counter.
        if (m != 11)
        {
            AnalyticsManager.Instance.CustomEvent("Slot", "slot_win_number",
                                              "all",
                                              (int)(odds[m] * (int)cathectic));
            PopUpSlotMachineUI.win_number++;
        }
        // Once more than 200 bets' worth has been wagered, used and won reset to 1 and the counter
        // to 1000, which starts a 20-spin run on table 0. loseCoins keeps accumulating.
        if (PlayerPrefs.GetInt("usedCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 0) > 200 * cathectic)
        {
            PlayerPrefs.SetInt("usedCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 1);
            PlayerPrefs.SetInt("wincoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 1);
            PlayerPrefs.SetInt("firstPlaythisGame" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, 1000);
            PlayerPrefs.SetInt("loseCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, loseCoins - (int)cathectic + addCoinsThis);
        }
        else
        {
            PlayerPrefs.SetInt("usedCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, (usedCoins + cathectic));
            PlayerPrefs.SetInt("wincoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, (winCoins + addCoinsThis));
            PlayerPrefs.SetInt("loseCoins" + cathectic + PlayerDataManager.Instance.currRoledata.serverID, loseCoins - (int)cathectic + addCoinsThis);
        }
    }

    public void WhenIbuyCoins(string productID)
    {
        // Any product ID containing "coin_" sets the counter to 0 for the four bet sizes, so each
        // one restarts its 20 spins on table 2.
        if (productID.Contains("coin_"))
        {
            PlayerPrefs.SetInt("firstPlaythisGame" + 50 + PlayerDataManager.Instance.currRoledata.serverID, 0);
            PlayerPrefs.SetInt("firstPlaythisGame" + 500 + PlayerDataManager.Instance.currRoledata.serverID, 0);
            PlayerPrefs.SetInt("firstPlaythisGame" + 5000 + PlayerDataManager.Instance.currRoledata.serverID, 0);
            PlayerPrefs.SetInt("firstPlaythisGame" + 50000 + PlayerDataManager.Instance.currRoledata.serverID, 0);
        }

    }
    /// <summary>
    /// Reallocates all six rows at once, so spins run before the load callback returns see zero
    /// rates and always lose.
    /// </summary>
    public void Getweight()
    {
        float[] sum = new float[6];
        for (int k = 0; k < 6; k++)
        {
            sum[k] = 0;
            rate[k] = new float[12];
            weight[k] = new float[12];
        }
        // Arrays "1" to "6" hold integer weights for tables 0 to 5. Each array is divided by its
        // own sum, so every row of rate sums to 1.
        DataManager.Instance.Client.BigDB.Load("MixConfigure", "slot", (DatabaseObject result) =>
        {
            var a1 = result.GetArray("1");
            var a2 = result.GetArray("2");
            var a3 = result.GetArray("3");
            var a4 = result.GetArray("4");
            var a5 = result.GetArray("5");
            var a6 = result.GetArray("6");
            // a1's length drives all six arrays, so each must have at least that many entries and
            // at most 12.
            for (int i = 0; i < a1.Count; i++)
            {
                weight[0][i] = 1f * a1.GetInt(i);
                weight[1][i] = 1f * a2.GetInt(i);
                weight[2][i] = 1f * a3.GetInt(i);
                weight[3][i] = 1f * a4.GetInt(i);
                weight[4][i] = 1f * a5.GetInt(i);
                weight[5][i] = 1f * a6.GetInt(i);
                sum[0] += weight[0][i];
                sum[1] += weight[1][i];
                sum[2] += weight[2][i];
                sum[3] += weight[3][i];
                sum[4] += weight[4][i];
                sum[5] += weight[5][i];
            }
            for (int i = 0; i < 6; i++)
            {
                for (int j = 0; j < 12; j++)
                {
                    rate[i][j] = weight[i][j] / sum[i];
                }
            }
        }, (PlayerIOError value) =>
        {
            // On a load error it calls itself again, which reallocates the rows and issues a new
            // load.
            Getweight();
        });
    }
    /// <summary>
    /// 根据权重获得档位
    /// </summary>
    /// <returns></returns>
    int GotoResult(float[] rate)
    {
        // Integer in 0–9999, compared against the running sum scaled by 10000.
        int random = UnityEngine.Random.Range(0, 10000);
        float sum = 0;
        // Sums from the last tier down, so tier 11 takes the bottom of the range. Example:
        // rate[11] = 0.6, rate[10] = 0.2 and random 7000 fails at 6000 and returns 10 at 8000.
        for (int i = rate.Length - 1; i >= 0; i--)
        {
            sum += rate[i];
            if (random < sum * 10000)
            {
                return i;
            }
        }

        // Reached when the rates sum to less than the random draw, for example when all are zero
        // or after rounding.
        return rate.Length - 1;
    }
    /// <summary>
    /// 将m转换为对应的
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    int IntChangeToOne(int a)
    {
        // Counts consecutive results above 10 and resets on any win; StartSlot reads this count on
        // the next spin.
        if (a > 10)
        {
            fivelose++;
        }
        else
        {
            fivelose = 0;
        }
        // Tiers 0–5 are triples of symbols 0, 8, 7, 10, 6 and 1. Tier 6 is a triple of any other
        // symbol. Tiers 7–9 contain symbol 0, tier 10 is a pair, and the rest are no-win layouts.
        switch (a)
        {
            case 0:
                return sss(0);
            case 1:
                return sss(8);
            case 2:
                return sss(7);
            case 3:
                return sss(10);
            case 4:
                return sss(6);
            case 5:
                return sss(1);
            case 6:
                return ggg();
            case 7:
                return lianggedawang();
            case 8:
                return yigedawangliangxiangtong();
            case 9:
                return yigedawang();
            case 10:
                return lianggexiangtong();
            default:
                return WhenIDonotWin();
        }
    }

    /// <summary>
    /// 什么都不中
    /// </summary>
    /// <returns></returns>
    int WhenIDonotWin()
    {


        // Range with int bounds excludes the upper bound, so every draw is 1–15 and symbol 0 never
        // appears.
        int ForthNum = UnityEngine.Random.Range(1, pictureNum);
        int FifthNum = UnityEngine.Random.Range(1, pictureNum);
        int SixNum = UnityEngine.Random.Range(1, pictureNum);
        // Only the first two symbols are redrawn. The loop ends when all three differ, and SixNum
        // keeps its first value.
        while (ForthNum == FifthNum || ForthNum == SixNum || FifthNum == SixNum)
        {
            ForthNum = UnityEngine.Random.Range(1, pictureNum);
            FifthNum = UnityEngine.Random.Range(1, pictureNum);
        }
        return ForthNum * pictureNum * pictureNum + FifthNum * pictureNum + SixNum;
    }

    int sss(int a)
    {
        // Places the same symbol on all three reels, for example 7 gives 7*256 + 7*16 + 7 = 1911.
        return a * pictureNum * pictureNum + a * pictureNum + a;
    }

    int lianggexiangtong()
    {
        // Picks which of the three positions holds the odd symbol; Num1 fills the other two.
        int random = UnityEngine.Random.Range(0, 3);
        int Num1 = UnityEngine.Random.Range(1, pictureNum);
        int Num2 = UnityEngine.Random.Range(1, pictureNum);
        while (Num1 == Num2)
        {
            Num1 = UnityEngine.Random.Range(1, pictureNum);
        }
        if (random == 0)
        {
            return Num1 * pictureNum * pictureNum + Num2 * pictureNum + Num1;
        }
        else if (random == 1)
        {
            return Num1 * pictureNum * pictureNum + Num1 * pictureNum + Num2;
        }
        else
        {
            return Num2 * pictureNum * pictureNum + Num1 * pictureNum + Num1;
        }
    }

    int yigedawang()
    {
        int random = UnityEngine.Random.Range(0, 3);
        int Num1 = UnityEngine.Random.Range(1, pictureNum);
        int Num2 = UnityEngine.Random.Range(1, pictureNum);
        while (Num1 == Num2)
        {
            Num1 = UnityEngine.Random.Range(1, pictureNum);
        }
        if (random == 0)
        {
            // Symbol 0 sits on one reel, chosen by random. Case 1 leaves the top digit 0 and case
            // 2 leaves the middle digit 0.
            return Num1 * pictureNum * pictureNum + Num2 * pictureNum + 0;
        }
        else if (random == 1)
        {
            return Num1 * pictureNum + Num2;
        }
        else
        {
            return Num1 * pictureNum * pictureNum + Num2;
        }
    }

    int yigedawangliangxiangtong()
    {
        // Two reels share Num1 and the remaining one, chosen by random, is symbol 0.
        int random = UnityEngine.Random.Range(0, 3);
        int Num1 = UnityEngine.Random.Range(1, pictureNum);
        if (random == 0)
        {
            return Num1 * pictureNum * pictureNum + Num1 * pictureNum;
        }
        else if (random == 1)
        {
            return Num1 * pictureNum + Num1;
        }
        else
        {
            return Num1 * pictureNum * pictureNum + Num1;
        }
    }

    int lianggedawang()
    {
        // Num1 lands on one reel, chosen by random, and the other two are 0.
        int random = UnityEngine.Random.Range(0, 3);
        int Num1 = UnityEngine.Random.Range(1, pictureNum);
        if (random == 0)
        {
            return Num1 * pictureNum * pictureNum;
        }
        else if (random == 1)
        {
            return Num1 * pictureNum;
        }
        else
        {
            return Num1;
        }
    }

    int ggg()
    {
        int Num1 = UnityEngine.Random.Range(1, pictureNum);
        // Excludes the symbols that have their own triple tiers; symbol 0 is already excluded by
        // the range.
        while (Num1 == 10 || Num1 == 8 || Num1 == 7 || Num1 == 6 || Num1 == 1)
        {
            Num1 = UnityEngine.Random.Range(1, pictureNum);
        }
        return Num1 * pictureNum * pictureNum + Num1 * pictureNum + Num1;
    }

    public long Pool(int A,DateTime time_A)
    {
        // Seconds since the start date, shifted 6 hours later for each extra digit in the bet, so
        // the bet sizes wrap at different times.
        my_time_day = (long)((time_A - SlotStartTime.AddHours(6*(A.ToString().Length-2))).TotalSeconds);
        // Rises linearly from A*1000 to about A*11000 over each 90007 seconds, then wraps, with
        // about ±10*A of jitter. Example: A = 50 at 45000 s is about 45000*5.555 + 50000 ≈ 300000.
        return (long)(my_time_day % 90007 * (A * 10000f / 90007) + A * 1000 + 10 * A * Mathf.Sin(my_time_day * Mathf.Sin(my_time_day)));
    }
    public long PoolB(int A,DateTime time_A)
    {
        // Drops the milliseconds, and Lerp then moves between this second's and the next second's
        // value by the millisecond fraction, so the value changes smoothly within a second.
        var timeA = new System.DateTime(time_A.Year, time_A.Month, time_A.Day, time_A.Hour, time_A.Minute, time_A.Second);
        return (long)Mathf.Lerp(1f * Pool(A, timeA), 1f * Pool(A, timeA.AddSeconds(1)), time_A.Millisecond * 1f / 1000);
    }
    public long PoolUseServerTime(int A)
    {
        // Same formula as Pool, taking the time from TimeManager's server clock; it also
        // overwrites the shared my_time_day field.
        my_time_day = (long)((TimeManager.Instance.ServerTime - SlotStartTime.AddHours(6 * (A.ToString().Length - 2))).TotalSeconds);
        return (long)(my_time_day % 90007 * (A * 10000f / 90007) + A * 1000 + 10 * A * Mathf.Sin(my_time_day * Mathf.Sin(my_time_day)));
    }

}
