/*
 * Singleton front end for analytics sessions. Starting a session fills the shared container and
 * session objects. Events, currencies, values and level are recorded only while a session runs,
 * and ending hands the session to the container to be saved and posted. Network work runs as
 * coroutines on components added to one persistent GameObject. A static flag gates everything, and
 * a remote status check can turn it off for the rest of the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CommandCenter
{
	private static CommandCenter _commandCenter;

	/// <summary>
	/// Static, so it outlives any instance; set false when the status reply contains "0", and set
	/// true again only by enableCommandCenter.
	/// </summary>
	private static bool isCommandCenterEnabled = true;

	private string CommandCenter_API = "1.0";

	private string gameID = "FrisbeeForever";

	private string gameVersionNumber = "2.0.5";

	private CommandCenterSessionContainer _commandCenterSessionContainer = CommandCenterSessionContainer.getInstance();

	private CommandCenterSession _commandCenterSession = CommandCenterSession.getInstance();

	/// <summary>
	/// Created together with the singleton; coroutine host components are added to it.
	/// </summary>
	private GameObject _connectionGameObject = new GameObject("CommandCenterConnection");

	private CommandCenter()
	{
	}

	public static CommandCenter getInstance()
	{
		if (_commandCenter == null)
		{
			_commandCenter = new CommandCenter();
		}
		return _commandCenter;
	}

	public void StartSession()
	{
		if (getInstance().IsCommandCenterEnabled())
		{
			StartSessionIfCommandCenterEnabled();
			UnityEngine.Object.DontDestroyOnLoad(getInstance().getConnectionGameObject());
			// Each call adds another component to the same object rather than reusing one.
			getInstance().getConnectionGameObject().AddComponent<CommandCenterConnection>()
				.StartCoroutine(checkIfCommandCenterIsEnabled());
		}
	}

	private IEnumerator checkIfCommandCenterIsEnabled()
	{
		if (getInstance().IsCommandCenterEnabled())
		{
			string url = "http://commandcenter.seltalio.example/status";
			WWW wwwPost = new WWW(url);
			while (!wwwPost.isDone)
			{
				yield return null;
			}
			if (wwwPost.isDone)
			{
				if (wwwPost.error != null)
				{
				}
				else if (wwwPost.text.Contains("0"))
				{
					// A reply whose text contains the character "0" anywhere disables recording; a
					// request error leaves the flag unchanged.
					getInstance().disableCommandCenter();
				}
			}
			else
			{
				UnityEngine.Object.Destroy(getInstance().getConnectionGameObject());
			}
		}
	}

	private void StartSessionIfCommandCenterEnabled()
	{
		// started holds the session start in Unix seconds, with 0 meaning no session; LoadSession
		// sets it, so a repeat call keeps the running session.
		if (_commandCenterSession.started == 0)
		{
			_commandCenterSessionContainer.gameId = gameID;
			_commandCenterSessionContainer.StartSession();
			_commandCenterSession.LoadSession();
			_commandCenterSession.gameVersion = gameVersionNumber;
			_commandCenterSession.clientVersion = CommandCenter_API;
		}
	}

	public void EndSession()
	{
		// Send starts a coroutine that runs at once up to its first yield and clears this same
		// session object back to started 0, which lets the next StartSession begin anew.
		if (_commandCenterSession.started != 0 && IsCommandCenterEnabled())
		{
			_commandCenterSession.EndSession();
			_commandCenterSessionContainer.addSession(_commandCenterSession);
			_commandCenterSessionContainer.Send();
		}
	}

	public void sendSessionFromDiskIfInMenu()
	{
		if (CommandCenterFileManager.getInstance().areSessionAvailableOnDisk() && getInstance().IsCommandCenterEnabled())
		{
			UnityEngine.Object.DontDestroyOnLoad(getInstance().getConnectionGameObject());
			getInstance().getConnectionGameObject().AddComponent<CommandCenterConnection>()
				.StartCoroutine(CommandCenterNet.getInstance().sendSessionsFromDiskToServer());
		}
	}

	public GameObject getConnectionGameObject()
	{
		// Unity's overloaded == treats a destroyed object as null, so a fresh host is made after
		// StopAllCoroutinesFromCommandCenter or a destroy in the network code.
		if (_connectionGameObject == null)
		{
			_connectionGameObject = new GameObject("CommandCenterConnection");
		}
		return _connectionGameObject;
	}

	public void RegisterEvent(string eventName)
	{
		// Events arriving with no running session are dropped.
		if (_commandCenterSession.started != 0)
		{
			CommandCenterEvent commandCenterEvent = new CommandCenterEvent(eventName);
			_commandCenterSession.addEvent(commandCenterEvent);
		}
	}

	public void RegisterEvent(string eventName, Dictionary<string, string> attributes)
	{
		if (_commandCenterSession.started != 0)
		{
			CommandCenterEvent commandCenterEvent = new CommandCenterEvent(eventName, attributes);
			_commandCenterSession.addEvent(commandCenterEvent);
		}
	}

	public void RegisterCurrency(string currencyName, int currencyValue)
	{
		if (_commandCenterSession.started != 0)
		{
			CommandCenterCurrency commandCenterCurrency = new CommandCenterCurrency(currencyName, currencyValue);
			// Currencies go to the container, not the session, and accumulate until the next send.
			_commandCenterSessionContainer.addCurrency(commandCenterCurrency);
		}
	}

	public void RegisterValue(string valueName, string data)
	{
		if (_commandCenterSession.started != 0)
		{
			CommandCenterValue commandCenterValue = new CommandCenterValue(valueName, data);
			// addValue keeps only the latest value, so each call replaces the previous one.
			_commandCenterSessionContainer.addValue(commandCenterValue);
		}
	}

	public void SetGameLevel(int level)
	{
		if (_commandCenterSession.started != 0)
		{
			_commandCenterSessionContainer.level = level;
		}
	}

	public void enableCommandCenter()
	{
		isCommandCenterEnabled = true;
	}

	public void disableCommandCenter()
	{
		isCommandCenterEnabled = false;
	}

	public bool IsCommandCenterEnabled()
	{
		return isCommandCenterEnabled;
	}
}
