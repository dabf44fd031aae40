/*
 * Carries the player's world and country rank from the server; the handler takes no action, so the
 * values are reachable only through the properties.
 */
using UnityEngine;

namespace Protocol
{
    public class RltRankToAnother : RltProtocolBase
    {
        private int worldRank;
        private int countryRank;
        public RltRankToAnother()
        {

        }

        public int WorldRank
        {
            get
            {
                return worldRank;
            }

            set
            {
                worldRank = value;
            }
        }

        public int CountryRank
        {
            get
            {
                return countryRank;
            }

            set
            {
                countryRank = value;
            }
        }

        /// <summary>
        /// Empty, so receiving this message changes nothing.
        /// </summary>
        public override void handler()
        {

        }
    }
}
