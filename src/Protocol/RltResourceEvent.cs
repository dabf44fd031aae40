/*
 * Forwards a server-reported resource change to analytics: a consume event when Consum is true, a
 * gain event otherwise, with the same asset type, amount, channel and item arguments.
 */
namespace Protocol
{
    public class RltResourceEvent : RltProtocolBase
    {
        private int assetType;
        /// <summary>
        /// Count is a float, so fractional amounts reach analytics unrounded.
        /// </summary>
        private float count;
        private string channelType;
        private string itemID;
        private bool consum;

        public RltResourceEvent()
        {
        }

        public int AssetType
        {
            get
            {
                return assetType;
            }

            set
            {
                assetType = value;
            }
        }

        public float Count
        {
            get
            {
                return count;
            }

            set
            {
                count = value;
            }
        }

        public string ChannelType
        {
            get
            {
                return channelType;
            }

            set
            {
                channelType = value;
            }
        }

        public string ItemID
        {
            get
            {
                return itemID;
            }

            set
            {
                itemID = value;
            }
        }

        public bool Consum
        {
            get
            {
                return consum;
            }

            set
            {
                consum = value;
            }
        }

        public override void handler()
        {
            // Exactly one event is sent per message; no client balance changes here.
            if (consum)
            {
                AnalyticsManager.Instance.ResourceConsumeEvent(assetType, count, channelType, itemID);
            }
            else
            {
                AnalyticsManager.Instance.ResourceGotEvent(assetType, count, channelType, itemID);
            }
        }
    }
}
