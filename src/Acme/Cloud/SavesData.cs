/*
 * Serializable shapes of the saved game: a GameData snapshot holding settings, coins, transactions
 * and per-uid save strings.
 */
using System;

namespace Acme.Cloud
{
    [Serializable]
    public class GameData
    {
        public int Version;
        public int Coins;
        public bool HasVip;
        public Transaction[] Transactions;
        public SaveGame[] Saves;
        public float MusicVolume = 1.0f;
        public float SoundVolume = 1.0f;
        public string Language = "en";
    }

    [Serializable]
    public class SaveGame
    {
        public string Uid;
        public string Data;
    }

    [Serializable]
    public class Transaction
    {
        public long Timestamp;
        public TransactionCurrency Currency;
        public string Item;
        public int Price;
        public int Amount;
    }
}
