/*
 * Builds analytics events and passes them to the analytics API of the social-network manager.
 * Callers either use SendEvent directly or one of the Send...Analytic helpers. The helpers first
 * turn resource changes into signed, localized summary strings and currency totals through
 * GetDeltaResources. SendEvent then appends a fixed set of player fields (currency balances and
 * totals, client versions, level and tutorial state) through AddCommonFields. TryToAddCommonParam
 * reads each field either live from the loaded game state or from stored prefs when content is not
 * loaded yet.
 */
using Assets.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Common
{
    public static class AnalyticManager
    {
        /// <summary>
        /// Both currency types are looked up from the admin data on every access, so Toolbox must
        /// be set up whenever they are read.
        /// </summary>
        private static ResourceType HardCurrencyType => Toolbox.Instance.AdminData.ResourceTypes.CrystallsType;
        private static ResourceType SoftCurrencyType => Toolbox.Instance.AdminData.ResourceTypes.CoinsType;

        /// <summary>
        /// Copies the pairs into a dictionary, adds the common fields and posts the result under
        /// the enum name of the table. Keys must be unique across the given pairs and the common
        /// field names, because Dictionary.Add throws on a repeated key. A null value passed here,
        /// such as item_id, is kept.
        /// </summary>
        public static void SendEvent(AnalyticEventTable groupOfEvents, params KeyValuePair<string, object>[] parameters)
        {
            Dictionary<string, object> paramatersAsDictionary = new Dictionary<string, object>();
            for (int i = 0; i < parameters.Length; i++)
            {
                var paramKey = parameters[i];
                paramatersAsDictionary.Add(paramKey.Key, paramKey.Value);
            }

            AddCommonFields(ref paramatersAsDictionary);

            // With no social-network manager the event is dropped and nothing is reported.
            if (Toolbox.Instance.AllSocialNetworksManager != null)
                Toolbox.Instance.AllSocialNetworksManager.KongregateManager.API.Analytics.AddEvent(groupOfEvents.ToString(), paramatersAsDictionary);
        }

        /// <summary>
        /// The dictionary is passed by ref so that a null argument can be replaced by a new
        /// dictionary that the caller then sees.
        /// </summary>
        public static void AddCommonFields(ref Dictionary<string, object> paramatersAsDictionary)
        {
            if (paramatersAsDictionary == null)
            {
                paramatersAsDictionary = new Dictionary<string, object>();
            }

            var playerDataObserver = Toolbox.Instance.PlayerObserverData;
            // Each getter is wrapped in a lambda so it only runs after TryToAddCommonParam has
            // checked that content is loaded. The default value and the type are used only by the
            // stored-prefs fallback.
            TryToAddCommonParam(AnalyticEventParamNames.hard_currency_balance.ToString(), (() =>
            {
                return playerDataObserver.ResourceItems.Find(HardCurrencyType).Count;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.hard_currency_spent.ToString(), (() =>
            {
                return playerDataObserver.PlayerData.Analytics.HardCurrencySpent;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.hard_currency_earned.ToString(), (() =>
            {
                return playerDataObserver.PlayerData.Analytics.HardCurrencyEarned;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.soft_currency_balance.ToString(), (() =>
            {
                return playerDataObserver.ResourceItems.Find(SoftCurrencyType).Count;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.soft_currency_spent.ToString(), (() =>
            {
                return playerDataObserver.PlayerData.Analytics.SoftCurrencySpent;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.soft_currency_earned.ToString(), (() =>
            {
                return playerDataObserver.PlayerData.Analytics.SoftCurrencyEarned;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.client_version.ToString(), (() =>
            {
                return Toolbox.Instance.VersionClientBuild;
            }), Toolbox.Instance.VersionClientBuild, typeof(string), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.first_client_version.ToString(), (() =>
            {
                return Toolbox.Instance.PlayerObserverData.PlayerData.Analytics.FirstClientVersion;
            }), null, typeof(string), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.player_level.ToString(), (() =>
            {
                return Toolbox.Instance.PlayerObserverData.PlayerData.Level;
            }), -1, typeof(int), ref paramatersAsDictionary);
            TryToAddCommonParam(AnalyticEventParamNames.tutorial_completed.ToString(), (() =>
            {
                return Toolbox.Instance.TutorialManager.IsTutorialComplete;
            }), false, typeof(bool), ref paramatersAsDictionary);
        }

        /// <summary>
        /// Uses the live getter when content is loaded and the stored prefs value for this key
        /// otherwise. An exception from either path is logged and leaves the value null. A null
        /// value is not added, so a failing field is missing from the event and the event is still
        /// sent.
        /// </summary>
        public static void TryToAddCommonParam(string key, Func<object> actionToGetValue, object defaultValue, Type typeOfValue, ref Dictionary<string, object> paramsDictionary)
        {
            object valueForAnalitics = null;
            try
            {
                if (Toolbox.Instance.ContentIsLoaded)
                {
                    valueForAnalitics = actionToGetValue.Invoke();
                }
                else
                {
                    valueForAnalitics = PlayerPrefsData.AnalyticsGetValue(key, defaultValue, typeOfValue);
                }
            }
            catch (Exception e)
            {
                SystemInformationController.Debug("Analytic param " + key + " can't be set. Error: " + e, false);
            }
            if (valueForAnalitics != null)
            {
                // Add throws if the key is already present, and this call is outside the try
                // block.
                paramsDictionary.Add(key, valueForAnalitics);
            }
        }

        /// <summary>
        /// Converts the requirements to name/count pairs, keeping the sign of each count, and hands
        /// them to the pair overload.
        /// </summary>
        public static string[] GetDeltaResources(List<Requirement> deltaResources, out int hardCurrencyContains, out int softCurrencyContains)
        {
            List<KeyValuePair<string, int>> keyValuePairs = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < deltaResources.Count; i++)
            {
                var requirement = deltaResources[i];
                keyValuePairs.Add(new KeyValuePair<string, int>(requirement.GetName(), requirement.Count));
            }
            return GetDeltaResources(keyValuePairs, out hardCurrencyContains, out softCurrencyContains);
        }

        /// <summary>
        /// Formats each entry as sign, absolute amount, a space and the localized key, with ", " on
        /// every entry except the last. It also sums the values whose key equals the Name of the
        /// hard or soft currency type. Example: the pairs (hard name, -5) and (wood, 10) give ["-5
        /// &lt;hard&gt;, ", "+10 &lt;wood&gt;"], with hard = -5 and soft = 0. A zero amount is
        /// written with a minus sign, as "-0".
        /// </summary>
        public static string[] GetDeltaResources(List<KeyValuePair<string, int>> deltaResources, out int hardCurrencyContains, out int softCurrencyContains)
        {
            List<string> deltaResourcesSummary = new List<string>();
            hardCurrencyContains = 0;
            softCurrencyContains = 0;
            for (int i = 0; i < deltaResources.Count; i++)
            {
                var resource = deltaResources[i];
                deltaResourcesSummary.Add(
                    (resource.Value > 0 ? "+" : "-") +
                    Math.Abs(resource.Value) + " " +
                    Localization.Get(resource.Key) +
                    (i < deltaResources.Count - 1 ? ", " : string.Empty)
                    );
                if (resource.Key == HardCurrencyType.Name)
                {
                    hardCurrencyContains += resource.Value;
                }
                if (resource.Key == SoftCurrencyType.Name)
                {
                    softCurrencyContains += resource.Value;
                }
            }
            // An empty input yields null instead of an empty array, and that null is sent as the
            // summary value.
            return deltaResourcesSummary.Count > 0 ? deltaResourcesSummary.ToArray() : null;
        }

        /// <summary>
        /// Records a boost as spending its computed cost in the crystals type, which is the hard
        /// currency type. A cost of 30 gives the summary ["-30 &lt;name&gt;"], hard_currency_change
        /// -30 and soft_currency_change 0.
        /// </summary>
        public static void SendAccelerateAnalytic(AnalyticEventSubtype subtype, int timeLeft, string contextOfOffer)
        {
            var cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(timeLeft);
            int hardCurrencyContains;
            int softCurrencyContains;
            var deltaResources = GetDeltaResources(new List<KeyValuePair<string, int>>()
            {
                new KeyValuePair<string, int>(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.Name, -cost)
            }, out hardCurrencyContains, out softCurrencyContains);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.ProcessAccelerated.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), subtype.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), timeLeft),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), contextOfOffer)
                );
        }
        /// <summary>
        /// Tolls are negated and rewards kept positive in one list, so the currency changes are net
        /// amounts: a toll of 20 hard and a reward of 5 hard give -15. Either list may be null and
        /// is then skipped. With both null the summary is null and both changes are 0, and
        /// time_left is always 0.
        /// </summary>
        public static void SendRestoreAnalytic(AnalyticEventSubtype subtype, List<Requirement> tollForRestore, List<Requirement> rewardForRestore, string contextOfOffer)
        {
            int hardCurrencyContains;
            int softCurrencyContains;
            List<KeyValuePair<string, int>> keyValuePairs = new List<KeyValuePair<string, int>>();
            if (tollForRestore != null)
            {
                for (int i = 0; i < tollForRestore.Count; i++)
                {
                    var toll = tollForRestore[i];
                    keyValuePairs.Add(new KeyValuePair<string, int>(toll.GetName(), -toll.Count));
                }
            }
            if (rewardForRestore != null)
            {
                for (int i = 0; i < rewardForRestore.Count; i++)
                {
                    var reward = rewardForRestore[i];
                    keyValuePairs.Add(new KeyValuePair<string, int>(reward.GetName(), reward.Count));
                }
            }
            var deltaResources = GetDeltaResources(keyValuePairs, out hardCurrencyContains, out softCurrencyContains);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.BuildingRestored.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), subtype.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyContains),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), contextOfOffer)
                );
        }

        /// <summary>
        /// Sends the stage timings unchanged under the millisecond keys, together with the
        /// formatted current time and the operating-system family enum value.
        /// </summary>
        public static void SendLoadingStageAnalytic(string stageName, float timeStage, float timeFull)
        {
            AnalyticManager.SendEvent(AnalyticEventTable.loading_ends,
                new KeyValuePair<string, object>(AnalyticEventParamNames.loading_type.ToString(), stageName),
                new KeyValuePair<string, object>(AnalyticEventParamNames.load_time_ms.ToString(), timeStage),
                new KeyValuePair<string, object>(AnalyticEventParamNames.load_time_full_ms.ToString(), timeFull),
                new KeyValuePair<string, object>(AnalyticEventParamNames.date.ToString(), TimeUtils.FormatCurrentTimeTechnical()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.platform.ToString(), SystemInfo.operatingSystemFamily)
                );
        }
    }
}
