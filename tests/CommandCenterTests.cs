using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs as the game calls them, with no analytics server reachable.
/// </summary>
public class CommandCenterTests : CommandCenterTestBase
{
	/// <summary>
	/// Cast turns the session's event list into typed events, kept in the order they were logged.
	/// </summary>
	private static CommandCenterEvent[] Events()
	{
		return Session.events.Cast<CommandCenterEvent>().ToArray();
	}

	[Fact]
	public void StartSessionFillsTheBatchAndTheSessionOnce()
	{
		// Taken before StartSession, so the start stamp in Unix seconds has to fall within five
		// seconds after this value.
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		CommandCenterImplementation.StartSession();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Container.userId);
		Assert.Matches("^[A-Za-z]+$", Container.platform);
		Assert.Equal(SystemInfo.deviceModel, Container.device);
		Assert.Equal("FrisbeeForever", Container.gameId);
		Assert.Equal(0, Container.social["facebook"]);
		Assert.Equal(0, Container.social["gamecenter"]);
		Assert.InRange(Session.started, now, now + 5);
		Assert.Equal(Application.systemLanguage.ToString(), Session.language);
		Assert.Matches("^[0-9.]+$", Session.osVersion);
		Assert.Equal(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).ToString(), Session.timezone);
		Assert.Equal("2.0.5", Session.gameVersion);
		Assert.Equal("1.0", Session.clientVersion);
		// No server answered /status, so analytics stay on.
		Assert.True(CommandCenter.getInstance().IsCommandCenterEnabled());
		// Clearing gameVersion and starting again shows that a second StartSession leaves the
		// session's fields as they are.
		Session.gameVersion = null;
		CommandCenterImplementation.StartSession();
		Assert.Null(Session.gameVersion);
	}

	[Fact]
	public void EventsGoIntoTheOpenSessionOnly()
	{
		// Registered before StartSession, so it is expected to be absent from the events checked
		// below.
		CommandCenter.getInstance().RegisterEvent("Dropped");
		CommandCenterImplementation.StartSession();
		CommandCenterImplementation.LogEventWithAParameter("Reach Level", "Level", "3");
		// Names and values are split on ';' and paired by position, so the third value has no name
		// and is dropped.
		CommandCenterImplementation.LogEventWithSeveralParameters("Spend", "World;Amount", "2;50;ignored");
		CommandCenterImplementation.LogPlayedEvent("Park", "5", "Classic", "Gold", false, 3);
		CommandCenter.getInstance().RegisterEvent("Did Hide Ad");
		CommandCenterEvent[] events = Events();
		Assert.Equal(new[] { "Reach Level", "Spend", "Played", "Did Hide Ad" }, events.Select(e => e.name));
		Assert.Equal("3", events[0].attributes["Level"]);
		Assert.Equal(new[] { "World=2", "Amount=50" }, events[1].attributes.Select(a => a.Key + "=" + a.Value));
		// The Played attributes come in this order, with Frisbee last and no attribute for the
		// bool argument.
		Assert.Equal(new[] { "World=Park", "Level=5", "Result=Gold", "Stars=3", "Frisbee=Classic" },
			events[2].attributes.Select(a => a.Key + "=" + a.Value));
		// An event registered directly carries no attributes.
		Assert.Empty(events[3].attributes);
	}

	[Fact]
	public void ShopEventLogsThePopupChoiceAndTheVisit()
	{
		CommandCenterImplementation.StartSession();
		// Read together, these four calls show that the first flag alone logs a visit, and the
		// second flag alone logs a popup choice: Accept when the first flag is true, Reject when
		// it is false. The visit comes before the choice, and the last call logs nothing.
		CommandCenterImplementation.LogShopEvent(true, true, "Popup");
		CommandCenterImplementation.LogShopEvent(false, true, "Popup");
		CommandCenterImplementation.LogShopEvent(true, false, "Menu");
		CommandCenterImplementation.LogShopEvent(false, false, "Menu");
		Assert.Equal(new[] { "Visit Shop From=Popup", "Shop Popup Choice Choice=Accept", "Shop Popup Choice Choice=Reject", "Visit Shop From=Menu" },
			Events().Select(e => e.name + " " + string.Join(",", e.attributes.Select(a => a.Key + "=" + a.Value))));
	}

	[Fact]
	public void SessionKeepsAtMost500EventsAndRejectsMissingValues()
	{
		CommandCenterImplementation.StartSession();
		// Fewer values than names throws, and nothing is added to the session before the throw.
		Assert.Throws<IndexOutOfRangeException>(() => CommandCenterImplementation.LogEventWithSeveralParameters("Spend", "World;Amount", "2"));
		Assert.Empty(Session.events);
		// With 501 registrations the last one is dropped, so the cap keeps the first 500, Event 0
		// to Event 499.
		for (int i = 0; i < 501; i++)
		{
			CommandCenter.getInstance().RegisterEvent("Event " + i);
		}
		Assert.Equal(500, Session.events.Count);
		Assert.Equal("Event 499", Events().Last().name);
	}

	[Fact]
	public void BatchKeepsTheLatestValueOnly()
	{
		CommandCenterImplementation.StartSession();
		CommandCenterImplementation.LogChangeableValue("Coins", "10");
		// A second value under the same name replaces the first instead of adding another entry.
		CommandCenterImplementation.LogChangeableValue("Coins", "20");
		Assert.Equal("20", Assert.Single(Container.values.Cast<CommandCenterValue>()).data);
	}

	[Fact]
	public void CurrencyAmountGoesIntoTheBatch()
	{
		CommandCenterImplementation.StartSession();
		CommandCenterImplementation.LogCurrencyValue("Gems", 5);
		CommandCenterCurrency currency = Assert.Single(Container.currencies.Cast<CommandCenterCurrency>());
		Assert.Equal("Gems", currency.name);
		Assert.Equal(5, currency.amount);
	}

	[Fact]
	public void SetGameLevelSetsTheBatchLevel()
	{
		CommandCenterImplementation.StartSession();
		CommandCenter.getInstance().SetGameLevel(7);
		Assert.Equal(7, Container.level);
	}

	[Fact]
	public void BatchSavedWithoutServerStaysAndAChangedByteReadsAsCorrupted()
	{
		CommandCenterImplementation.StartSession();
		CommandCenter.getInstance().RegisterEvent("Played");
		// With no server on the proxy port, the batch stays on disk as sessionpath0, while the
		// session and the container are cleared.
		CommandCenterImplementation.EndSession();
		Assert.Equal(0, Session.started);
		Assert.Empty(Container.sessions);
		byte[] bytes = File.ReadAllBytes(SavedFile(0));
		Assert.Contains("\"name\":\"Played\"", Encoding.UTF8.GetString(bytes));
		// The file holds readable JSON, and flipping the low bit of its last byte makes the resend
		// throw 'Data is corrupted'.
		bytes[bytes.Length - 1] ^= 1;
		File.WriteAllBytes(SavedFile(0), bytes);
		IOException error = Assert.Throws<IOException>(() => CommandCenterImplementation.SendSessionsFromDiskIfInMenu());
		Assert.Equal("Data is corrupted", error.Message);
	}

	[Fact]
	public void StopAllCoroutinesDestroysTheConnectionObject()
	{
		GameObject first = CommandCenter.getInstance().getConnectionGameObject();
		CommandCenterImplementation.StopAllCoroutinesFromCommandCenter();
		// Destroy makes the old object compare equal to null, and the next call builds a new
		// object.
		Assert.True(first == null);
		GameObject next = CommandCenter.getInstance().getConnectionGameObject();
		Assert.False(next == null);
		Assert.NotSame(first, next);
	}

	[Fact]
	public void DisabledCommandCenterNeitherStartsNorEndsSessions()
	{
		CommandCenter.getInstance().disableCommandCenter();
		CommandCenterImplementation.StartSession();
		Assert.Equal(0, Session.started);
		CommandCenter.getInstance().enableCommandCenter();
		CommandCenterImplementation.StartSession();
		// Disabling after a start makes EndSession neither clear the session nor write a file.
		CommandCenter.getInstance().disableCommandCenter();
		CommandCenterImplementation.EndSession();
		Assert.NotEqual(0, Session.started);
		Assert.False(File.Exists(SavedFile(0)));
	}

	[Fact]
	public void GetVersionAnswersTheRunningAppsVersion()
	{
		string version = Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
		Assert.NotNull(version);
		Assert.Equal(version, AndroidUtility.getVersion());
	}
}
