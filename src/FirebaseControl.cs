/*
 * Starts Firebase analytics and pulls remote config values that set the sale, coin shop and pack
 * prices. Start keeps one persistent instance, begins a remote config fetch, then checks or
 * repairs Firebase dependencies before turning on analytics. When the fetch ends, FetchComplete
 * activates the values, parses the packsale, inappproduct and inapppack strings, and hands the
 * results to the static callbacks in GlobalFunction and GlobalCoinFunction. Those callbacks must
 * be registered before the fetch finishes to receive anything. Parse errors for each key are
 * caught separately, so one bad value does not stop the others.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;

public class FirebaseControl : MonoBehaviour
{

    private static FirebaseControl _instance = null;
    /// <summary>
    /// Starts as UnavailableOther until Start checks dependencies, and is reassigned inside the
    /// continuation after FixDependenciesAsync.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    // Start is called before the first frame update
    void Start()
    {
        // A later copy destroys itself here, and the first one is kept across scene loads.
        if (_instance){
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            // The fetch starts before the dependency check, so it does not wait for
            // FixDependenciesAsync to finish.
            FetchData();
            dependencyStatus = FirebaseApp.CheckDependencies();
            if (dependencyStatus != DependencyStatus.Available)
            {
                // When dependencies are missing, the repair runs asynchronously. Analytics is set
                // up only if a second check reports Available; otherwise only an error is logged.
                FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
                {
                    dependencyStatus = FirebaseApp.CheckDependencies();
                    if (dependencyStatus == DependencyStatus.Available)
                    {
                        InitializeFirebase();
                    }
                    else
                    {
                        Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
                    }
                });
            }
            else
            {
                InitializeFirebase();
            }
        }
    }

    private void InitializeFirebase()
    {
        Debug.Log("Enabling data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        Debug.Log("Set user properties.");
        // A fixed user property and a fixed user ID are set, the same for every install.
        FirebaseAnalytics.SetUserProperty("runarcherfightandroid", "Google");
        // Set the user ID.
        FirebaseAnalytics.SetUserId("archer_user_android");
    }
    public void FetchData()
    {
        // Empty-string defaults for the three keys read in FetchComplete. An empty packsale makes
        // int.Parse throw, so no sale array is sent.
        Dictionary<string, object> defaults = new Dictionary<string, object>();
        defaults.Add("packsale", string.Empty);
        defaults.Add("inappproduct", string.Empty);
        defaults.Add("inapppack", string.Empty);
        FirebaseRemoteConfig.SetDefaults(defaults);

        Debug.Log("Fetching data...");
        // A zero cache expiration asks for fresh values on each call instead of reusing cached
        // ones. The service may still throttle the request, which FetchComplete logs.
        Task fetchTask = FirebaseRemoteConfig.FetchAsync(
            TimeSpan.Zero);
        fetchTask.ContinueWith(FetchComplete);
    }
    void FetchComplete(Task fetchTask)
    {
        // The task state is only logged. The processing below goes by FirebaseRemoteConfig.Info
        // whatever the task outcome.
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Fetched values become active here, before GetValue reads them in the loop below.
                FirebaseRemoteConfig.ActivateFetched();
                {
                    {
                        int[] array = null;
                        bool isSaleParsed = true;
                        // Each key is matched by name, and keys other than the three are skipped.
                        var enumerator = FirebaseRemoteConfig.Keys.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current.Equals("packsale"))
                            {
                                var result = FirebaseRemoteConfig.GetValue(enumerator.Current);
                                try
                                {
                                    // packsale is a comma list of integers, for example "10,20,30"
                                    // giving {10, 20, 30}. The array is allocated before parsing,
                                    // so a bad entry such as "10,x" still leaves it non-null. Only
                                    // isSaleParsed stops it from being sent.
                                    int splitLength = result.StringValue.Split(',').Length;
                                    array = new int[splitLength];
                                    for (int i = 0; i < splitLength; i++)
                                    {
                                        array[i] = int.Parse(result.StringValue.Split(',')[i]);
                                    }
                                }
                                catch (Exception e)
                                {
                                    isSaleParsed = false;
                                }
                            }
                            else if (enumerator.Current.Equals("inappproduct"))
                            {
                                var result = FirebaseRemoteConfig.GetValue(enumerator.Current);
                                // inappproduct holds colon-separated entries, each a coin count, a
                                // dash and a price text. Exactly the first eight entries are read.
                                int splitLength = result.StringValue.Split(':').Length;
                                if (splitLength > 0)
                                {

                                    try
                                    {
                                        GlobalCoinFunction.returnshopcoinValue(new GlobalCoinFunction.ShopCoinInformation
                                        {
                                            items = new GlobalCoinFunction.ShopCoinItem[]{
                                      new GlobalCoinFunction.ShopCoinItem
                                      {
                                          // For an entry "500-0.99", coin becomes 500 and price
                                          // stays the string "0.99". Any of these throws: fewer
                                          // than eight entries, a missing dash, a non-integer
                                          // count, or an unset returnshopcoinValue. The exception
                                          // is swallowed and no shop data is sent. Entries past
                                          // the eighth are ignored.
                                          coin = int.Parse(result.StringValue.Split(':')[0].Split('-')[0]),
                                          price = result.StringValue.Split(':')[0].Split('-')[1]
                                      },
                                       new GlobalCoinFunction.ShopCoinItem
                                       {
                                           coin = int.Parse(result.StringValue.Split(':')[1].Split('-')[0]),
                                           price = result.StringValue.Split(':')[1].Split('-')[1]
                                       },
                                        new GlobalCoinFunction.ShopCoinItem
                                        {
                                            coin = int.Parse(result.StringValue.Split(':')[2].Split('-')[0]),
                                            price = result.StringValue.Split(':')[2].Split('-')[1]
                                        },
                                         new GlobalCoinFunction.ShopCoinItem
                                         {
                                             coin = int.Parse(result.StringValue.Split(':')[3].Split('-')[0]),
                                             price = result.StringValue.Split(':')[3].Split('-')[1]
                                         },
                                          new GlobalCoinFunction.ShopCoinItem
                                          {
                                              coin = int.Parse(result.StringValue.Split(':')[4].Split('-')[0]),
                                              price = result.StringValue.Split(':')[4].Split('-')[1]
                                          },
                                           new GlobalCoinFunction.ShopCoinItem
                                           {
                                               coin = int.Parse(result.StringValue.Split(':')[5].Split('-')[0]),
                                               price = result.StringValue.Split(':')[5].Split('-')[1]
                                           },
                                            new GlobalCoinFunction.ShopCoinItem
                                            {
                                                coin = int.Parse(result.StringValue.Split(':')[6].Split('-')[0]),
                                                price = result.StringValue.Split(':')[6].Split('-')[1]
                                            },
                                             new GlobalCoinFunction.ShopCoinItem
                                             {
                                                 coin = int.Parse(result.StringValue.Split(':')[7].Split('-')[0]),
                                                 price = result.StringValue.Split(':')[7].Split('-')[1]
                                             },
                                      }
                                        });
                                    }
                                    catch (Exception e)
                                    {

                                    }
                                }
                            }
                            else if (enumerator.Current.Equals("inapppack"))
                            {
                                var result = FirebaseRemoteConfig.GetValue(enumerator.Current);
                                // inapppack is a colon list of exactly nine prices read by index,
                                // for example "0.99:1.99:2.99" followed by six more. With fewer
                                // than nine parts an index throws, and parts after the ninth are
                                // ignored.
                                int splitLength = result.StringValue.Split(':').Length;
                                if (splitLength > 0)
                                {
                                    try
                                    {
                                        // Prices take a dot as decimal separator whatever the
                                        // device culture. Any throw, including a null handler, is
                                        // dropped and no pack prices are sent.
                                        GlobalCoinFunction.returnfloatValue(new float[] {
                                      float.Parse(result.StringValue.Split(':')[0], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[1], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[2], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[3], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[4], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[5], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[6], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[7], CultureInfo.InvariantCulture),
                                      float.Parse(result.StringValue.Split(':')[8], CultureInfo.InvariantCulture),
                                        });
                                    }
                                    catch (Exception e)
                                    {

                                    }
                                }
                            }
                        }
                        // The sale array is sent only when packsale was present and every part
                        // parsed. It goes to whatever handler GlobalFunction.requestSale last
                        // registered.
                        if (array != null && array.Length > 0 && isSaleParsed)
                        {
                            GlobalFunction.returnsaleValue(array);
                        }
                    }
                }
                break;
            case LastFetchStatus.Failure:
                // Failure reasons other than Error and Throttled pass without a log.
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                // While a fetch is pending, nothing is activated or parsed.
                Debug.Log("Latest Fetch call still pending.");
                break;
            default:
                Debug.Log("default roi");
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
