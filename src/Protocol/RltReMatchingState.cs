/*
 * Updates the rematch area of BattleEndUI from the server's rematch state; every state is ignored
 * when that screen is not open.
 */
using UnityEngine;

namespace Protocol
{
    public class RltReMatchingState : RltProtocolBase
    {
        private int state;

        public RltReMatchingState()
        {
        }

        public int State
        {
            get
            {
                return state;
            }

            set
            {
                state = value;
            }
        }

        public override void handler()
        {
            Debug.Log(state);
            // States 0 and 3 show the waiting panel with languageConfigure entry 714 and false,
            // and state 1 shows it with entry 715 and true. State 2 hides the panel and sets the
            // label to entry 716. State 4 and any unlisted value do nothing.
            switch (state)
            {
                case 0:
                    if (UIManager.Instance.ContainsUI("BattleEndUI"))
                    {
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).SetWaitReMatchUIShow(JsonManager.Instance.languageConfigure[714], false);
                    }
                    break;
                case 1:
                    if (UIManager.Instance.ContainsUI("BattleEndUI"))
                    {
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).SetWaitReMatchUIShow(JsonManager.Instance.languageConfigure[715], true);
                    }
                    break;
                case 2:
                    if (UIManager.Instance.ContainsUI("BattleEndUI"))
                    {
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).WaitRematch.SetActive(false);
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).RematchLabel.text = JsonManager.Instance.languageConfigure[716];
                    }
                    break;
                // State 3 also resets the label to entry 713 before showing the waiting panel.
                case 3:
                    if (UIManager.Instance.ContainsUI("BattleEndUI"))
                    {
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).RematchLabel.text = JsonManager.Instance.languageConfigure[713];
                        (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).SetWaitReMatchUIShow(JsonManager.Instance.languageConfigure[714], false);
                    }
                    break;
                case 4:
                    
                    break;
            }

        }
    }
}
