// A plain stand-in for the Unity engine, which can't be had here: only the members that src/
// calls, enough for the analytics code to run in a console program or a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public class Object
	{
		private bool destroyed;

		/// <summary>
		/// Marks the object destroyed at once; from then on it compares equal to null, as in Unity.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null)
			{
				obj.destroyed = true;
			}
		}

		/// <summary>
		/// There are no scenes here, so every object already outlives a scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		private static bool IsNull(Object obj)
		{
			return (object)obj == null || obj.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}
	}

	public class GameObject : Object
	{
		public GameObject(string name)
		{
		}

		/// <summary>
		/// As in Unity, only a class derived from MonoBehaviour can be added: asked for MonoBehaviour
		/// itself, it logs and returns null.
		/// </summary>
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			if (typeof(T) == typeof(MonoBehaviour))
			{
				Debug.Log("AddComponent: MonoBehaviour itself can't be added");
				return null;
			}
			T component = new T();
			component.gameObject = this;
			return component;
		}
	}

	public class MonoBehaviour : Object
	{
		internal GameObject gameObject;

		/// <summary>
		/// Steps the coroutine to its end at once, and stops stepping once its GameObject is destroyed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (gameObject != null && routine.MoveNext())
			{
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// A real HTTP request through System.Net.Http, which honours the http_proxy setting. It is done
	/// by the time the constructor returns.
	/// </summary>
	public class WWW
	{
		public bool isDone { get; private set; }

		public string error { get; private set; }

		public string text { get; private set; }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			using (HttpClient client = new HttpClient())
			{
				try
				{
					HttpResponseMessage response = form == null
						? client.GetAsync(url).GetAwaiter().GetResult()
						: client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
					{
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (HttpRequestException e)
				{
					error = e.Message;
					text = string.Empty;
				}
			}
			isDone = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public enum SystemLanguage
	{
		Chinese,
		English,
		French,
		German,
		Italian,
		Japanese,
		Portuguese,
		Russian,
		Spanish,
		Unknown
	}

	public static class Application
	{
		/// <summary>
		/// The folder in UNITY_PERSISTENT_DATA_PATH, else the current directory.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory();
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
				{
					case "zh": return SystemLanguage.Chinese;
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get
			{
				return RuntimeInformation.OSDescription;
			}
		}

		/// <summary>
		/// The machine id in /etc/machine-id where there is one, else the machine name.
		/// </summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
			}
		}

		public static string deviceModel
		{
			get
			{
				return RuntimeInformation.OSArchitecture.ToString();
			}
		}
	}

	/// <summary>
	/// Unity's bridge to Java objects on a device. Here the device is this process: the running
	/// activity stands for the host program, and its version is the entry assembly's.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			if (methodName == "getVersion" && args.Length == 1 && args[0] is AndroidJavaObject)
			{
				return (T)(object)Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
			}
			throw new MissingMethodException(className, methodName);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			}
			throw new MissingFieldException(GetType().Name, fieldName);
		}
	}
}
