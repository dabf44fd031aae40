using Protocol;

/// <summary>
/// The player's requests to the server's "MyRoom": each call sends its request through the MyRoom
/// connection, and the *InClient calls change the client's own copy of the player's data.
/// </summary>
public class ClientMyRoom
{
    void Send(ReqProtocolBase req)
    {
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(req);
    }

    /// <summary>
    /// Adds the coins and cash to the player's copy.
    /// </summary>
    public void ChangeCoinsCashInClient(long coins, int cash)
    {
        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins += coins;
        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash += cash;
    }

    /// <summary>
    /// Adds the experience to the player's copy; a new level comes from the server.
    /// </summary>
    public void ChangeExpInClient(long exp)
    {
        PlayerDataManager.Instance.currRoledata.userbase.Exp += exp;
    }

    public void OpenBox()
    {
        Send(new ReqOpenBox());
    }

    public void PlayWithAIResult(string winnerID)
    {
        Send(new SyncPlayWithAIResult(winnerID));
    }

    public void ReqBindProfile(string uid)
    {
        Send(new Protocol.ReqBindProfile(uid));
    }

    /// <summary>
    /// Buys the treasure item at this index of the treasure shop for its price in cash.
    /// </summary>
    public void ReqBuy(int itemId)
    {
        Send(new Protocol.ReqBuy(itemId, JsonManager.Instance.shopTreasureConfigure[itemId].Price));
    }

    public void ReqBuyCue(int cueID)
    {
        Send(new Protocol.ReqBuyCue(cueID));
    }

    public void ReqChangeCue(int cueID)
    {
        Send(new Protocol.ReqChangeCue(cueID));
    }

    public void ReqGetActivitySevenSignReward(string data)
    {
        Send(new Protocol.ReqGetActivitySevenSignReward(data));
    }

    public void ReqGetConditionActivityReward(int id, int index)
    {
        Send(new Protocol.ReqGetConditionActivityReward(id, index));
    }

    public void ReqGetFreeCoins()
    {
        Send(new Protocol.ReqGetFreeCoins());
    }

    public void ReqGetTurntableReward(string data)
    {
        Send(new Protocol.ReqGetTurntableReward(data));
    }

    public void ReqPurchaseProduct(int channel, string productID)
    {
        Send(new Protocol.ReqPurchaseProduct(channel, productID));
    }

    public void ReqRankReward(int rank, int week, int rankType)
    {
        Send(new Protocol.ReqRankReward(week, rank, rankType));
    }

    public void ReqReChargeCue(int cueIndex)
    {
        Send(new Protocol.ReqReChargeCue(cueIndex));
    }

    public void ReqUesCoins(long coins)
    {
        Send(new ReqUseCoins(coins));
    }

    public void ReqUseCash(long coins, int cash, int index)
    {
        Send(new Protocol.ReqUseCash(coins, cash, index));
    }

    public void ReqSetCountry(string country)
    {
        Send(new Protocol.ReqSetCountry(country));
    }

    public void SavePlayerNickName(string nickName, string iconUrl)
    {
        Send(new ReqSaveUserInfo(nickName, iconUrl));
    }

    /// <summary>
    /// A game against the AI tells the server that every ball has stopped; without the MyRoom
    /// connection the game goes on by itself.
    /// </summary>
    public void SyncAllIsSleepingHandler()
    {
        if (PlayerIODataBaseServerSessionManager.Instance.Connected)
        {
            Send(new SyncAllIsSleeping());
        }
    }

    public void SyncInHole(int ballID, int holeID)
    {
        if (PlayerIODataBaseServerSessionManager.Instance.Connected)
        {
            Send(new Protocol.SyncInHole(holeID, ballID));
        }
    }

    /// <summary>
    /// A shot in a game against the AI: the server counts it as the player's.
    /// </summary>
    public void SyncShotBall()
    {
        if (PlayerIODataBaseServerSessionManager.Instance.Connected)
        {
            Send(new SyncShotBallAI(false));
        }
    }
}
