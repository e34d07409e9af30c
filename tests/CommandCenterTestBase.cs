using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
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

	/// <summary>
	/// The analytics server stand-in, listening on the proxy port for one test.
	/// </summary>
	protected sealed class Server : IDisposable
	{
		private readonly Process process = new Process();

		private readonly List<string> lines = new List<string>();

		public Server(params string[] options)
		{
			process.StartInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
			process.StartInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CommandCenterServer.dll"));
			process.StartInfo.ArgumentList.Add(ProxyPort.ToString());
			options.ToList().ForEach(process.StartInfo.ArgumentList.Add);
			ManualResetEventSlim listening = new ManualResetEventSlim();
			process.OutputDataReceived += (sender, e) =>
			{
				lock (lines)
				{
					lines.Add(e.Data ?? "");
				}
				if (e.Data != null && e.Data.StartsWith("Listening"))
				{
					listening.Set();
				}
			};
			process.Start();
			process.BeginOutputReadLine();
			Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the server stand-in did not start");
		}

		/// <summary>
		/// Stops the server and gives the batches it received, in order.
		/// </summary>
		public List<JsonData> Stop()
		{
			Dispose();
			return lines.Where(line => line.StartsWith("{")).Select(line => JsonMapper.ToObject(line)).ToList();
		}

		public void Dispose()
		{
			if (!process.HasExited)
			{
				process.Kill();
			}
			process.WaitForExit();
		}
	}
}
