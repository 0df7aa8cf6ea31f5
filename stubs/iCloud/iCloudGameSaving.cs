// Stand-in for Apple's iCloud key-value store as the WelbeVel iCloud plug-in exposes it: kept in memory.
using System.Collections.Generic;

namespace WelbeVel.iCloud
{
    public static class iCloudGameSaving
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue) { return store.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }

        public static int GetInt(string key, int defaultValue) { return store.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }

        public static void SetString(string key, string value) { store[key] = value; }

        public static void SetInt(string key, int value) { store[key] = value; }

        internal static void Clear() { store.Clear(); }
    }
}
