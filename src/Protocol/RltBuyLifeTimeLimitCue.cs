/*
 * Turns a time-limited cue purchase into a CueAsset. An id of -1 is logged and dropped. Any other
 * id becomes a cue whose got time is parsed from text and whose lifetime is Minutes; it is added
 * to the player's cues and handed to NewTimeLimitCue. The coin balance is then reloaded with no
 * callback.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The time-limited cue bought with ReqBuyLifeTimeLimitCue, or an id of -1 when it could not be bought.
    /// </summary>
    public class RltBuyLifeTimeLimitCue : RltProtocolBase
    {
        private int id;
        private int minutes;
        private string gotTime;

        public RltBuyLifeTimeLimitCue()
        {
        }

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public int Minutes
        {
            get
            {
                return minutes;
            }

            set
            {
                minutes = value;
            }
        }

        public string GotTime
        {
            get
            {
                return gotTime;
            }

            set
            {
                gotTime = value;
            }
        }

        public override void handler()
        {
            if (id == -1)
            {
                LogHelper.Instance.Log("BuyLifeTimeLimitCue failed");
                return;
            }
            CueAsset cue = new CueAsset();
            cue.Id = id;
            cue.UsedTimes = 0;
            // DateTime.Parse reads gotTime in the current culture and throws on null or on text it
            // cannot read, so a malformed time stops the handler before the cue is added to the
            // player's list.
            cue.GotTime = System.DateTime.Parse(gotTime);
            cue.LifeTime = minutes;
            PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Add(cue);
            NewTimeLimitCue.Instance.WhenBuyCue(cue);
            // The price was taken on the server.
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, null, null);
        }
    }
}
