/*
 * Static facade over the CommandCenter singleton, holding the event names, attribute keys and
 * attribute values the game logs. Each Log method builds an attribute dictionary and hands it to
 * RegisterEvent, RegisterValue or RegisterCurrency. None of these record anything unless a session
 * has been started.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CommandCenterImplementation
{
	public const string EVENT_PURCHASE_WORLD = "Purchase Levels";

	public const string EVENT_PURCHASE_UPGRADE = "Purchase Upgrade";

	public const string EVENT_PURCHASE_FRISBEE = "Purchase Frisbee";

	public const string EVENT_UNLOCK_BONUS_FRISBEE = "Unlock Bonus Frisbee";

	public const string EVENT_VISIT_SHOP = "Visit Shop";

	public const string EVENT_SHOP_POPUP_CHOICE = "Shop Popup Choice";

	public const string EVENT_ENTERED_FRIEND_CODE = "Enter Friend Code";

	public const string EVENT_REACHED_LEVEL = "Reach Level";

	public const string EVENT_SPEND = "Spend";

	public const string EVENT_TROPHY_UNLOCKED = "Trophy Unlocked";

	public const string EVENT_PLAYED = "Played";

	public const string EVENT_DID_HIDE_AD = "Did Hide Ad";

	public const string EVENT_REVIEWREQUEST = "Review Request";

	public const string EVENT_INAPP_PURCHASE = "In App";

	/// <summary>
	/// Attribute keys used in event dictionaries; the EVENT_ARGVALUE constants below are the
	/// matching values.
	/// </summary>
	public const string EVENT_ARGKEY_ID = "Id";

	public const string EVENT_ARGKEY_FROM = "From";

	public const string EVENT_ARGKEY_CHOICE = "Choice";

	public const string EVENT_ARGKEY_LEVEL = "Level";

	public const string EVENT_ARGKEY_AMOUNT = "Amount";

	public const string EVENT_ARGKEY_TROPHY = "Trophy";

	public const string EVENT_ARGKEY_TIME = "Time";

	public const string EVENT_ARGKEY_STOREGROUP = "Store Group";

	public const string EVENT_ARGKEY_WORLD = "World";

	public const string EVENT_ARGKEY_RESULT = "Result";

	public const string EVENT_ARGKEY_STARS = "Stars";

	public const string EVENT_ARGKEY_FRISBEE = "Frisbee";

	public const string EVENT_ARGVALUE_MENU = "Menu";

	public const string EVENT_ARGVALUE_POPUP = "Popup";

	public const string EVENT_ARGVALUE_LEVEL_COMPLETE = "LevelComplete";

	public const string EVENT_ARGVALUE_ACCEPT = "Accept";

	public const string EVENT_ARGVALUE_REJECT = "Reject";

	public const string EVENT_ARGVALUE_NOT_NOW = "Not now";

	public const string EVENT_ARGVALUE_DONT_ASK_AGAIN = "Dont ask again";

	public const string EVENT_ARGVALUE_RESULT_QUIT = "quit";

	public const string EVENT_ARGVALUE_RESULT_CRASH = "crash";

	/// <summary>
	/// Starts a session only when recording is enabled; a second call during a running session
	/// keeps the current one.
	/// </summary>
	public static void StartSession()
	{
		CommandCenter.getInstance().StartSession();
	}

	public static void EndSession()
	{
		CommandCenter.getInstance().EndSession();
	}

	public static void LogEventWithAParameter(string eventName, string argKey, string argValue)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// One-entry attribute map: ("Spend", "Amount", "50") logs Spend with {Amount: 50}.
		dictionary.Add(argKey, argValue);
		CommandCenter.getInstance().RegisterEvent(eventName, dictionary);
	}

	/// <summary>
	/// Logs a Played event with five attributes: World, Level, Result (taken from medal), Stars as
	/// text and Frisbee.
	/// </summary>
	public static void LogPlayedEvent(string world, string level, string frisbee, string medal, bool quit, int stars)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(EVENT_ARGKEY_WORLD, world);
		dictionary.Add(EVENT_ARGKEY_LEVEL, level);
		dictionary.Add(EVENT_ARGKEY_RESULT, medal);
		dictionary.Add(EVENT_ARGKEY_STARS, stars.ToString());
		dictionary.Add(EVENT_ARGKEY_FRISBEE, frisbee);
		CommandCenter.getInstance().RegisterEvent(EVENT_PLAYED, dictionary);
	}

	/// <summary>
	/// enterShop logs Visit Shop with its origin. isPopup logs Shop Popup Choice as Accept when
	/// enterShop is true and as Reject otherwise, so an accepted popup logs both events.
	/// </summary>
	public static void LogShopEvent(bool enterShop, bool isPopup, string fromHere)
	{
		if (enterShop)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add(EVENT_ARGKEY_FROM, fromHere);
			CommandCenter.getInstance().RegisterEvent(EVENT_VISIT_SHOP, dictionary);
		}
		if (isPopup)
		{
			Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
			if (enterShop)
			{
				dictionary2.Add(EVENT_ARGKEY_CHOICE, EVENT_ARGVALUE_ACCEPT);
			}
			else
			{
				dictionary2.Add(EVENT_ARGKEY_CHOICE, EVENT_ARGVALUE_REJECT);
			}
			CommandCenter.getInstance().RegisterEvent(EVENT_SHOP_POPUP_CHOICE, dictionary2);
		}
	}

	public static void LogEventWithSeveralParameters(string eventName, string argKeys, string argValues)
	{
		// Keys and values pair by position: "Id;From" with "7;Menu" gives {Id: 7, From: Menu}. A
		// repeated key makes Dictionary.Add throw, fewer values than keys throws an index error,
		// and extra values are ignored.
		string[] keys = argKeys.Split(';');
		string[] values = argValues.Split(';');
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		for (int i = 0; i < keys.Length; i++)
		{
			dictionary.Add(keys[i], values[i]);
		}
		CommandCenter.getInstance().RegisterEvent(eventName, dictionary);
	}

	public static void LogChangeableValue(string valueName, string data)
	{
		CommandCenter.getInstance().RegisterValue(valueName, data);
	}

	public static void LogCurrencyValue(string currencyName, int amount)
	{
		CommandCenter.getInstance().RegisterCurrency(currencyName, amount);
	}

	public static void StopAllCoroutinesFromCommandCenter()
	{
		// Destroying the host GameObject stops every coroutine on its components; the next
		// getConnectionGameObject call creates a new host.
		UnityEngine.Object.Destroy(CommandCenter.getInstance().getConnectionGameObject());
	}

	public static void SendSessionsFromDiskIfInMenu()
	{
		// Starts the chain that posts queued disk files, but only when slot 0 exists and recording
		// is enabled.
		CommandCenter.getInstance().sendSessionFromDiskIfInMenu();
	}
}
