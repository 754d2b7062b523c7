// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject), a device that is not here: only the calls PlatformToolsManager makes, answered from settings the host gives.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Host: what TelephonyManager.getNetworkCountryIso answers (env GAME_NETWORK_COUNTRY; "" as on a device without a network).</summary>
        public static string NetworkCountryIso;
        /// <summary>Host: the packages installed on the device (env GAME_INSTALLED_PACKAGES, comma separated).</summary>
        public static readonly List<string> InstalledPackages = new List<string>();
        /// <summary>Host: what getInstallerPackageName answers for an installed package (env GAME_INSTALLER; null when side-loaded).</summary>
        public static string InstallerPackageName;
        /// <summary>Host: every intent given to the activity's startActivity, in order.</summary>
        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();
        /// <summary>For a test's own call only: fail where a device fails — a TelephonyManager has no public constructor, and asking the installer of a package not installed throws.</summary>
        public static bool DeviceErrors;

        static AndroidJavaObject()
        {
            Settings();
            Engine.Resetting += Settings;
        }

        private static void Settings()
        {
            NetworkCountryIso = Environment.GetEnvironmentVariable("GAME_NETWORK_COUNTRY") ?? "";
            InstalledPackages.Clear();
            InstalledPackages.AddRange((Environment.GetEnvironmentVariable("GAME_INSTALLED_PACKAGES") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            InstallerPackageName = Environment.GetEnvironmentVariable("GAME_INSTALLER");
            StartedActivities.Clear();
            DeviceErrors = false;
        }

        /// <summary>The Java class of this object, e.g. "android.content.Intent".</summary>
        public string JavaClass { get; private set; }
        /// <summary>An intent's package, action, categories and data; a uri's text.</summary>
        public string Package { get; private set; }
        public string Action { get; private set; }
        public readonly List<string> Categories = new List<string>();
        public AndroidJavaObject Data { get; private set; }
        public string Text { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            if (DeviceErrors && className == "android.telephony.TelephonyManager") throw new MissingMethodException(className, "<init>");
            JavaClass = className;
        }

        private AndroidJavaObject() { }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args)
        {
            switch (JavaClass + "." + methodName)
            {
                case "android.telephony.TelephonyManager.getNetworkCountryIso": return NetworkCountryIso;
                case "android.app.Activity.getApplicationContext": return new AndroidJavaObject("android.content.Context");
                case "android.app.Activity.getSystemService": return new AndroidJavaObject { JavaClass = "android.telephony.TelephonyManager" };
                case "android.content.Context.getPackageManager": return new AndroidJavaObject("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage":
                    return InstalledPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") { Package = (string)args[0] } : null;
                case "android.content.pm.PackageManager.getInstallerPackageName":
                    if (DeviceErrors && !InstalledPackages.Contains((string)args[0])) throw new ArgumentException((string)args[0]);
                    return InstalledPackages.Contains((string)args[0]) ? InstallerPackageName : null;
                case "android.content.Intent.setAction": Action = (string)args[0]; return this;
                case "android.content.Intent.addCategory": Categories.Add((string)args[0]); return this;
                case "android.content.Intent.setData": Data = (AndroidJavaObject)args[0]; return this;
                case "android.app.Activity.startActivity": StartedActivities.Add((AndroidJavaObject)args[0]); return null;
            }
            throw new MissingMethodException(JavaClass, methodName);
        }

        public void Dispose() { }

        internal static AndroidJavaObject Uri(string text) { return new AndroidJavaObject("android.net.Uri") { Text = text }; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            if (JavaClass == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            throw new MissingFieldException(JavaClass, fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (JavaClass == "android.net.Uri" && methodName == "parse") return (T)(object)Uri((string)args[0]);
            throw new MissingMethodException(JavaClass, methodName);
        }
    }
}
