/*
 * Carries a server ID and a skill index, set by constructor or properties; the index is exposed as
 * SkillType, and the handler does nothing.
 */
namespace Protocol
{
    public class RltShowTeckSkillOnTips : RltProtocolBase
    {
        string serverID;
        int skillIndex;
        public RltShowTeckSkillOnTips()
        {
        }

        /// <summary>
        /// The two-argument constructor fills both fields at once; the empty one leaves them for
        /// the setters.
        /// </summary>
        public RltShowTeckSkillOnTips(string serverID, int skillIndex)
        {
            this.serverID = serverID;
            this.skillIndex = skillIndex;
        }

        public string ServerID
        {
            get
            {
                return serverID;
            }

            set
            {
                serverID = value;
            }
        }

        public int SkillType
        {
            get
            {
                return skillIndex;
            }

            set
            {
                skillIndex = value;
            }
        }

        public override void handler()
        {

        }
    }
}
