// Plays the game's part on the Unity stand-in: one session of analytics calls, its upload, the
// resend of what is left on disk, and the app version.
using System;

CommandCenterImplementation.StartSession();
CommandCenterImplementation.LogPlayedEvent("Park", "5", "Classic", "Gold", false, 3);
CommandCenterImplementation.LogShopEvent(true, true, CommandCenterImplementation.EVENT_ARGVALUE_POPUP);
CommandCenterImplementation.LogEventWithSeveralParameters(CommandCenterImplementation.EVENT_SPEND, "World;Amount", "Park;50");
CommandCenterImplementation.LogChangeableValue("Coins", "120");
CommandCenterImplementation.LogCurrencyValue("Gems", 3);
CommandCenter.getInstance().SetGameLevel(5);
CommandCenterImplementation.EndSession();
CommandCenterImplementation.SendSessionsFromDiskIfInMenu();
Console.WriteLine("Version: " + AndroidUtility.getVersion());
