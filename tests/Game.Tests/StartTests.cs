using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartRunsTheFramesOfTheGamesComponents()
        {
            using (GameRun run = new GameRun())
            {
                Assert.Equal("GameStart", SceneManager.GetActiveScene().name);
                GameObject node = new GameObject("node");
                node.AddComponent<ResetPos>();
                node.transform.localPosition = new Vector3(0, 301, 0);
                run.Do("wait 0.1");
                Assert.Equal(-300f, node.transform.localPosition.y);
            }
        }
    }
}
