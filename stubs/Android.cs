// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: the
// activity, its package manager and the apps installed (Engine.installedPackages). It answers only
// the calls that the game makes and prints what it starts.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getPackageManager" && className == "android.app.Activity")
				return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
			if (methodName == "getLaunchIntentForPackage" && className == "android.content.pm.PackageManager")
				return Engine.installedPackages.Contains((string)args[0]) ? (T)(object)new AndroidJavaObject("Intent:" + args[0]) : default(T);
			throw new InvalidOperationException("No method " + methodName + " on " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "startActivity" || className != "android.app.Activity")
				throw new InvalidOperationException("No method " + methodName + " on " + className);
			Engine.Print("startActivity: " + ((AndroidJavaObject)args[0]).className);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && className == "com.unity3d.player.UnityPlayer")
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			throw new InvalidOperationException("No field " + fieldName + " on " + className);
		}
	}
}
