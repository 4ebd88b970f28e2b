/*
 * Saves and reloads game data through DataManager and SaveGameService. One Game object implements
 * the checker, wallet, timestamp and settings interfaces, and Bind registers it under each of them
 * in a new container together with a data service. Tests commit through one container and load
 * through another, so anything carried between runs must pass through the data service's storage.
 * For MockDataService, one test shows that storage is PlayerPrefs. Loading follows the checker
 * flags, and snapshots gather transactions stamped with the game's current timestamp.
 */
using Acme;
using Acme.Cloud;
using Acme.Cloud.DataService;
using Acme.Config;
using UnityEngine;
using Xunit;
using Zenject;

namespace Games.Tests
{
    public class SaveTests : World
    {
        /// <summary>
        /// Every property is a plain settable value, so each test sets flags, balance and timestamp
        /// directly. Both Refresh overloads do nothing.
        /// </summary>
        private class Game : ISaveGameTypeChecker, IPocket, ITimestamp, IGameSettings
        {
            public bool HasCloudVersion { get; set; }
            public bool HasOldVersion { get; set; }
            public bool HasSavedVersion { get; set; }
            public bool FirstRun { get; set; }
            public int Currency { get; set; }
            public bool HasNoAds { get; set; }
            public long Timestamp { get; set; }
            public bool IsValid { get; set; }
            public void Refresh() { }
            public void Refresh(float delay) { }
            public float Music { get; set; }
            public float Sound { get; set; }
            public string CurrentLanguage { get; set; }
        }

        /// <summary>
        /// When data is null a new MockDataService is used. Its values sit in PlayerPrefs, so
        /// separate containers still share saved data.
        /// </summary>
        private static DiContainer Bind(Game game, IDataService data = null)
        {
            var container = new DiContainer();
            container.BindInstance<ISaveGameTypeChecker>(game);
            container.BindInstance<IPocket>(game);
            container.BindInstance<ITimestamp>(game);
            container.BindInstance<IGameSettings>(game);
            // The `??` expression has type IDataService, so either service is bound under that
            // interface.
            container.BindInstance(data ?? new MockDataService());
            container.Bind<SaveGameService>().AsSingle();
            container.Bind<DataManager>().AsSingle();
            return container;
        }

        [Fact]
        public void CommittedSnapshotLoadsInALaterRun()
        {
            var game = new Game { Currency = 120, HasNoAds = true, Music = 0.5f, CurrentLanguage = "ru", Timestamp = 1700000000 };
            var first = Bind(game);
            first.Resolve<SaveGameService>().Transaction(TransactionCurrency.Coins, "hint", 30, 1);
            first.Resolve<DataManager>().Commit();
            // The later run starts with 0 coins and HasSavedVersion true, so the 120 read back can
            // only come from the commit.
            var later = new Game { Currency = 0, HasSavedVersion = true };
            var data = Bind(later).Resolve<DataManager>().Load();
            // Version 1 plus the first game's coins, no-ads flag, music volume and language, as
            // they were at commit.
            Assert.Equal(new object[] { 1, 120, true, 0.5f, "ru" }, new object[] { data.Version, data.Coins, data.HasVip, data.MusicVolume, data.Language });
            Assert.Equal(1700000000, Assert.Single(data.Transactions).Timestamp);
            Assert.Equal("hint", data.Transactions[0].Item);
        }

        /// <summary>
        /// Only a saved version with neither flag set loads the committed 7. With no saved version,
        /// Load reflects the current 9 coins. A cloud or old flag makes Load return null, recorded
        /// as -1.
        /// </summary>
        [Theory]
        [InlineData(false, false, true, 7)]
        [InlineData(false, false, false, 9)]
        [InlineData(true, false, true, -1)]
        [InlineData(false, true, true, -1)]
        public void LoadFollowsTheCheckerFlags(bool cloud, bool old, bool saved, int coins)
        {
            // Commits 7 coins first, so each case loads against the same stored data.
            Bind(new Game { Currency = 7 }).Resolve<DataManager>().Commit();
            var data = Bind(new Game { Currency = 9, HasCloudVersion = cloud, HasOldVersion = old, HasSavedVersion = saved }).Resolve<DataManager>().Load();
            Assert.Equal(coins, data == null ? -1 : data.Coins);
        }

        [Fact]
        public void SnapshotsCarryTheTransactionsSoFar()
        {
            var game = new Game { Timestamp = 10 };
            var service = Bind(game).Resolve<SaveGameService>();
            service.Transaction(TransactionCurrency.Gift, "coins", 0, 100);
            // Taken after one transaction. It still holds a single entry later, so a snapshot does
            // not pick up transactions added after it.
            var before = service.BuildSnapshot();
            game.Timestamp = 20;
            service.Transaction(TransactionCurrency.Money, "no_ads", 2, 1);
            var after = service.BuildSnapshot();
            Assert.Single(before.Transactions);
            // Each timestamp is the game's value when Transaction ran: 10 for the first and 20 for
            // the second.
            Assert.Equal(new[] { 10L, 20L }, System.Array.ConvertAll(after.Transactions, t => t.Timestamp));
            Assert.Equal(TransactionCurrency.Money, after.Transactions[1].Currency);
            Assert.Empty(after.Saves);
        }

        /// <summary>
        /// GetLong("bad") and GetLong("bad", 5) both give 0, while GetLong("none", 5) gives 5. So
        /// the default applies only to missing keys, not to unparsable text.
        /// </summary>
        [Fact]
        public void MockDataServiceKeepsValuesInPlayerPrefs()
        {
            var data = new MockDataService();
            data.SetLong("big", 9000000000);
            data.SetString("bad", "12x");
            data.SetBool("on", true);
            data.SetFloat("f", 0.25f);
            data.SetInt("i", 4);
            data.SetObject("obj", new SaveGame { Uid = "room", Data = "3" });
            Assert.Equal("9000000000", PlayerPrefs.GetString("big"));
            Assert.Equal(new object[] { 9000000000L, 0L, 0L, 5L, true, false, true, 0.25f, 4 }, new object[] { data.GetLong("big"), data.GetLong("bad"),
                data.GetLong("bad", 5), data.GetLong("none", 5), data.GetBool("on"), data.GetBool("none"), data.GetBool("none", true), data.GetFloat("f"), data.GetInt("i") });
            Assert.Equal("3", data.GetObject<SaveGame>("obj").Data);
            Assert.Null(data.GetObject<SaveGame>("none"));
            var fallback = new SaveGame();
            // A missing key returns the fallback instance itself.
            Assert.Same(fallback, data.GetObject("none", fallback));
            data.Delete("obj");
            Assert.False(data.Has("obj"));
            data.Clear();
            // Clear must remove the keys from both the service's view and PlayerPrefs.
            Assert.False(data.Has("big") || PlayerPrefs.HasKey("i"));
        }

        /// <summary>
        /// With AndroidDataService a commit writes no "GameData" key and Load returns null.
        /// </summary>
        [Fact]
        public void AndroidDataServiceKeepsNothing()
        {
            var game = new Game { Currency = 5, HasSavedVersion = true };
            var manager = Bind(game, new AndroidDataService()).Resolve<DataManager>();
            manager.Commit();
            Assert.Null(manager.Load());
            Assert.False(PlayerPrefs.HasKey("GameData"));
        }
    }
}
