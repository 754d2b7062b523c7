/*
 * Wraps Android Java calls behind a lazily created singleton that reads the app version, checks
 * whether a package is installed, opens the developer's store page and reads the network country
 * code. Each Android method reaches the current activity through the UnityPlayer class, then goes
 * to the application context or a system service. Every Java proxy is disposed through nested
 * using blocks. Initialize must be called to fill clientVersion. The Android calls rely on
 * AndroidJavaClass, which works only in an Android player.
 */
using System;
using UnityEngine;

public class PlatformToolsManager : MonoBehaviour
{
    private static PlatformToolsManager _instance;
    /// <summary>
    /// First access creates a GameObject with this component and marks it DontDestroyOnLoad, so the
    /// same instance survives scene loads. A copy placed in a scene is never assigned to _instance.
    /// </summary>
    public static PlatformToolsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("PlatformToolsManager");
                _instance = gameObject.AddComponent<PlatformToolsManager>();
                DontDestroyOnLoad(gameObject);
            }
            
            return _instance;
        }
    }

    /// <summary>
    /// Empty until Initialize runs, then holds Application.version.
    /// </summary>
    public string clientVersion = string.Empty;

    public void Initialize()
    {
        clientVersion = GetAppBundleVersion();
    }

    public string GetAppBundleVersion()
    {
        return Application.version;
    }

    /// <summary>
    /// Returns true when the package manager gives a launch intent for bundleID. A package with no
    /// launchable activity, or an exception from the call, leaves launchIntent null and yields
    /// false. The intent proxy is disposed before returning true.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaObject launchIntent = null;

        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                {
                    using (var packageManager = context.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        try
                        {
                            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
                        }
                        catch (Exception e)
                        {
                            Debug.Log("exception" + e.Message);
                        }

                        if (launchIntent == null)
                        {
                            return false;
                        }
                        else
                        {
                            launchIntent.Dispose();
                            return true;
                        }
                    }
                }
            }
        }
    }

    public void OpenMoregame()
    {
        string installerName = string.Empty;

        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext"))
                {
                    using (var packageManager = context.Call<AndroidJavaObject>("getPackageManager"))
                    {
                        try
                        {
                            installerName = packageManager.Call<string>("getInstallerPackageName", "com.android.vending");
                        }
                        catch (Exception)
                        {
                            // A device throws for a package that is not installed; the name stays
                            // empty and the browser opens the page.
                        }
                        
                        // An empty name opens the developer page through OpenURL. Otherwise the
                        // store app's own launch intent is reused: it becomes a VIEW intent in the
                        // BROWSABLE category with the page as its data, and the current activity
                        // starts it.
                        if (string.IsNullOrEmpty(installerName))
                        {
                            Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
                        }
                        else
                        {
                            using (AndroidJavaClass UrlClass = new AndroidJavaClass("android.net.Uri"))
                            {
                                using (AndroidJavaObject myUri = UrlClass.CallStatic<AndroidJavaObject>("parse", "http://play.google.com/store/apps/dev?id=DEVELOPER_ID"))
                                {
                                    using (AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.android.vending"))
                                    {
                                        launchIntent.Call<AndroidJavaObject>("setAction", "android.intent.action.VIEW");
                                        launchIntent.Call<AndroidJavaObject>("addCategory", "android.intent.category.BROWSABLE");
                                        launchIntent.Call<AndroidJavaObject>("setData", myUri);
                                    
                                        currentActivity.Call("startActivity", launchIntent);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Each call returns a new random GUID in upper case, a 36-character string of hex digits and
    /// hyphens; nothing stores it, so two calls never return the same value.
    /// </summary>
    public string GetDeviceUUID()
    {
        return Guid.NewGuid().ToString().ToUpper();
    }

    /// <summary>
    /// Reads the ISO country code of the current network from the telephony service. Android gives
    /// a lowercase two-letter code such as "fr", or an empty string when none is known, and either
    /// result replaces the "none" default.
    /// </summary>
    public string GetGDPRCountryCode()
    {
        string code = "none";

        // TelephonyManager has no public constructor; the activity gives it as the "phone" service.
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (var manager = currentActivity.Call<AndroidJavaObject>("getSystemService", "phone"))
                {
                    code = manager.Call<string>("getNetworkCountryIso");
                }
            }
        }

        return code;
    }
}
