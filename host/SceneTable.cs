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
            Engine.Scenes["GameStart"] = new Type[] { typeof(UIManager), typeof(PlayerIOBlackJackRoomSessionManager), typeof(FacebookHandler), typeof(FindAllUILabel) };
            // The match scenes: 8 ball and 9 ball on PhysicsTest, snooker, side pocket.
            Engine.Scenes["PhysicsTest"] = new Type[] { typeof(TableController) };
            Engine.Scenes["Snooker"] = new Type[] { typeof(TableController) };
            Engine.Scenes["SideScene"] = new Type[] { typeof(TableController) };
            Engine.Scenes["Test"] = TwentyEightScene.Roots;
            Engine.Configure = Configure;
        }

        static void Configure(Component root)
        {
            // The Facebook handler sits on an object the scene keeps across loads: the first stays,
            // and a copy a later GameStart builds leaves Instance to it.
            if (root is FacebookHandler)
            {
                UnityEngine.Object.DontDestroyOnLoad(root.gameObject);
            }
            TwentyEightScene.Configure(root);
            UIManager ui = root as UIManager;
            if (ui != null)
            {
                // The anchors place themselves at the screen's corners.
                ui.LeftTop.gameObject.AddComponent<LeftTopNode>();
                ui.LeftBottom.gameObject.AddComponent<LeftBottomNode>();
                ui.RightTop.gameObject.AddComponent<RightTopNode>();
                ui.RightBottom.gameObject.AddComponent<RightBottomNode>();
                ui.Center3D.gameObject.AddComponent<Center3DNode>();
                // The PlayerIO session managers sit on the UIManager's object, so they live across
                // scenes as it does; a copy from GameStart loaded again leaves the first in place.
                PlayerIOServerSessionManager server = ui.gameObject.AddComponent<PlayerIOServerSessionManager>();
                // Nothing leaves the process: the PlayerIO service runs in it.
                server.GameID = "pool";
                server.ConnectionID = "public";
                server.IP = "127.0.0.1";
                server.Port = 8184;
                ui.gameObject.AddComponent<PlayerIODataBaseServerSessionManager>();
                ui.gameObject.AddComponent<PlayerIORoomSessionManager>();
                ui.gameObject.AddComponent<PlayerIOMatchRoomSessionManager>();
                // The billing listener sits there too, hearing the store in every scene.
                ui.gameObject.AddComponent<GoogleIABEventListener>();
            }
        }

        /// <summary>
        /// Starts an empty world whose saved data lives under dataPath, loads GameStart and runs
        /// its first frames, as a player's screen shows before any touch.
        /// </summary>
        public static void Start(string dataPath)
        {
            Engine.Reset(dataPath);
            Install();
            Engine.LoadNow("GameStart");
            Engine.Run(0.1f);
        }
    }
}
