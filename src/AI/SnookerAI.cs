using System.Collections;

namespace AI
{
    /// <summary>The AI of snooker; asked a fourth time to play again after its foul, it leaves the game.</summary>
    public class SnookerAI : AIBase
    {
        protected override IEnumerator LogicUpdate()
        {
            if (SnookerClientServer.Instance.countReqGiveShot == 4)
            {
                yield return WaitForSecond_20;
                SnookerClientServer.Instance.AILeaveRoom();
                yield break;
            }
            yield return base.LogicUpdate();
        }
    }
}
