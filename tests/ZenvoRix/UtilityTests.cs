/*
 * Covers small utilities: real-time waiting and timing under a paused clock, the ID generator's
 * three hex fields, and Mathf2's random draws and helpers. It also covers ExtendedWWW's download
 * and timeout with retries, and the lazy and indexed iteration extensions. Poll drives the engine
 * frame by frame until a request reports done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using ZenvoRix;
using ZenvoRix.Promises;

namespace Tests.ZenvoRix
{
    public class UtilityTests
    {
        class Host : MonoBehaviour { }

        [Fact]
        public void WaitForRealSecondsAndStopWatchRunInRealTimeWhilePaused()
        {
            EngineHost.Reset();
            // With timeScale 0, game time stands still, so only a real-time wait can finish: not
            // yet at 0.45 s, done by 0.55 s.
            Time.timeScale = 0;
            bool done = false;
            IEnumerator Wait() { yield return CoroutineUtil.WaitForRealSeconds(0.5f); done = true; }
            Build.With<Host>("host", Vector3.zero).StartCoroutine(Wait());
            var watch = new StopWatch();
            EngineHost.RunSeconds(0.45f);
            Assert.False(done);
            EngineHost.RunSeconds(0.1f);
            Assert.True(done);
            Assert.Equal(0.55f, watch.GetTime(), 2);
        }

        [Fact]
        public void GUIDGeneratorJoinsSecondsGameTimeAndARandomNumberInHex()
        {
            EngineHost.Reset();
            EngineHost.RunSeconds(20);
            var parts = GUIDGenerator.GetUniqueID().Split('-');
            Assert.Equal(3, parts.Length);
            // The first field counts seconds since the DateTime built here, matched within five
            // seconds.
            double seconds = (DateTime.UtcNow - new DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            Assert.InRange(Convert.ToInt32(parts[0], 16) - seconds, -5, 5);
            // Twenty seconds of game time is 14 in hex.
            Assert.Equal("14", parts[1]);
            Convert.ToInt32(parts[2], 16);
            Assert.NotEqual(GUIDGenerator.GetUniqueID(), GUIDGenerator.GetUniqueID());
        }

        [Fact]
        public void Mathf2DrawsUniformlyAndComputesRangesListsAndSplines()
        {
            EngineHost.Reset();
            var counts = new int[6];
            // Draws from 2 to 5 land in four buckets; 8000 draws give about 2000 each, and bucket
            // 5 being in range shows the upper bound is drawn too.
            for (int i = 0; i < 8000; i++) counts[Mathf2.BetterRandomInt(2, 5)]++;
            Assert.All(counts.Skip(2), c => Assert.InRange(c, 1750, 2250));
            Assert.True(Mathf2.Between(2, 2, 3) && !Mathf2.Between(1, 3, 2));
            Assert.Equal(new[] { 0, 1, 2 }, Mathf2.createNumberList(3));
            Vector2 p0 = new Vector2(0, 0), p1 = new Vector2(1, 2), p2 = new Vector2(3, 1), p3 = new Vector2(4, 4);
            Assert.Equal(p1, Mathf2.GetSplinePoint(p0, p1, p2, p3, 0));
            // The curve passes through the inner points, p1 at 0 and p2 at 1.
            Assert.Equal(p2, Mathf2.GetSplinePoint(p0, p1, p2, p3, 1));
        }

        static ExtendedWWW Poll(ExtendedWWW www)
        {
            // Gives up after 600 frames if the request never finishes.
            EngineHost.RunUntil(() => www.isDone(), 600);
            return www;
        }

        [Fact]
        public void ExtendedWWWDownloadsAndTimesOutAfterItsRetries()
        {
            EngineHost.Reset();
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "data");
            var www = Poll(new ExtendedWWW(new Uri(path).AbsoluteUri));
            Assert.Null(www.Error);
            Assert.Equal("data", System.Text.Encoding.UTF8.GetString(www.Bytes));

            // Port 0 lets the system pick a free port; the listener never sends a reply, so each
            // attempt can only time out.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                www = new ExtendedWWW("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/") { timeOut = 0.1f, maxRetries = 2 };
                float start = Time.time;
                Poll(www);
                Assert.Equal("Timed out", www.Error);
                // One attempt plus two retries of 0.1 s each add up to about 0.3 s.
                Assert.InRange(Time.time - start, 0.3f, 0.4f);
            }
            finally { silent.Stop(); }
        }

        [Fact]
        public void EnumerableExtRunsLazyEachOnEnumerationAndEachWithIndex()
        {
            var seen = new List<string>();
            var lazy = new[] { "a", "b" }.LazyEach(s => seen.Add(s));
            Assert.Empty(seen);
            // Count enumerates once and ToList a second time, so each element is seen twice.
            Assert.Equal(2, lazy.Count());
            lazy.ToList();
            Assert.Equal(new[] { "a", "b", "a", "b" }, seen);
            new[] { "x", "y" }.Each((s, i) => seen.Add(s + i));
            Assert.Equal("y1", seen.Last());
        }
    }
}
