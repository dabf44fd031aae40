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
            Engine.Scenes["GameStart"] = new Type[] { typeof(UIManager), typeof(PlayerIOServerSessionManager), typeof(PlayerIODataBaseServerSessionManager), typeof(PlayerIORoomSessionManager), typeof(PlayerIOMatchRoomSessionManager), typeof(PlayerIOBlackJackRoomSessionManager), typeof(FacebookHandler) };
            // The match scenes: 8 ball and 9 ball on PhysicsTest, snooker, side pocket.
            Engine.Scenes["PhysicsTest"] = new Type[] { typeof(TableController) };
            Engine.Scenes["Snooker"] = new Type[] { typeof(TableController) };
            Engine.Scenes["SideScene"] = new Type[] { typeof(TableController) };
            Engine.Scenes["Test"] = TwentyEightScene.Roots;
            Engine.Configure = Configure;
        }

        static void Configure(Component root)
        {
            // The session managers and the Facebook handler sit on objects the scene keeps across
            // loads: the first of each stays, and the copies a later GameStart builds step aside.
            if (root is PlayerIOServerSessionManager || root is PlayerIODataBaseServerSessionManager || root is PlayerIORoomSessionManager
                || root is PlayerIOMatchRoomSessionManager || root is FacebookHandler)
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
            }
            PlayerIOServerSessionManager server = root as PlayerIOServerSessionManager;
            if (server != null)
            {
                // Nothing leaves the process: the PlayerIO service runs in it.
                server.GameID = "pool";
                server.ConnectionID = "public";
                server.IP = "127.0.0.1";
                server.Port = 8184;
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
