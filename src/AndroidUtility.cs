using UnityEngine;

public static class AndroidUtility
{
	/// <summary>
	/// Returns the app version string from the Java helper's getVersion, passing it the current
	/// Unity activity.
	/// </summary>
	public static string getVersion()
	{
		using (AndroidJavaObject androidJavaObject = new AndroidJavaObject("com.seltalio.frisbee.UnityUtility"))
		{
			using AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			using (AndroidJavaObject androidJavaObject2 = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return androidJavaObject.Call<string>("getVersion", new object[1] { androidJavaObject2 });
			}
		}
	}
}
