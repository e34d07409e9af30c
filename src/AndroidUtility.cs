/*
 * Returns a version string from a Java helper class by calling its getVersion method with the
 * current Unity activity; every Java handle is disposed on return.
 */
using UnityEngine;

public static class AndroidUtility
{
	public static string getVersion()
	{
		using (AndroidJavaObject unityUtility = new AndroidJavaObject("com.seltalio.frisbee.UnityUtility"))
		{
			using AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return unityUtility.Call<string>("getVersion", currentActivity);
			}
		}
	}
}
