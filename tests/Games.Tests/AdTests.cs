#pragma warning disable CS0612, CS0618
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Ad;
using Acme.Advertise;
using Acme.Advertise.Enums;
using Acme.Advertise.Interfaces;
using Acme.Advertise.Mock;
using Acme.NativeAdvertising;
using Android;
using SdkProxy;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class AdTests : World
    {
        /// <summary>
        /// The exact call string recorded each time an interstitial is really shown; the tests
        /// count it to tell a real show from a skipped one.
        /// </summary>
        private const string Interstitial = "com.acme.sdk.AdInterstitial.Show()";
        /// <summary>
        /// Reassigned by the scene builder on every load, so it always refers to the Probe of the
        /// most recently loaded scene.
        /// </summary>
        private Probe _probe;

        public class NoAds : INoAdsStatus
        {
            public bool HasNoAds { get; set; }
        }

        // Stands for the game's own no-ads status next to the advertise installer.
        private class Probe : MonoInstaller
        {
            /// <summary>
            /// This single instance is bound into both controllers, so setting
            /// _probe.NoAds.HasNoAds changes what both of them see.
            /// </summary>
            public readonly NoAds NoAds = new NoAds();
            public DiContainer Di => Container;

            public override void InstallBindings()
            {
                // WhenInjectedInto limits each binding to that consumer, so the two bindings of
                // INoAdsStatus do not clash.
                Container.Bind<INoAdsStatus>().FromInstance(NoAds).WhenInjectedInto<AdvertiseController>();
                Container.Bind<INoAdsStatus>().FromInstance(NoAds).WhenInjectedInto<BannerController>();
            }
        }

        /// <summary>
        /// Throws on every frame it is updated, which gives the crash-report test an uncaught
        /// exception with a known message.
        /// </summary>
        private class Thrower : MonoBehaviour
        {
            private void Update() { throw new InvalidOperationException("boom"); }
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so the scene builder is registered again for
        /// every test and captures that instance's _probe.
        /// </summary>
        public AdTests()
        {
            SceneManager.Register("ads", () =>
            {
                var go = new GameObject("Context");
                var context = go.AddComponent<SceneContext>();
                // Installers run in list order: the scriptable-object settings first, then
                // AdvertiseInstaller, then the Probe, which only adds the no-ads bindings.
                context.ScriptableObjectInstallers.Add(ScriptableObject.CreateInstance<AdvertiseSettingsInstaller>());
                context.Installers.Add(go.AddComponent<AdvertiseInstaller>());
                context.Installers.Add(_probe = go.AddComponent<Probe>());
            });
        }

        private T Load<T>()
        {
            // Each call reloads the scene and so builds a fresh context; the SDK test relies on
            // this to count game starts.
            SceneManager.LoadScene("ads");
            return _probe.Di.Resolve<T>();
        }

        /// <summary>
        /// Counts only exact matches, so calls with arguments, such as Send(menu), need their full
        /// string.
        /// </summary>
        private static int Calls(string call) => Java.Calls.Count(c => c == call);

        /// <summary>
        /// Binds one mock provider per kind given. Passing the same kind twice is how the collision
        /// checks produce a clash.
        /// </summary>
        private static DiContainer Mocks(params AdvertiseKind[] kinds)
        {
            var container = new DiContainer();
            foreach (var kind in kinds)
                container.Bind<IAdvertiseProvider>().FromInstance(new MockAdvertise(kind));
            container.Bind<INoAdsStatus>().FromInstance(new NoAds());
            container.Bind<IBannerProvider>().To<MockBanner>().AsSingle();
            container.Bind<AdvertiseController>().AsSingle();
            container.Bind<PaidAdvertise>().AsSingle();
            return container;
        }

        [Fact]
        public void FreeAdShowsTheInterstitialOncePerCooldown()
        {
            var ads = Load<AdvertiseController>();
            // Run(5f) advances simulated time by 5 s before the first Show. The test expects a
            // second free show within that window to be refused, and one more 5 s to open it
            // again.
            Engine.Run(5f);
            Assert.Equal(AdvertiseResult.Ok, ads.Show(AdvertiseKind.Fullscreen));
            Assert.Equal(AdvertiseResult.TooManyRequests, ads.Show(AdvertiseKind.Fullscreen));
            Assert.Equal(1, Calls(Interstitial));
            Engine.Run(5f);
            Assert.Equal(AdvertiseResult.Ok, ads.Show(AdvertiseKind.Fullscreen));
            // A paid show right after a free one still succeeds, so the free cooldown does not
            // block Paid; the three calls come from Show, Show and Paid.
            Assert.Equal(AdvertiseResult.Ok, ads.Paid(AdvertiseKind.Fullscreen));
            Assert.Equal(3, Calls(Interstitial));
        }

        [Fact]
        public void NoAdsSkipsFreeAdsButNotPaidOnes()
        {
            var ads = Load<AdvertiseController>();
            Engine.Run(5f);
            _probe.NoAds.HasNoAds = true;
            // With no-ads set, Show still reports Ok but nothing reaches the SDK, and Preload of a
            // video returns false without a preload call.
            Assert.Equal(AdvertiseResult.Ok, ads.Show(AdvertiseKind.Fullscreen));
            Assert.False(ads.Preload(AdvertiseKind.Video));
            Assert.Equal(0, Calls(Interstitial) + Calls("com.acme.sdk.AdVideo.Preload()"));
            Assert.Equal(AdvertiseResult.Ok, ads.Paid(AdvertiseKind.Fullscreen));
            _probe.NoAds.HasNoAds = false;
            // The test expects the earlier paid show to have started the free cooldown, so this
            // Show is refused and the interstitial count stays at 1.
            Assert.Equal(AdvertiseResult.TooManyRequests, ads.Show(AdvertiseKind.Fullscreen));
            Assert.Equal(1, Calls(Interstitial));
        }

        [Fact]
        public void PreloadMakesTheVideoReady()
        {
            var ads = Load<AdvertiseController>();
            // A fullscreen ad counts as ready at once, while a video only becomes ready one frame
            // after Preload.
            Assert.True(ads.IsReady(AdvertiseKind.Fullscreen));
            Assert.False(ads.IsReady(AdvertiseKind.Video));
            Assert.True(ads.Preload(AdvertiseKind.Video));
            Engine.RunFrame();
            Assert.True(ads.IsReady(AdvertiseKind.Video));
            Assert.Equal(AdvertiseResult.Ok, ads.PaidPreload(AdvertiseKind.Fullscreen));
            Assert.Contains("com.acme.sdk.AdInterstitial.Preload()", Java.Calls);
        }

        [Fact]
        public void MissingKindOrKindCollisionFails()
        {
            var ads = Load<AdvertiseController>();
            Engine.Run(5f);
            // Assert.Throws matches the exact type, so these calls must throw plain Exception
            // rather than a subclass. The scene has no provider for these three kinds.
            Assert.Throws<Exception>(() => ads.IsReady(AdvertiseKind.Quit));
            Assert.Throws<Exception>(() => ads.Preload(AdvertiseKind.Pause));
            Assert.Throws<Exception>(() => ads.Paid(AdvertiseKind.Rewarded));
            var twice = Mocks(AdvertiseKind.Pause, AdvertiseKind.Pause);
            // ThrowsAny also accepts subclasses. Both the controller and the paid wrapper are
            // expected to name the clash "collision" when two providers share a kind.
            Assert.Contains("collision", Assert.ThrowsAny<Exception>(() => twice.Resolve<AdvertiseController>()).Message);
            Assert.Contains("collision", Assert.ThrowsAny<Exception>(() => twice.Resolve<PaidAdvertise>()).Message);
        }

        [Fact]
        public void StaticManagerAndMocksServeTheController()
        {
            var mocks = Mocks(AdvertiseKind.Pause, AdvertiseKind.Quit);
            // The new instance is not stored: the test relies on the constructor to make the
            // static methods below use this controller.
            new StaticAdvertiseManager(mocks.Resolve<AdvertiseController>());
            Engine.Run(5f);
            Assert.Equal(AdvertiseResult.Ok, StaticAdvertiseManager.Show(AdvertiseKind.Pause));
            // Quit is refused straight after Pause, so the cooldown is shared across kinds, not
            // kept per kind.
            Assert.Equal(AdvertiseResult.TooManyRequests, StaticAdvertiseManager.Show(AdvertiseKind.Quit));
            Assert.Equal(AdvertiseResult.Ok, StaticAdvertiseManager.Paid(AdvertiseKind.Quit));
            Assert.True(StaticAdvertiseManager.Preload(AdvertiseKind.Pause));
            var result = AdvertiseResult.NoAdvertise;
            Assert.Equal(AdvertiseResult.Ok, mocks.Resolve<PaidAdvertise>().Show(AdvertiseKind.Quit, r => result = r));
            Assert.Equal(AdvertiseResult.Ok, result);
            // The mock banner reports a zero size.
            Assert.Equal(Vector2.zero, mocks.Resolve<IBannerProvider>().Size());
        }

        [Fact]
        public void PaidVideoCallsBackWhenFinishedAndReloads()
        {
            var paid = Load<PaidAdvertise>();
            Engine.Run(5f);
            Assert.Equal(AdvertiseResult.Ok, paid.Preload(AdvertiseKind.Video));
            Engine.RunFrame();
            Assert.True(paid.IsReady(AdvertiseKind.Video));
            var result = AdvertiseResult.NoAdvertise;
            // Show returns Ok at once, but the callback's result arrives only after the next
            // frame. A second Show while the video is playing is refused.
            Assert.Equal(AdvertiseResult.Ok, paid.Show(AdvertiseKind.Video, r => result = r));
            Assert.Equal(AdvertiseResult.TooManyRequests, paid.Show(AdvertiseKind.Video, r => { }));
            Engine.RunFrame();
            Assert.Equal(AdvertiseResult.Ok, result);
            // A video that has just been shown is not ready again; after 5.1 s of simulated time
            // it has reloaded.
            Assert.False(paid.IsReady(AdvertiseKind.Video));
            Engine.Run(5.1f);
            Assert.True(paid.IsReady(AdvertiseKind.Video));
        }

        [Fact]
        public void PaidAdsNeedInternet()
        {
            var paid = Load<PaidAdvertise>();
            Engine.Run(5f);
            Application.SetReachability(NetworkReachability.NotReachable);
            var result = AdvertiseResult.Ok;
            // Without internet the callback gets NoInternet as well as the return value.
            Assert.Equal(AdvertiseResult.NoInternet, paid.Show(AdvertiseKind.Fullscreen, r => result = r));
            Assert.Equal(AdvertiseResult.NoInternet, result);
            // The cast reaches the interface Show, which takes no callback.
            Assert.Equal(AdvertiseResult.NoInternet, ((IAdvertiseManager)paid).Show(AdvertiseKind.Fullscreen));
            Assert.Equal(AdvertiseResult.NoInternet, paid.Preload(AdvertiseKind.Video));
            // No interstitial or video-preload call may be recorded while unreachable.
            Assert.DoesNotContain(Java.Calls, c => c.StartsWith("com.acme.sdk.AdInterstitial") || c.StartsWith("com.acme.sdk.AdVideo.Preload"));
        }

        [Fact]
        public void BannerHidesWhenNoAdsIsObtained()
        {
            var banner = Load<BannerController>();
            banner.Show();
            // The banner reports a size of 1080×150 once shown.
            Assert.Equal(new Vector2(1080, 150), banner.Size());
            var signal = _probe.Di.Resolve<Signals.OnNoAdsObtained>();
            // Firing with false leaves the banner up; only Fire(true) hides it.
            signal.Fire(false);
            Assert.Equal(0, Calls("com.acme.sdk.AdBanner.Hide()"));
            signal.Fire(true);
            Assert.Equal(1, Calls("com.acme.sdk.AdBanner.Hide()"));
            _probe.NoAds.HasNoAds = true;
            banner.Show();
            // With no-ads set, Show is not forwarded, so the show count stays at the one from the
            // first call.
            Assert.Equal(1, Calls("com.acme.sdk.AdBanner.Show()"));
        }

        [Fact]
        public void SdkSendsEventsAndConvertsEveryThirdStart()
        {
            var sdk = Load<AdSdk>();
            Assert.Equal("AdSdk", sdk.gameObject.name);
            sdk.Event("menu");
            // The test expects the parameters to be sent as JSON in insertion order, and an empty
            // dictionary to be sent as {}.
            sdk.Event("level", new Dictionary<string, string> { { "n", "3" }, { "room", "a" } });
            sdk.Event("empty", new Dictionary<string, string>());
            Assert.Equal(new[] { "com.acme.sdk.AdAnalytics.Send(menu)", "com.acme.sdk.AdAnalytics.Send(level, {\"n\":\"3\",\"room\":\"a\"})",
                "com.acme.sdk.AdAnalytics.Send(empty, {})" }, Java.Calls.Where(c => c.Contains(".Send(")));
            // The Load at the start of this test is start one, so after this second start there is
            // no conversion yet. The third start sends one conversion, and starts four and five
            // send none.
            Load<AdSdk>();
            Assert.Equal(0, Calls("com.acme.sdk.AdAnalytics.Conversion()"));
            Load<AdSdk>();
            Assert.Equal(1, Calls("com.acme.sdk.AdAnalytics.Conversion()"));
            Load<AdSdk>();
            Load<AdSdk>();
            Assert.Equal(1, Calls("com.acme.sdk.AdAnalytics.Conversion()"));
        }

        [Fact]
        public void CrashReportGoesOutOncePerStackOnTheNextTick()
        {
            Load<AdSdk>();
            new GameObject("Bad").AddComponent<Thrower>();
            // Matches any crash report whose text begins with this exception's type and message.
            Func<int> reports = () => Java.Calls.Count(c => c.StartsWith("com.acme.sdk.CrashReportHandler.SendCrash(Exception:InvalidOperationException: boom"));
            Engine.RunFrame();
            // The exception is thrown during this frame, but the report is not sent until a later
            // tick.
            Assert.Equal(0, reports());
            Engine.Run(1f);
            // Although Thrower throws on every frame of that second, only one report goes out for
            // the repeated stack.
            Assert.Equal(1, reports());
            Engine.Printed.RemoveAll(l => l.StartsWith("[exception]")); // thrown on purpose
        }

        [Fact]
        public void NativeAdsFillTheCacheRotateAndDropSpent()
        {
            var sdk = new NativeSdk();
            Assert.False(sdk.IsInitialized);
            sdk.Initialize();
            Assert.True(sdk.IsInitialized);
            // A fresh SDK hands out five ads with ids 0 to 4, and then starts again from the
            // first.
            var ads = Enumerable.Range(0, 5).Select(i => sdk.Get()).ToList();
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, ads.Select(a => a.Id));
            Assert.Same(ads[0], sdk.Get());
            Assert.Same(ads[1], sdk.Get());
            // Marks ads[2] as clicked and moves ads[3]'s timestamp 200 back. The test expects the
            // next Get to return null, and the one after that an ad not seen before.
            ads[2].Clicked = true;
            ads[3].Timestamp -= 200;
            Assert.Null(sdk.Get());
            var fresh = sdk.Get();
            Assert.DoesNotContain(fresh, ads);
            // A clicked ad must not come back in any of the next ten Gets.
            Assert.DoesNotContain(ads[2], Enumerable.Range(0, 10).Select(i => sdk.Get()));
            sdk.Click(1);
            sdk.ItVisible(4);
            // Click and ItVisible forward the ad id to the native side.
            Assert.Contains("acme.sdk.Native.click(1)", Java.Calls);
            Assert.Contains("acme.sdk.Native.itVisible(4)", Java.Calls);
        }

        [Fact]
        public void NativeAdsBeforeAnyLoadGiveNoneThenTheFirst()
        {
            var sdk = new NativeSdk();
            // Before anything is loaded, the first Get returns null and the second returns the ad
            // with id 0.
            Assert.Null(sdk.Get());
            Assert.Equal(0, sdk.Get().Id);
        }
    }
}
