using System;
using UnityEngine;

/// <summary>
/// Call the other app in android (mainActivity = main)
/// </summary>
/// 
public class CallAnotherApp : MonoBehaviour
{
    void Update()
    {
    }

    /// <summary>
    /// Opens the application with the given package name
    /// nameID is the package name of the app to open
    /// If nameID app does not exist is then redirected to the link
    /// </summary>
    /// <param name="nameID"></param>
    public static void OpenApp(string nameID, string url)
    {
        bool flag = false;
        string package = nameID;
        AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activityJO = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject PackageManager = activityJO.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject aJO = null;
        try
        {
            aJO = PackageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package);
        }
        catch (Exception)
        {
            flag = true;
        }

        if (flag || aJO == null)
        {
            Application.OpenURL(url);
        }
        else
        {
            activityJO.Call("startActivity", aJO);
        }
        androidJC.Dispose();
        activityJO.Dispose();
        PackageManager.Dispose();
        if (aJO != null)
        {
            aJO.Dispose();
        }

    }
}
