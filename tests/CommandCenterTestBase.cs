using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The classes under test are process-wide singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test its own persistentDataPath and a fresh, enabled session. http_proxy is set once,
/// before the first request, to a loopback port where only a test's own server stand-in listens.
/// </summary>
public abstract class CommandCenterTestBase : IDisposable
{
	protected static readonly int ProxyPort = FreePort();

	protected readonly string dataPath = Directory.CreateTempSubdirectory("commandcenter").FullName;

	static CommandCenterTestBase()
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ProxyPort);
	}

	protected CommandCenterTestBase()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		CommandCenter.getInstance().enableCommandCenter();
		Container.addSession(Session);
		Container.clearDataAfterSendToServer();
		Container.level = 0;
	}

	protected static CommandCenterSession Session
	{
		get { return CommandCenterSession.getInstance(); }
	}

	protected static CommandCenterSessionContainer Container
	{
		get { return CommandCenterSessionContainer.getInstance(); }
	}

	protected string SavedFile(int number)
	{
		return Path.Combine(dataPath, "sessionpath" + number);
	}

	public void Dispose()
	{
		Directory.Delete(dataPath, true);
	}

	private static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
