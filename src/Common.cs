/*
 * Gathers app facts once and offers small helpers used across the screens. The static constructor
 * runs on first use of the class. It reads the package name, display label and version name from
 * the current Android activity through JNI, then sets isRoot by probing a fixed list of
 * directories for an su binary. The rest are stateless helpers: a network check, a bounded random
 * value that clusters around a mean, an MD5 hex digest, a signed angle and a minutes:seconds
 * formatter.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;


/// <summary>
/// Common.
/// </summary>
public class Common
{
    public static readonly string ProductName;
    public static readonly string BundleIdentifier;
    public static readonly string BundleVersion;

    public static readonly bool isRoot;

    static Common()
    {
        using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
        {
            using(AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                BundleIdentifier = activity.Call<string>("getPackageName");

                AndroidJavaObject applicationInfo = activity.Call<AndroidJavaObject>("getApplicationInfo");
                using(AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
                {
                    ProductName = packageManager.Call<string>("getApplicationLabel", applicationInfo);
                    using(AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", BundleIdentifier, 0))
                    {
                        BundleVersion = packageInfo.Get<string>("versionName");
                    }
                }
            }
        }


        //root check
        string[] paths = new string[] { "/sbin/", "/system/bin/", "/system/xbin/", 
            "/data/local/xbin/", "/data/local/bin/", "/system/sd/xbin/", 
            "/system/bin/failsafe/", "/data/local/" };

        isRoot = false;
        foreach (String _path in paths)
        {
            // Each path ends in a slash, so this probes names such as /system/bin/su; the first
            // hit stops the search.
            if (File.Exists(_path + "su"))
            {
                isRoot = true;
                break;
            }
        }
    }

    public static bool IsInternetConnection
    {
        get
        {
            // NotReachable falls to the default branch; any carrier or local-network route counts
            // as connected.
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return true;

                default:
                    return false;
            }
        }
    }

    public static float GetRandomGausian(double mu, double sigma)
    {
        // acos of a uniform value in [-1, 1], divided by pi, lies in [0, 1] and is densest near
        // 0.5, so the result stays in [mu - sigma/2, mu + sigma/2] and clusters at mu. For mu 10
        // and sigma 4 the output spans 8 to 12, most often near 10.
        return (float)(sigma * Math.Acos(UnityEngine.Random.Range(-1f, 1f)) / Mathf.PI + mu - sigma / 2);
    }

    public static string CalculateMd5Hash(string input)
    {
        // step 1, calculate MD5 hash from input
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // step 2, convert byte array to hex string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // x2 gives two lowercase hex digits per byte, so the 16-byte digest becomes a
            // 32-character string.
            sb.Append(hash[i].ToString("x2"));
        }
        return sb.ToString();
    }

    public static float Angle(Vector3 delta)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from the world y of delta,
        // giving -180 to 180 from the camera's right; with the camera right along +x, a delta of
        // (1, -1, 0) gives -45.
        return Vector3.Angle(delta, Camera.main.transform.right) * (delta.y < 0 ? -1 : 1);
    }

    /// <summary>
    /// Minutes are counted in full and seconds shown as two digits. 75 s gives "1:15", and 3700 s
    /// gives "61:40".
    /// </summary>
    public static string SecondsToTime(float secs)
    {
        TimeSpan ts = TimeSpan.FromSeconds(secs);
        return string.Format("{0:D1}:{1:D2}", (int)ts.TotalMinutes, ts.Seconds);
    }
}
