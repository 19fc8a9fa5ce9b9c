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
        bool isLaunchError = false;
        AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activityJO = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManagerJO = activityJO.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject intentJO = null;
        try
        {
            intentJO = packageManagerJO.Call<AndroidJavaObject>("getLaunchIntentForPackage", nameID);
        }
        catch (Exception)
        {
            isLaunchError = true;
        }

        if (isLaunchError || intentJO == null)
        {
            Application.OpenURL(url);
        }
        else
        {
            activityJO.Call("startActivity", intentJO);
        }
        androidJC.Dispose();
        activityJO.Dispose();
        packageManagerJO.Dispose();
        if (intentJO != null)
        {
            intentJO.Dispose();
        }

    }
}
