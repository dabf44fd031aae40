using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game as the host does, each test with its own saved data.</summary>
    public class GameRun : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();
        readonly Commands commands;

        public GameRun()
        {
            Start();
            commands = new Commands(Output);
        }

        /// <summary>Starts the game on this run's saved data, as a new process would.</summary>
        public void Start()
        {
            ForgetSingletons();
            SceneTable.Start(DataPath);
        }

        public void Do(params string[] lines)
        {
            foreach (string line in lines) commands.Execute(line);
        }

        /// <summary>From the login screen, fills in the register pop-up for the player Shark, does the
        /// lines given on the form, and registers.</summary>
        public void RegisterShark(params string[] onTheForm)
        {
            Do("wait 1", "press LoginUI.OnPressValdazoHandler", "wait 1",
                "press PopUpLoginUI.OnPressGoRegisterHandler", "wait 2",
                "input PopUpRegisterUI.NickNameInput Shark",
                "input PopUpRegisterUI.UserNameInput shark01",
                "input PopUpRegisterUI.PasswordInput secret",
                "input PopUpRegisterUI.EmailInput shark@example.com");
            Do(onTheForm);
            Do("press PopUpRegisterUI.OnPressRegisterHandler", "wait 5");
        }

        /// <summary>The game's lazily made singletons start anew, as in a new process.</summary>
        static void ForgetSingletons()
        {
            foreach (Type type in typeof(UIManager).Assembly.GetTypes())
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                    if (f.FieldType == type && (f.Name == "_instance" || f.Name == "instance")) f.SetValue(null, null);
        }

        public void Dispose()
        {
            Engine.Reset(DataPath);
            Directory.Delete(DataPath, true);
        }
    }
}
