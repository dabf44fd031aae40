using System;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The scenes of the game: each scene's root components, and the serialized settings that
    /// the scene would hold on them.
    /// </summary>
    public static class SceneTable
    {
        public static void Install()
        {
            Engine.Scenes["GameStart"] = new Type[] { typeof(UIManager), typeof(PlayerIOBlackJackRoomSessionManager) };
            Engine.Configure = Configure;
        }

        static void Configure(Component root)
        {
            UIManager ui = root as UIManager;
            if (ui != null)
            {
                // The anchors place themselves at the screen's corners.
                ui.LeftTop.gameObject.AddComponent<LeftTopNode>();
                ui.LeftBottom.gameObject.AddComponent<LeftBottomNode>();
                ui.RightTop.gameObject.AddComponent<RightTopNode>();
                ui.RightBottom.gameObject.AddComponent<RightBottomNode>();
                ui.Center3D.gameObject.AddComponent<Center3DNode>();
            }
        }

        /// <summary>Starts an empty world whose saved data lives under dataPath, and loads GameStart.</summary>
        public static void Start(string dataPath)
        {
            Engine.Reset(dataPath);
            Install();
            Engine.LoadNow("GameStart");
        }
    }
}
