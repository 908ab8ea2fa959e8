using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Game
{
    public class FruitCatcherTests
    {
        static FruitCatcherScene Start()
        {
            EngineHost.Reset();
            EngineHost.IsEditor = true;
            var scene = FruitCatcherScene.Build();
            EngineHost.Step();
            return scene;
        }

        static GameObject[] Fruits() => GameObject.FindGameObjectsWithTag("MinigameFruit");

        static GameObject Drop(FruitCatcherScene scene, int prefab)
        {
            var fruit = Object.Instantiate(scene.Spawner.fruitPrefabs[prefab].gameObject);
            fruit.transform.position = new Vector3(0.0f, -1.5f, 0.0f);
            EngineHost.Run(3);
            return fruit;
        }

        [Fact]
        public void FruitsSpawnAfterTheirDelaysOnAlternatingSidesAndADropCostsALife()
        {
            var scene = Start();
            float start = Time.time;
            var seen = new HashSet<GameObject>();
            var spawned = new List<(string name, float time, float x)>();
            while (spawned.Count < 3 && EngineHost.RunUntil(() => Fruits().Any(f => !seen.Contains(f)), 60))
            {
                var fruit = Fruits().First(f => seen.Add(f));
                spawned.Add((fruit.name, Time.time - start, fruit.transform.position.x));
            }

            Assert.Equal(new[] { "Apple(Clone)", "Banana(Clone)", "Bomb(Clone)" }, spawned.Select(s => s.name));
            Assert.Equal(new[] { 0.5f, 1.0f, 1.5f }, spawned.Select(s => s.time), new Near(0.02f));
            Assert.All(spawned, s => Assert.InRange(s.x, -2.0f, 4.0f));
            for (int i = 1; i < 3; i++)
                Assert.True(spawned[i - 1].x < 1.0f ? spawned[i].x >= spawned[i - 1].x + 1.5f : spawned[i].x <= spawned[i - 1].x - 1.5f);

            Assert.True(EngineHost.RunUntil(() => scene.Controller.CurrentLife < 3, 120));
            Assert.Equal(2, scene.Controller.uiController.Life);
            Assert.Equal(new[] { "MG2_DropFruit" }, scene.Controller.SceneSoundPlayer.PlayedClips);
            Assert.DoesNotContain(Fruits(), f => f.name == "Apple(Clone)");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void OnlyANonBombDroppedDuringPlayCostsALife()
        {
            var scene = Start();
            var bomb = Drop(scene, 2);
            Assert.False(bomb);
            Assert.Equal(3, scene.Controller.CurrentLife);

            scene.Controller.CurrentLife = 0;
            EngineHost.Step();
            Assert.Equal(FruitCatcherController.eGameState.GameOver, scene.Controller.GetState());
            Assert.False(Drop(scene, 0));
            Assert.Equal(0, scene.Controller.CurrentLife);
            Assert.Empty(scene.Controller.SceneSoundPlayer.PlayedClips);
        }

        [Fact]
        public void StopSpawKeepsTheRemainingDelaysAndRemovesTheFruits()
        {
            var scene = Start();
            EngineHost.RunSeconds(0.6f);
            Assert.Single(Fruits());

            scene.Spawner.StopSpaw();
            EngineHost.Step();
            Assert.Empty(Fruits());

            scene.Spawner.SpawFruits();
            EngineHost.RunSeconds(0.3f);
            Assert.DoesNotContain(Fruits(), f => f.name == "Banana(Clone)");
            EngineHost.RunSeconds(0.15f);
            Assert.Contains(Fruits(), f => f.name == "Banana(Clone)");
        }

        [Fact]
        public void ADragMovesThePetInsideTheDragPlaneAndTurnsIt()
        {
            var scene = Start();
            EngineHost.RunSeconds(0.2f);
            var head = scene.Pet.VisualManager.DoumiModel.HeadTopPoint;
            Assert.True(Vector3.Distance(head.position + new Vector3(0.0f, -0.05f, 0.0f), scene.Bucket.position) < 0.001f);
            var pet = scene.Pet.transform;

            EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(pet.position + new Vector3(0.0f, 0.5f, 0.0f));
            EngineHost.SetMouseButton(0, true);
            EngineHost.Step();
            EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(new Vector3(-6.0f, 3.0f, 0.0f));
            EngineHost.Run(60);
            Assert.Equal((-2.0f, 0.0f, 0.0f), (pet.position.x, pet.position.y, pet.position.z), new Near(0.01f));
            Assert.Equal(225.0f, pet.localEulerAngles.y, 0.01f);

            EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(new Vector3(2.0f, 0.0f, 0.0f));
            EngineHost.Run(60);
            Assert.Equal(2.0f, pet.position.x, 0.01f);
            Assert.Equal(135.0f, pet.localEulerAngles.y, 0.01f);
            Assert.True(Vector3.Distance(head.position + new Vector3(0.0f, -0.05f, 0.0f), scene.Bucket.position) < 0.001f);

            EngineHost.SetMouseButton(0, false);
            EngineHost.Step();
            Assert.Equal(180.0f, pet.localEulerAngles.y, 0.01f);
        }

        class Near : IEqualityComparer<float>, IEqualityComparer<(float, float, float)>
        {
            readonly float tolerance;
            public Near(float tolerance) => this.tolerance = tolerance;
            public bool Equals(float a, float b) => Mathf.Abs(a - b) <= tolerance;
            public bool Equals((float, float, float) a, (float, float, float) b) => Equals(a.Item1, b.Item1) && Equals(a.Item2, b.Item2) && Equals(a.Item3, b.Item3);
            public int GetHashCode(float value) => 0;
            public int GetHashCode((float, float, float) value) => 0;
        }
    }
}
