// Stand-in for the Firebase SDK (app, analytics, remote config); there is no server. Analytics prints what it
// is told. Remote config's server is a JSON file of key to string, at the path that the environment variable
// REMOTE_CONFIG_FILE gives; a fetch with no such file fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>
        /// Always Available in this stub, whereas the SDK checks the device's Google Play services.
        /// </summary>
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        public static Task<DependencyStatus> FixDependenciesAsync() => Task.FromResult(CheckDependencies());
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled) => Debug.Log("Analytics collection enabled: " + enabled);
        public static void SetUserProperty(string name, string property) => Debug.Log("Analytics user property " + name + ": " + property);
        public static void SetUserId(string userId) => Debug.Log("Analytics user id: " + userId);
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }

    public enum FetchFailureReason { Invalid, Throttled, Error }

    public struct ConfigValue
    {
        public string StringValue { get; internal set; }
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        static IDictionary<string, object> defaults = new Dictionary<string, object>();
        static Dictionary<string, string> fetched, active = new Dictionary<string, string>();

        public static ConfigInfo Info { get; } = new ConfigInfo();
        public static IEnumerable<string> Keys => defaults.Keys.Union(active.Keys);

        public static void SetDefaults(IDictionary<string, object> values) => defaults = values;

        /// <summary>
        /// cacheExpiration is ignored here and the file is read at once on every call, whereas the
        /// SDK serves cached values younger than cacheExpiration and may throttle.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            try
            {
                fetched = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Environment.GetEnvironmentVariable("REMOTE_CONFIG_FILE")));
                Info.LastFetchStatus = LastFetchStatus.Success;
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                Info.LastFetchStatus = LastFetchStatus.Failure;
                Info.LastFetchFailureReason = FetchFailureReason.Error;
                return Task.FromException(e);
            }
        }

        public static bool ActivateFetched()
        {
            if (fetched == null)
                return false;
            active = fetched;
            fetched = null;
            return true;
        }

        public static ConfigValue GetValue(string key) => new ConfigValue
        {
            StringValue = active.TryGetValue(key, out string value) ? value : defaults.TryGetValue(key, out object byDefault) ? byDefault?.ToString() : string.Empty
        };
    }
}
