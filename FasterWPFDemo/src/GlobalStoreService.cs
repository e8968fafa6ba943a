using System;
using System.Collections.Generic;
using System.Windows;

namespace FasterWPFDemo
{
    /// <summary>
    /// One store per tab control key, holding the tab's actions and controls by name; a tab's
    /// store is cleared when the tab is closed.
    /// </summary>
    public static class GlobalStoreService
    {
        /// <summary>
        /// The keys of the ten tabs, also used as their composite keys on the TabControl.
        /// </summary>
        public static class TabControlGuids
        {
            public static string One = "65d9f7fb-d219-46dd-8986-1f352a5a8f96";
            public static string Two = "60555a3c-9bd5-449d-97dd-3e0a49c84077";
            public static string Three = "d0ae2802-794c-4c74-a6d8-ee52bc5bd4e5";
            public static string Four = "853a69d0-62d6-4bfb-9d30-5927b073f992";
            public static string Five = "0787df01-9ca1-40bd-83c5-559b61bdef00";
            public static string Six = "dc0e67c6-183a-461d-b9f5-22763a9b5b5e";
            public static string Seven = "b7901446-337b-4293-b7c9-f098c96ed6c7";
            public static string Eight = "8b760574-7ffc-4f4c-8036-ecedfa01321a";
            public static string Nine = "a63a91cd-a639-4984-b795-ffbcdeb6b45b";
            public static string Ten = "71685e5b-caf6-438b-a9af-d85828f8076c";
        }

        private static Dictionary<string, Dictionary<string, object>> _stores = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>
        /// Starts every tab with an empty store.
        /// </summary>
        public static void CreateGlobalStores()
        {
            _stores.Clear();
            foreach (string storeGuid in new[] { TabControlGuids.One, TabControlGuids.Two, TabControlGuids.Three, TabControlGuids.Four, TabControlGuids.Five,
                TabControlGuids.Six, TabControlGuids.Seven, TabControlGuids.Eight, TabControlGuids.Nine, TabControlGuids.Ten })
            {
                _stores[storeGuid] = new Dictionary<string, object>();
            }
        }

        private static Dictionary<string, object> Store(string storeGuid)
        {
            Dictionary<string, object> store;
            if (!_stores.TryGetValue(storeGuid, out store))
            {
                store = new Dictionary<string, object>();
                _stores[storeGuid] = store;
            }
            return store;
        }

        public static bool ExistsInGlobalStore(string storeGuid, string key)
        {
            return Store(storeGuid).ContainsKey(key);
        }

        public static T GetFromGlobalStore<T>(string storeGuid, string key)
        {
            return (T)Store(storeGuid)[key];
        }

        /// <summary>
        /// Keeps an action (such as a menu item's) under key, replacing any kept there.
        /// </summary>
        public static void PutInGlobalStore(string storeGuid, string key, Action<object, RoutedEventArgs> value)
        {
            Store(storeGuid)[key] = value;
        }

        /// <summary>
        /// Keeps a control or any other value under key, replacing any kept there.
        /// </summary>
        public static void PutInGlobalStore(string storeGuid, string key, object control)
        {
            Store(storeGuid)[key] = control;
        }

        public static void RemoveFromGlobalStore(string storeGuid, string key)
        {
            Store(storeGuid).Remove(key);
        }

        public static void ClearGlobalStoreByGuid(string storeGuid)
        {
            Store(storeGuid).Clear();
        }
    }
}
