/*
 * Holds one play session's timing, locale, OS version, time zone and up to 500 events. A shared
 * instance is filled by LoadSession at start and stamped by EndSession before being added to the
 * container.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CommandCenterSession
{
	private string _gameVersionNumber;

	private string _CC_APIversionNumber;

	private int _startDate;

	private int _endDate;

	private string _language;

	private string _osVersion;

	private string _timeZone;

	private static CommandCenterSession _commandCenterSession;

	private ArrayList _events = new ArrayList();

	/// <summary>
	/// 0 means no session is running; CommandCenter checks this before recording anything.
	/// </summary>
	public int started
	{
		get
		{
			return _startDate;
		}
		set
		{
			_startDate = value;
		}
	}

	public int ended
	{
		get
		{
			return _endDate;
		}
		set
		{
			_endDate = value;
		}
	}

	public string osVersion
	{
		get
		{
			return _osVersion;
		}
		set
		{
			_osVersion = value;
		}
	}

	public string clientVersion
	{
		get
		{
			return _CC_APIversionNumber;
		}
		set
		{
			_CC_APIversionNumber = value;
		}
	}

	public string timezone
	{
		get
		{
			return _timeZone;
		}
		set
		{
			_timeZone = value;
		}
	}

	public string gameVersion
	{
		get
		{
			return _gameVersionNumber;
		}
		set
		{
			_gameVersionNumber = value;
		}
	}

	public string language
	{
		get
		{
			return _language;
		}
		set
		{
			_language = value;
		}
	}

	public ArrayList events
	{
		get
		{
			return _events;
		}
		set
		{
			_events = value;
		}
	}

	public CommandCenterSession()
	{
	}

	public static CommandCenterSession getInstance()
	{
		if (_commandCenterSession == null)
		{
			_commandCenterSession = new CommandCenterSession();
		}
		return _commandCenterSession;
	}

	public void LoadSession()
	{
		// Unix epoch seconds as an int, which also makes started non-zero.
		_startDate = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		_language = Application.systemLanguage.ToString();
		_osVersion = getSystemOSVersion();
		_timeZone = getTimeZoneOffset();
	}

	public string getTimeZoneOffset()
	{
		TimeZone timeZone = TimeZone.CurrentTimeZone;
		// TimeSpan text of the local offset, such as "02:00:00" or "-05:00:00".
		return timeZone.GetUtcOffset(DateTime.Now).ToString();
	}

	/// <summary>
	/// Stamps the end time in Unix seconds and returns this same shared instance, not a copy.
	/// </summary>
	public CommandCenterSession EndSession()
	{
		_endDate = (int)Math.Floor((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		return this;
	}

	private string getSystemOSVersion()
	{
		string operatingSystem = SystemInfo.operatingSystem;
		string version = string.Empty;
		// Keeps only digits and dots, so digits from anywhere in the text are joined: "Android OS
		// 9 / API-28" yields "928".
		foreach (char c in operatingSystem)
		{
			if (char.IsNumber(c) || c.Equals('.'))
			{
				version += c;
			}
		}
		return version;
	}

	public void addEvent(CommandCenterEvent e)
	{
		// Once 500 events are held, new ones are dropped silently.
		if (_events.Count < 500)
		{
			_events.Add(e);
		}
	}

	public void removeEvent(int index)
	{
		_events.RemoveAt(index);
	}

	public void removeEvent(CommandCenterEvent e)
	{
		_events.Remove(e);
	}

	public void clearAllEvents()
	{
		_events.Clear();
	}
}
