using System;
using System.IO;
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
            SceneTable.Start(DataPath);
            commands = new Commands(Output);
        }

        public void Do(params string[] lines)
        {
            foreach (string line in lines) commands.Execute(line);
        }

        public void Dispose()
        {
            Engine.Reset(DataPath);
            Directory.Delete(DataPath, true);
        }
    }
}
