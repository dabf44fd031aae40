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
            ForgetSingletons();
            SceneTable.Start(DataPath);
            commands = new Commands(Output);
        }

        public void Do(params string[] lines)
        {
            foreach (string line in lines) commands.Execute(line);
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
