/*
 * Stores a level-up result in PopUpLevelUpUI's static fields after logging the new level.
 */
using UnityEngine;

namespace Protocol
{
    public class RltLevelUp : RltProtocolBase
    {
        private int level;
        private int cash;
        private int skillPoint;
        private int vipPoint;
        private int coins;

        public RltLevelUp()
        {

        }

        public int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }

        public int Cash
        {
            get
            {
                return cash;
            }

            set
            {
                cash = value;
            }
        }

        public int SkillPoint
        {
            get
            {
                return skillPoint;
            }

            set
            {
                skillPoint = value;
            }
        }

        public int VipPoint
        {
            get
            {
                return vipPoint;
            }

            set
            {
                vipPoint = value;
            }
        }

        public int Coins
        {
            get
            {
                return coins;
            }

            set
            {
                coins = value;
            }
        }

        public override void handler()
        {
            
            Debug.Log(level + "-----------------");
            // Level is overwritten, but skill points, VIP points, coins and cash are added with
            // +=, so two messages in a row leave the later level and the summed rewards: two
            // grants of 3 skill points raise SkillPoint by 6.
            PopUpLevelUpUI.Level = level;
            PopUpLevelUpUI.SkillPoint += skillPoint;
            PopUpLevelUpUI.VipPoint += vipPoint;
            PopUpLevelUpUI.Coins += coins;
            PopUpLevelUpUI.Cash += cash;
        }
    }
}
