/*
 * What the game keeps on the device between launches, in PlayerPrefs: the player's choices for
 * sound and music, the nickname given in the first-launch intro (so a launch without it is the
 * first one), purchases that the store finished but the server has not confirmed yet, and values
 * that analytics reads before the game content is loaded.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Entities
{
    public static class PlayerPrefsData
    {
        /// <summary>
        /// Key names are what stored values are found under, so renaming one makes the value
        /// already on the device unreadable.
        /// </summary>
        private const string _playerNicknameKey = "PlayerNickname";
        private const string _soundOnKey = "IsSoundOn";
        private const string _musicOnKey = "IsMusicOn";
        private const string _unfinishedTransactionsKey = "UnfinishedTransactions";

        /// <summary>
        /// Serialized to JSON by its public fields; Receipt identifies a transaction in the add,
        /// find and remove methods.
        /// </summary>
        public class UnfinishedTransactionData
        {
            public string Receipt;
            public string ProductId;
            public int CurrencyId;
            public int OfferId;

            public UnfinishedTransactionData(string receipt, string productId, int currencyId, int offerId)
            {
                Receipt = receipt;
                ProductId = productId;
                CurrencyId = currencyId;
                OfferId = offerId;
            }
        }

        public static bool IsFirstLaunch
        {
            // Any stored nickname, even an empty one, ends the first launch.
            get { return !PlayerPrefs.HasKey(_playerNicknameKey); }
        }

        /// <summary>
        /// Read as an empty string when never set; the setter saves at once and so ends
        /// IsFirstLaunch.
        /// </summary>
        public static string PlayerNickname
        {
            get { return PlayerPrefs.GetString(_playerNicknameKey, string.Empty); }
            set
            {
                PlayerPrefs.SetString(_playerNicknameKey, value);
                PlayerPrefs.Save();
            }
        }

        public static bool IsSoundOn
        {
            // Sound and music default to on when never set, and each setter saves PlayerPrefs at
            // once.
            get { return PlayerPrefs.GetInt(_soundOnKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(_soundOnKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public static bool IsMusicOn
        {
            get { return PlayerPrefs.GetInt(_musicOnKey, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(_musicOnKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        #region Unfinished transactions

        private static List<UnfinishedTransactionData> ReadUnfinishedTransactions()
        {
            var json = PlayerPrefs.GetString(_unfinishedTransactionsKey, string.Empty);
            List<UnfinishedTransactionData> transactions = null;
            if (!string.IsNullOrEmpty(json))
            {
                // Missing data, empty data and JSON null all give an empty list, so callers never
                // see null.
                transactions = JsonConvert.DeserializeObject<List<UnfinishedTransactionData>>(json);
            }
            return transactions ?? new List<UnfinishedTransactionData>();
        }

        private static void WriteUnfinishedTransactions(List<UnfinishedTransactionData> transactions)
        {
            // The whole list is rewritten each time.
            PlayerPrefs.SetString(_unfinishedTransactionsKey, JsonConvert.SerializeObject(transactions));
            PlayerPrefs.Save();
        }

        public static void AddUnfinishedTransaction(UnfinishedTransactionData transaction)
        {
            var transactions = ReadUnfinishedTransactions();
            // A transaction with the same receipt is replaced, not duplicated, and the new one
            // goes to the end.
            transactions.RemoveAll(x => x.Receipt == transaction.Receipt);
            transactions.Add(transaction);
            WriteUnfinishedTransactions(transactions);
        }

        public static UnfinishedTransactionData FindUnfinishedTransaction(string receipt)
        {
            // Reads and parses the stored list on every call; returns null when no transaction has
            // this receipt.
            return ReadUnfinishedTransactions().Find(x => x.Receipt == receipt);
        }

        public static void RemoveUnfinishedTransaction(string receipt)
        {
            var transactions = ReadUnfinishedTransactions();
            // Saves only when something was removed.
            if (transactions.RemoveAll(x => x.Receipt == receipt) > 0)
            {
                WriteUnfinishedTransactions(transactions);
            }
        }

        #endregion

        /// <summary>
        /// Values that analytics asks for before content loads: a missing key returns the default,
        /// and the requested type picks the getter.
        /// </summary>
        public static object AnalyticsGetValue(string key, object defaultValue, Type typeOfValue)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }

            if (typeOfValue == typeof(int))
            {
                return PlayerPrefs.GetInt(key);
            }
            if (typeOfValue == typeof(bool))
            {
                // Booleans are stored as ints, and any non-zero value reads as true.
                return PlayerPrefs.GetInt(key) != 0;
            }
            if (typeOfValue == typeof(float))
            {
                return PlayerPrefs.GetFloat(key);
            }
            // Every other type, including string, is read as a string.
            return PlayerPrefs.GetString(key);
        }
    }
}
