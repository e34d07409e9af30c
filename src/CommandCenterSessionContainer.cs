/*
 * Shared top-level batch sent to the server: device identity, game id, level, social flags, the
 * ended sessions, the latest changeable value and currencies. StartSession fills the identity
 * fields, and Send hands the container to a network coroutine. That coroutine saves the lists,
 * then clears them and resets the sessions before posting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommandCenterSessionContainer
{
	private string _userID;

	private string _platformType;

	private string _deviceModel;

	private string _gameID;

	private int _level;

	private static CommandCenterSessionContainer _commandCenterSessionContainer;

	private ArrayList _sessions = new ArrayList();

	private ArrayList _values = new ArrayList();

	private ArrayList _currencies = new ArrayList();

	private Dictionary<string, int> _social = new Dictionary<string, int>();

	public string userId
	{
		get
		{
			return _userID;
		}
		set
		{
			_userID = value;
		}
	}

	public string platform
	{
		get
		{
			return _platformType;
		}
		set
		{
			_platformType = value;
		}
	}

	public string device
	{
		get
		{
			return _deviceModel;
		}
		set
		{
			_deviceModel = value;
		}
	}

	public string gameId
	{
		get
		{
			return _gameID;
		}
		set
		{
			_gameID = value;
		}
	}

	public ArrayList sessions
	{
		get
		{
			return _sessions;
		}
		set
		{
			_sessions = value;
		}
	}

	public ArrayList values
	{
		get
		{
			return _values;
		}
		set
		{
			_values = value;
		}
	}

	public ArrayList currencies
	{
		get
		{
			return _currencies;
		}
		set
		{
			_currencies = value;
		}
	}

	public Dictionary<string, int> social
	{
		get
		{
			return _social;
		}
		set
		{
			_social = value;
		}
	}

	public int level
	{
		get
		{
			return _level;
		}
		set
		{
			_level = value;
		}
	}

	public CommandCenterSessionContainer()
	{
	}

	public static CommandCenterSessionContainer getInstance()
	{
		if (_commandCenterSessionContainer == null)
		{
			_commandCenterSessionContainer = new CommandCenterSessionContainer();
		}
		return _commandCenterSessionContainer;
	}

	public void StartSession()
	{
		// Set on each start; clearDataAfterSendToServer leaves userId, platform, device, gameId
		// and level in place.
		_userID = SystemInfo.deviceUniqueIdentifier;
		_platformType = getSystemPlatform();
		_deviceModel = SystemInfo.deviceModel;
		// Updates the entry in place when the key exists, since Add throws on an existing key;
		// after a send _social is empty and both keys are added again.
		if (!_social.ContainsKey("facebook"))
		{
			_social.Add("facebook", CommandCenterSocialManager.getInstance().isUserConnectedOnFacebook());
		}
		else
		{
			_social["facebook"] = CommandCenterSocialManager.getInstance().isUserConnectedOnFacebook();
		}
		if (!_social.ContainsKey("gamecenter"))
		{
			_social.Add("gamecenter", CommandCenterSocialManager.getInstance().isUserConnectedOnGameCenter());
		}
		else
		{
			_social["gamecenter"] = CommandCenterSocialManager.getInstance().isUserConnectedOnGameCenter();
		}
	}

	public void Send()
	{
		UnityEngine.Object.DontDestroyOnLoad(CommandCenter.getInstance().getConnectionGameObject());
		// Each send adds another component to the persistent host object.
		CommandCenter.getInstance().getConnectionGameObject().AddComponent<CommandCenterConnection>()
			.StartCoroutine(CommandCenterNet.getInstance().SendSessionsToServer(this));
	}

	public void clearDataAfterSendToServer()
	{
		for (int i = 0; i < _sessions.Count; i++)
		{
			CommandCenterSession commandCenterSession = (CommandCenterSession)_sessions[i];
			commandCenterSession.clearAllEvents();
			// Resetting started to 0 on the shared session object is what lets CommandCenter start
			// a new session.
			commandCenterSession.started = 0;
			commandCenterSession.ended = 0;
		}
		_social.Clear();
		_sessions.Clear();
		_values.Clear();
		_currencies.Clear();
	}

	private string getSystemPlatform()
	{
		string operatingSystem = SystemInfo.operatingSystem;
		string platform = string.Empty;
		// Collects letters up to the first digit, so "Android OS 9 / API-28" gives "AndroidOS".
		foreach (char c in operatingSystem)
		{
			if (char.IsNumber(c))
			{
				break;
			}
			if (char.IsLetter(c))
			{
				platform += c;
			}
		}
		return platform;
	}

	public void addSession(CommandCenterSession s)
	{
		// Adds by reference; CommandCenter adds the same shared session object each time.
		_sessions.Add(s);
	}

	public void removeSession(int index)
	{
		_sessions.RemoveAt(index);
	}

	public void removeSession(CommandCenterSession s)
	{
		_sessions.Remove(s);
	}

	public void addValue(CommandCenterValue v)
	{
		// ArrayList.Contains uses Equals, which CommandCenterValue does not override, so this is a
		// reference check. A new value clears the list and becomes the only entry.
		if (!_values.Contains(v))
		{
			_values.Clear();
			_values.Add(v);
		}
	}

	public void removeValue(CommandCenterValue v)
	{
		_values.Remove(v);
	}

	public void removeValue(int index)
	{
		_values.RemoveAt(index);
	}

	public void addCurrency(CommandCenterCurrency c)
	{
		// Currencies accumulate, duplicates included, until the next send clears them.
		_currencies.Add(c);
	}

	public void removeCurrency(CommandCenterCurrency c)
	{
		_currencies.Remove(c);
	}

	public void removeCurrency(int index)
	{
		_currencies.RemoveAt(index);
	}
}
