/*
 * Runs a reward controller in a scene whose installer binds a URL-fetched timestamp, a stopwatch
 * with a 3-second first delay and a 60-second later delay, and the installer itself as both reward
 * sink and reward source. Load registers and loads that scene and then resolves the controller,
 * leaving `_installer` set for the helpers and assertions that follow. Online tests start a local
 * time server on a port from FreePort and pump frames until the timestamp is valid before checking
 * delays. Offline tests seed PlayerPrefs instead, and one test calls the long parser directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Acme;
using Acme.Cloud.DataService;
using Acme.Common;
using Acme.Rewards;
using Acme.Rewards.Controllers;
using Acme.Timestamps;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class RewardTests : World
    {
        /// <summary>
        /// Assigned inside Load's scene callback, so it stays null until Load has run. Every later
        /// helper reads it.
        /// </summary>
        private RewardInstaller _installer;

        /// <summary>
        /// Utilize records each reward in Given. Trick returns one 50-coin reward, so controller
        /// calls end up in this object.
        /// </summary>
        private class RewardInstaller : MonoInstaller, IRewardUtilizator, IRewardMagic
        {
            /// <summary>
            /// Load assigns this before adding the SceneContext. InstallBindings then binds the
            /// current value as the string given to RobustTimestamp.
            /// </summary>
            public string Url;
            public readonly List<IReward> Given = new List<IReward>();
            /// <summary>
            /// Exposes the protected Container so tests can resolve services after installation.
            /// </summary>
            public DiContainer Di => Container;

            public override void InstallBindings()
            {
                Container.Bind<IDataService>().To<MockDataService>().AsSingle();
                Container.DeclareSignal<Signals.OnTimeFetched>();
                Container.Bind<AsyncProcessor>().AsSingle();
                Container.Bind<ITimestampParser>().To<LongTimeParser>().AsSingle();
                // WhenInjectedInto limits this string binding to RobustTimestamp, so no other
                // string dependency receives the URL.
                Container.Bind<string>().FromInstance(Url).WhenInjectedInto<RobustTimestamp>();
                Container.BindInterfacesAndSelfTo<RobustTimestamp>().AsSingle();
                // These delays drive the asserted ranges: 2–3 seconds before the first reward, and
                // 55–65 seconds after one is utilized.
                Container.BindInstance(new RewardStopwatch.Settings { FirstRewardDelay = 3, RewardDelay = 60 });
                Container.BindInterfacesAndSelfTo<RewardStopwatch>().AsSingle();
                Container.BindInstance<IRewardUtilizator>(this);
                Container.BindInstance<IRewardMagic>(this);
                Container.Bind<RewardController>().AsSingle();
            }

            public void Utilize(IReward reward) { Given.Add(reward); }

            public IReward[] Trick() { return new IReward[] { new Reward { Kind = RewardType.Coins, Amount = 50 } }; }
        }

        private RewardController Load(string url)
        {
            // The return line dereferences `_installer`, so LoadScene must have run this callback
            // and installed the bindings before it returns.
            SceneManager.Register("reward", () =>
            {
                var go = new GameObject("Context");
                _installer = go.AddComponent<RewardInstaller>();
                _installer.Url = url;
                go.AddComponent<SceneContext>().Installers.Add(_installer);
            });
            SceneManager.LoadScene("reward");
            return _installer.Di.Resolve<RewardController>();
        }

        /// <summary>
        /// Port 0 lets the OS pick a free loopback port. The listener is stopped at once so the
        /// time server can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Polls up to 500 times, sleeping 10 ms and running one frame each pass, which is roughly
        /// 5 seconds. It then fails the test if the time is still invalid.
        /// </summary>
        private void WaitForTime()
        {
            var time = _installer.Di.Resolve<ITimestamp>();
            for (var i = 0; i < 500 && !time.IsValid; i++)
            {
                Thread.Sleep(10);
                Engine.RunFrame(0f);
            }
            Assert.True(time.IsValid);
        }

        [Fact]
        public void RewardWaitsItsDelayAndUtilizeRestartsIt()
        {
            using (var server = new TimeServer.TimeServer(FreePort()))
            {
                var rewards = Load(server.Url);
                WaitForTime();
                Assert.InRange(rewards.Delay, 2, 3);
                // The time is already valid here, so this call returns immediately and the delay
                // is checked again.
                WaitForTime();
                Assert.InRange(rewards.Delay, 2, 3);
                // 3.5 seconds of engine time passes the 3-second first delay.
                Engine.Run(3.5f);
                Assert.True(rewards.IsDone);
                // The reward must reach the installer's Utilize exactly once, and the wait
                // restarts with the 60-second delay.
                rewards.Utilize(rewards.GetRewards()[0]);
                Assert.Equal(50f, ((Reward)Assert.Single(_installer.Given)).Amount);
                WaitForTime();
                Assert.InRange(rewards.Delay, 55, 65);
                Assert.False(rewards.IsDone);
            }
        }

        /// <summary>
        /// The saved timestamp is now − 100 + rewardIn and the offset is 100. A rewardIn of 50 must
        /// give a delay of 49–51, while 3 must give exactly -1.
        /// </summary>
        [Theory]
        [InlineData(50, 49, 51)]
        [InlineData(3, -1, -1)]
        public void OfflineDelayUsesTheSavedOffset(long rewardIn, long min, long max)
        {
            // Reachability is off and the URL points at port 1, so no fetch succeeds and the delay
            // must come from the saved prefs.
            Application.SetReachability(NetworkReachability.NotReachable);
            PlayerPrefs.SetString("acme.Rewards.TimestampOffset", "100");
            PlayerPrefs.SetString("acme.Rewards.Timestamp", (TimeUtil.GetUtcSeconds() - 100 + rewardIn).ToString());
            var rewards = Load("http://127.0.0.1:1/");
            Assert.InRange(rewards.Delay, min, max);
            Assert.False(rewards.IsDone);
        }

        [Fact]
        public void FailedFetchRetriesAfterItsDelay()
        {
            using (var server = new TimeServer.TimeServer(FreePort()))
            {
                // The first fetch happens while unreachable and fails. Reachability is restored
                // only afterwards.
                Application.SetReachability(NetworkReachability.NotReachable);
                Load(server.Url);
                Application.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
                Engine.Run(4.5f);
                // The sleep and the extra frame let any request already started finish, so the
                // check below is not merely early. The retry must not have succeeded after 4.5
                // seconds, and must succeed within the next second plus WaitForTime's polling.
                Thread.Sleep(200);
                Engine.RunFrame();
                Assert.False(_installer.Di.Resolve<ITimestamp>().IsValid);
                Engine.Run(1f);
                WaitForTime();
            }
        }

        /// <summary>
        /// Digit-only text parses as true with that value. "12x" must return false and leave
        /// Timestamp at -1.
        /// </summary>
        [Theory]
        [InlineData("1700000000", true, 1700000000)]
        [InlineData("12x", false, -1)]
        public void LongTimeParserReadsWholeSeconds(string text, bool valid, long timestamp)
        {
            var parser = new LongTimeParser();
            Assert.Equal(valid, parser.Parse(text));
            Assert.Equal(timestamp, parser.Timestamp);
        }
    }
}
