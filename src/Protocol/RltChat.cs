using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// A chat message of the other player (ReqChat).
    /// </summary>
    public class RltChat : RltProtocolBase
    {
        private int id;

        public RltChat()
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

        public override void handler()
        {
            // The other player's bubble; the sender showed its own when sending ReqChat.
            if (UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI"))
            {
                (UIManager.Instance.GetUI("GameSceneTopPlayerInfoUI") as GameSceneTopPlayerInfoUI).ShowChatMessage(false, id);
            }
        }
    }
}
