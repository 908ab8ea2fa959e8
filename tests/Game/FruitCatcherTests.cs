/*
 * Plays the fruit-catcher minigame in a scene built by FruitCatcherScene and checks spawning,
 * lives, scoring, catch effects, stopping and dragging the pet. Start resets the host, sets editor
 * mode, builds the scene and runs one frame. Fruit clones spawner prefab 0, 1 or 2: apple, banana
 * or bomb, going by the order they spawn in. Drop places an object and runs three frames, then
 * returns it so an assertion can use Unity's bool conversion, which is false once the object is
 * destroyed.
 */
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

        static GameObject Fruit(FruitCatcherScene scene, int prefab) => Object.Instantiate(scene.Spawner.fruitPrefabs[prefab].gameObject);

        /// <summary>
        /// Drop position that puts an object on the recycler below the play area.
        /// </summary>
        static readonly Vector3 Recycler = new Vector3(0.0f, -1.5f, 0.0f);

        /// <summary>
        /// Half a unit above the bucket's position, where a dropped object is caught.
        /// </summary>
        static Vector3 InBucket(FruitCatcherScene scene) => scene.Bucket.position + new Vector3(0.0f, 0.5f, 0.0f);

        static GameObject Drop(GameObject fruit, Vector3 at)
        {
            fruit.transform.position = at;
            EngineHost.Run(3);
            return fruit;
        }

        [Fact]
        public void FruitsSpawnAfterTheirDelaysOnAlternatingSidesAndADropCostsALife()
        {
            var scene = Start();
            // The pet stands aside, so no fruit falls into the bucket.
            scene.PlayerRoot.position = new Vector3(-20.0f, 0.0f, 0.0f);
            float start = Time.time;
            var seen = new HashSet<GameObject>();
            var spawned = new List<(string name, float time, float x)>();
            // Waits up to 60 frames for each not-yet-seen fruit and stops after three. seen.Add
            // inside First both finds the new fruit and marks it as seen.
            while (spawned.Count < 3 && EngineHost.RunUntil(() => Fruits().Any(f => !seen.Contains(f)), 60))
            {
                var fruit = Fruits().First(f => seen.Add(f));
                spawned.Add((fruit.name, Time.time - start, fruit.transform.position.x));
            }

            Assert.Equal(new[] { "Apple(Clone)", "Banana(Clone)", "Bomb(Clone)" }, spawned.Select(s => s.name));
            // Apple, banana and bomb appear 0.5, 1.0 and 1.5 s after start, each within 0.02 s.
            Assert.Equal(new[] { 0.5f, 1.0f, 1.5f }, spawned.Select(s => s.time), new Near(0.02f));
            Assert.All(spawned, s => Assert.InRange(s.x, -2.0f, 4.0f));
            for (int i = 1; i < 3; i++)
                Assert.True(spawned[i - 1].x < 1.0f ? spawned[i].x >= spawned[i - 1].x + 1.5f : spawned[i].x <= spawned[i - 1].x - 1.5f);

            // With the pet aside, the apple reaches the recycler: lives drop from 3 to 2, the drop
            // sound plays once and the apple is removed.
            Assert.True(EngineHost.RunUntil(() => scene.Controller.CurrentLife < 3, 120));
            Assert.Equal("2", scene.Controller.uiController.lifeText.text);
            Assert.Equal(new[] { "MG2_DropFruit" }, scene.Controller.SceneSoundPlayer.audioSource.PlayedClips.Select(c => c.name));
            Assert.DoesNotContain(Fruits(), f => f.name == "Apple(Clone)");
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void OnlyANonBombDroppedDuringPlayCostsALifeAndEveryTaggedObjectIsDestroyed()
        {
            var scene = Start();
            // A bomb, and a tagged stone with only a collider and rigidbody, are both destroyed by
            // the recycler without costing a life or throwing.
            Assert.False(Drop(Fruit(scene, 2), Recycler));
            var noFruit = new GameObject("Stone") { tag = "MinigameFruit" };
            noFruit.AddComponent<SphereCollider>();
            noFruit.AddComponent<Rigidbody>();
            Assert.False(Drop(noFruit, Recycler));
            Assert.Equal(3, scene.Controller.CurrentLife);
            Assert.Empty(EngineHost.Exceptions);

            // Lives of 0 switch the game to GameOver after one frame. A fruit dropped then is
            // still destroyed, but it costs nothing and plays no sound.
            scene.Controller.CurrentLife = 0;
            EngineHost.Step();
            Assert.Equal(FruitCatcherController.eGameState.GameOver, scene.Controller.GetState());
            Assert.False(Drop(Fruit(scene, 0), Recycler));
            Assert.Equal(0, scene.Controller.CurrentLife);
            Assert.Empty(scene.Controller.SceneSoundPlayer.audioSource.PlayedClips);
        }

        [Fact]
        public void TheBucketCatchesFruitsForTheirPointsAndLifeWithOneEffectEach()
        {
            var scene = Start();
            // At 0.2 s no fruit has spawned yet (the first comes at 0.5 s), so only the dropped
            // ones are involved.
            EngineHost.RunSeconds(0.2f);
            var ui = scene.Controller.uiController;
            var shown = new List<string>();
            for (int prefab = 0; prefab < 3; prefab++)
            {
                Assert.False(Drop(Fruit(scene, prefab), InBucket(scene)));
                // Each row records score, lives and one digit per catch effect: 1 if that effect's
                // particle system is playing.
                shown.Add(ui.scoreText.text + " " + ui.lifeText.text + " " + string.Concat(scene.CatchEffects.Select(fx => fx.GetComponentInChildren<ParticleSystem>().isPlaying ? 1 : 0)));
            }

            // Apple 10 points, banana one life, bomb a life less: point, life and bomb effects.
            Assert.Equal(new[] { "10 3 100", "10 4 110", "10 3 111" }, shown);
            Assert.Empty(scene.Controller.SceneSoundPlayer.audioSource.PlayedClips);
        }

        [Fact]
        public void TheBucketCatchesNothingUntaggedOrOutsidePlay()
        {
            var scene = Start();
            EngineHost.RunSeconds(0.2f);
            var untagged = Fruit(scene, 0);
            untagged.tag = "Untagged";
            // Here true means the object survived. The bucket ignores an object without the fruit
            // tag, and after GameOver it ignores a tagged banana as well, leaving score and lives
            // at 0.
            Assert.True(Drop(untagged, InBucket(scene)));

            scene.Controller.CurrentLife = 0;
            EngineHost.Step();
            Assert.True(Drop(Fruit(scene, 1), InBucket(scene)));
            Assert.Equal((0, 0), (scene.Controller.Score, scene.Controller.CurrentLife));
        }

        [Fact]
        public void StopSpawKeepsTheRemainingDelaysAndRemovesTheFruits()
        {
            var scene = Start();
            // At 0.6 s only the apple, spawned at 0.5 s, exists.
            EngineHost.RunSeconds(0.6f);
            Assert.Single(Fruits());

            // Stopping removes the fruit after a frame. The banana was due at 1.0 s with 0.4 s
            // left at the stop, so after restarting it is absent at 0.3 s and present by 0.45 s.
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
            // The bucket rides 0.05 below the top of the pet's head.
            Assert.True(Vector3.Distance(head.position + new Vector3(0.0f, -0.05f, 0.0f), scene.Bucket.position) < 0.001f);
            var pet = scene.Pet.transform;

            // Pressing over the pet starts the drag. Moving to (-6, 3) clamps the pet to x = -2 on
            // the ground, facing 225°. Moving right to x = 2 faces 135°, and releasing turns it
            // back to 180°.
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

        /// <summary>
        /// Tolerance comparer for Assert.Equal. GetHashCode returns 0 for every value, so only
        /// Equals decides a match.
        /// </summary>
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
