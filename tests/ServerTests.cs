using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using Xunit;

/// <summary>
/// The jobs that talk to the analytics server, through its stand-in on the proxy port.
/// </summary>
public class ServerTests : CommandCenterTestBase
{
	[Fact]
	public void EndSessionUploadsTheBatchAndDeletesTheSavedFile()
	{
		using Server server = new Server();
		CommandCenterImplementation.StartSession();
		Assert.True(CommandCenter.getInstance().IsCommandCenterEnabled());
		CommandCenterImplementation.LogEventWithAParameter("Reach Level", "Level", "4");
		CommandCenterImplementation.LogChangeableValue("Coins", "120");
		CommandCenterImplementation.LogCurrencyValue("Gems", 3);
		CommandCenter.getInstance().SetGameLevel(4);
		CommandCenterImplementation.EndSession();
		// A successful upload deletes sessionpath0.
		Assert.False(File.Exists(SavedFile(0)));
		JsonData batch = Assert.Single(server.Stop());
		Assert.Equal("FrisbeeForever", (string)batch["gameId"]);
		Assert.Equal(4, (int)batch["level"]);
		JsonData loggedEvent = batch["sessions"][0]["events"][0];
		Assert.Equal("Reach Level", (string)loggedEvent["name"]);
		Assert.Equal("4", (string)loggedEvent["attributes"]["Level"]);
		Assert.Equal("120", (string)batch["values"][0]["data"]);
		Assert.Equal("Gems", (string)batch["currencies"][0]["name"]);
		Assert.Equal(3, (int)batch["currencies"][0]["amount"]);
	}

	[Fact]
	public void SavedBatchesAreResentNewestFirstTenInARow()
	{
		// Twelve sessions end with no server running, which saves sessionpath0 to sessionpath11
		// with levels 0 to 11.
		for (int level = 0; level < 12; level++)
		{
			CommandCenterImplementation.StartSession();
			CommandCenter.getInstance().SetGameLevel(level);
			CommandCenterImplementation.EndSession();
		}
		using Server server = new Server();
		CommandCenterImplementation.SendSessionsFromDiskIfInMenu();
		List<JsonData> batches = server.Stop();
		// Only ten batches are sent, newest file first, so the levels run from 11 down to 2 and
		// the two oldest files stay on disk.
		Assert.Equal(Enumerable.Range(2, 10).Reverse(), batches.Select(batch => (int)batch["level"]));
		Assert.True(File.Exists(SavedFile(0)) && File.Exists(SavedFile(1)));
		Assert.False(File.Exists(SavedFile(2)));
	}

	[Fact]
	public void StatusZeroSwitchesAnalyticsOff()
	{
		using Server server = new Server("--disabled");
		CommandCenterImplementation.StartSession();
		// A status of 0 switches analytics off, so the EndSession below neither saves nor uploads
		// anything.
		Assert.False(CommandCenter.getInstance().IsCommandCenterEnabled());
		CommandCenter.getInstance().RegisterEvent("Played");
		CommandCenterImplementation.EndSession();
		Assert.False(File.Exists(SavedFile(0)));
		Assert.Empty(server.Stop());
	}
}
