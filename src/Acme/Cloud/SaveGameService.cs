/*
 * Collects purchases in memory and turns the current pocket and game settings into a GameData
 * snapshot stamped with Version 1, which DataManager then stores or returns.
 */
using System.Collections.Generic;
using Acme.Config;
using UnityEngine;
using Zenject;

namespace Acme.Cloud
{
    public class SaveGameService
    {
        public const int Version = 1;
        private readonly IPocket _pocket;
        private readonly ITimestamp _timestamp;
        private readonly IGameSettings _settings;
        private readonly List<Transaction> _transactions = new List<Transaction>();
        private List<SaveGame> _saves = new List<SaveGame>();

        [Inject]
        public SaveGameService(IPocket pocket, ITimestamp timestamp, IGameSettings settings)
        {
            _pocket = pocket;
            _timestamp = timestamp;
            _settings = settings;
        }

        public void Transaction(TransactionCurrency currency, string item, int price, int amount)
        {
            // Transactions accumulate for the service's lifetime and are never cleared here, so
            // every snapshot carries all of them since construction.
            _transactions.Add(new Transaction()
            {
                Timestamp = _timestamp.Timestamp,
                Currency = currency,
                Item = item,
                Price = price,
                Amount = amount
            });
        }

        public GameData BuildSnapshot()
        {
            // HasVip takes the pocket's no-ads flag. ToArray gives each snapshot its own arrays,
            // though the Transaction and SaveGame objects inside them are shared with the lists.
            return new GameData()
            {
                Version = Version,
                Coins = _pocket.Currency,
                HasVip = _pocket.HasNoAds,
                MusicVolume = _settings.Music,
                SoundVolume = _settings.Sound, 
                Language = _settings.CurrentLanguage, 
                Transactions = _transactions.ToArray(),
                Saves = _saves.ToArray()
            };
        }
    }
}
