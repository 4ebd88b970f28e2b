#pragma warning disable CS0612, CS0618
using System;
using System.Linq;
using Acme;
using Acme.Common;
using Acme.Trade;
using Acme.Trade.UI;
using Acme.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class UtilsTests : World
    {
        /// <summary>
        /// Every character from the random and secure helpers must appear in this set.
        /// </summary>
        private const string Alphabet = "ABCDEFGHIJKLMOPQRSTUVWXYZabcdefjiklmnopqrstuvwxyz1234567890";

        /// <summary>
        /// Keeps whatever text is written to it. Install does nothing.
        /// </summary>
        private class Label : ILabel
        {
            public void Install(GameObject gameObject) { }
            public string Text { get; set; }
        }

        private class LabelInstaller : MonoInstaller
        {
            public readonly Label Label = new Label();
            public DiContainer Di => Container;

            public override void InstallBindings()
            {
                Container.DeclareSignal<TradeSignal.UpdateCurrency>();
                Container.BindInstance<ILabel>(Label);
                // FromComponentInHierarchy needs a CurrencyRedraw in the scene, which is why the
                // scene callback creates the "Coins" object.
                Container.BindInterfacesAndSelfTo<CurrencyRedraw>().FromComponentInHierarchy().AsSingle();
            }
        }

        [Fact]
        public void CurrencyLabelCountsToTheNewBalance()
        {
            LabelInstaller installer = null;
            SceneManager.Register("coins", () =>
            {
                var go = new GameObject("Context");
                installer = go.AddComponent<LabelInstaller>();
                go.AddComponent<SceneContext>().Installers.Add(installer);
                new GameObject("Coins").AddComponent<CurrencyRedraw>();
            });
            SceneManager.LoadScene("coins");
            // After 1 second the label must lie strictly between 1 and 4999. After 3 seconds it
            // must read 5000, so the count-up takes over 1 second and at most 3.
            installer.Di.Resolve<TradeSignal.UpdateCurrency>().Fire(5000);
            Engine.Run(1f);
            var half = int.Parse(installer.Label.Text);
            Assert.InRange(half, 1, 4999);
            Engine.Run(2f);
            Assert.Equal("5000", installer.Label.Text);
            // A drop to 4000 must be shown within 1 second.
            installer.Di.Resolve<TradeSignal.UpdateCurrency>().Fire(4000);
            Engine.Run(1f);
            Assert.Equal("4000", installer.Label.Text);
            // A new update 0.1 seconds into counting toward 9000 replaces that target, so the
            // label ends at 4000 rather than 9000.
            installer.Di.Resolve<TradeSignal.UpdateCurrency>().Fire(9000);
            Engine.Run(0.1f);
            installer.Di.Resolve<TradeSignal.UpdateCurrency>().Fire(4000);
            Engine.Run(3f);
            Assert.Equal("4000", installer.Label.Text);
        }

        [Fact]
        public void ProductsFindByIdAndBuyOnlyTheirOwnPacks()
        {
            var products = ScriptableObject.CreateInstance<Products>();
            // Only the Currency and NoAds products are listed.
            products.List = new[] { products.Currency, products.NoAds };
            Assert.Same(products.NoAds, products.Get("no_ads"));
            Assert.Null(products.Get("vip"));
            Assert.Equal(2500, products.FindCurrencyPack("com.coins.2500").Quantity);
            Assert.True(products.Buyable(products.CurrencyPacks[5]));
            // A product whose id "com.coins.400" is not among the packs is not buyable.
            Assert.False(products.Buyable(new Product("com.coins.400", 0.99, 400)));

            // The static list is shared, so Vip is removed again and "vip" then resolves to null.
            ProductsStatic.List.Add(ProductsStatic.Vip);
            Assert.Same(ProductsStatic.Vip, ProductsStatic.Get("vip"));
            ProductsStatic.List.Remove(ProductsStatic.Vip);
            Assert.Null(ProductsStatic.Get("vip"));
            var pack = ProductsStatic.FindCurrencyPack("com.coins.70000");
            Assert.Equal(99.99, pack.Price);
            Assert.True(ProductsStatic.Buyable(pack));
            // A new Product with the same id, price and quantity as the listed pack is still not
            // buyable, so only the listed instance counts.
            Assert.False(ProductsStatic.Buyable(new Product("com.coins.70000", 99.99, 70000)));
        }

        [Fact]
        public void CountdownAndWaitterFinishAfterTheirPeriod()
        {
            // Both use a 2-second period. After 1 second about 1 second remains, and after 2
            // seconds both are finished. Finish ends them at once even right after Reset.
            var countdown = new Countdown(2f);
            var waitter = new Waitter(2f);
            countdown.Reset();
            waitter.Reset();
            Engine.Run(1f);
            Assert.False(countdown.Finished() || waitter.Finished());
            Assert.InRange(countdown.Remains(), 0.9f, 1.1f);
            Assert.InRange(waitter.Remains(), 0.9f, 1.1f);
            Engine.Run(1f);
            Assert.True(countdown.Finished() && waitter.Finished());
            countdown.Reset();
            waitter.Reset();
            countdown.Finish();
            waitter.Finish();
            Assert.True(countdown.Finished() && waitter.Finished());
        }

        /// <summary>
        /// 3725 s is 1 h 2 min 5 s, giving "01:02:05". 125 s under an hour drops the hours, giving
        /// "02:05". Under a minute gives "59s", and 0 gives null.
        /// </summary>
        [Theory]
        [InlineData(3725, "01:02:05")]
        [InlineData(125, "02:05")]
        [InlineData(59, "59s")]
        [InlineData(0, null)]
        public void FormatTimeShowsHoursMinutesSeconds(long seconds, string text)
        {
            Assert.Equal(text, LongUtils.FormatTime(seconds));
        }

        [Fact]
        public void RandomStringsUseTheAlphabet()
        {
            UnityEngine.Random.InitState(7);
            // A 6-character name, a dot at index 6 and a 3-character extension make 10 characters.
            var name = StringRandom.Filename(6, 3);
            Assert.Equal(10, name.Length);
            Assert.Equal('.', name[6]);
            var text = StringRandom.Get(40) + StringUtils.Random(40) + name.Replace(".", "");
            // 40 + 40 + the 9 name characters without the dot gives 89.
            Assert.Equal(89, text.Length);
            Assert.All(text, c => Assert.Contains(c, Alphabet));
            // More than 10 distinct characters rules out a constant output.
            Assert.True(text.Distinct().Count() > 10);
        }

        [Theory]
        [InlineData("Score42", "key", "pad")]
        public void SecureMapsIntoTheAlphabetWithQThenP(string value, string password, string offset)
        {
            // Q must be deterministic and depend on the password, and P applied to its result must
            // keep the length. Per character, P must undo Q for the same password and offset
            // characters.
            var secured = StringRandom.Secure(value, password, offset, StringRandom.Q);
            var back = StringRandom.Secure(secured, password, offset, StringRandom.P);
            Assert.Equal(value.Length, back.Length);
            Assert.All(secured + back, c => Assert.Contains(c, Alphabet));
            Assert.Equal(secured, StringRandom.Secure(value, password, offset, StringRandom.Q));
            Assert.NotEqual(secured, StringRandom.Secure(value, "!" + password, offset, StringRandom.Q));
            Assert.All(value, c => Assert.Equal(c, StringRandom.P(StringRandom.Q(c, password[0], offset[0]), password[0], offset[0])));
        }

        [Fact]
        public void BehaviourUtilsReuseOrCreate()
        {
            var root = new GameObject("Root").transform;
            // The first call creates a Persistent under root. The second, given a name, returns
            // that same instance and renames it "Keeper".
            var first = BehaviourUtils.InstantiateIfNotExists<Persistent>(root);
            Assert.Same(root, first.transform.parent);
            Assert.Same(first, BehaviourUtils.InstantiateIfNotExists<Persistent>(root, "Keeper"));
            Assert.Equal("Keeper", first.gameObject.name);
            // Creates an object named "Hud" with the component and returns the same component on a
            // repeat call.
            var made = BehaviourUtils.GetOrAddComponentTo<CurrencyRedraw>("Hud");
            Assert.Equal("Hud", made.gameObject.name);
            Assert.Same(made, BehaviourUtils.GetOrAddComponentTo<CurrencyRedraw>("Hud"));
        }

        [Fact]
        public void GameObjectHelperAddResetsTheChild()
        {
            var parent = new GameObject("Parent") { layer = 5 };
            parent.transform.position = new Vector3(3, 4, 0);
            var child = new GameObject("Child");
            child.transform.position = new Vector3(-7, 1, 2);
            child.transform.localScale = new Vector3(2, 2, 2);
            // Add parents the child, moves it to the parent's position, resets its scale to one
            // and copies the parent's layer 5.
            parent.Add(child);
            Assert.Same(parent.transform, child.transform.parent);
            Assert.Equal(new Vector3(3, 4, 0), child.transform.position);
            Assert.Equal(Vector3.one, child.transform.localScale);
            Assert.Equal(5, child.layer);
        }

        [Fact]
        public void PersistentKeepsTheFirstAndServesComponents()
        {
            var first = new GameObject("Keep").AddComponent<Persistent>();
            var second = new GameObject("Copy");
            second.AddComponent<Persistent>();
            // Adding a second Persistent destroys the new object, so it compares equal to null
            // through Unity's overloaded ==.
            Assert.True(second == null);
            // The component is put on the first kept object, and Get and Remove act on that same
            // object.
            var label = Persistent.Add<CurrencyRedraw>();
            Assert.Same(first.gameObject, label.gameObject);
            Assert.Same(label, Persistent.Get<CurrencyRedraw>());
            Persistent.Remove<CurrencyRedraw>();
            Assert.Null(Persistent.Get<CurrencyRedraw>());
        }

        [Fact]
        public void TimeUtilCountsSecondsAndMilliseconds()
        {
            // Local seconds may run up to 1 s ahead and milliseconds up to 1000 ms ahead of
            // DateTime.Now. UTC seconds must be within ±1 of Unix time.
            var now = DateTime.Now.Ticks;
            Assert.InRange(TimeUtil.GetSeconds() - now / TimeSpan.TicksPerSecond, 0, 1);
            Assert.InRange(TimeUtil.GetMilliseconds() - now / TimeSpan.TicksPerMillisecond, 0, 1000);
            Assert.InRange(TimeUtil.GetUtcSeconds() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
        }

        [Fact]
        public void AppMetricaSendsEventsToTheAnalytics()
        {
            // The StartLevel event must be sent as a Java Analytics.Send call named
            // GAME.level.start, with the JSON passed through unchanged.
            AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.StartLevel, "{\"level\":1}");
            Assert.Contains("com.acme.sdk.Analytics.Send(GAME.level.start, {\"level\":1})", Android.Java.Calls);
        }
    }
}
