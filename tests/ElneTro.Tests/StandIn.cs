using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace ElneTro.Tests;

/// <summary>
/// Runs a server stand-in of stubs/ (stubs/NAME/NAME.py, started as `python3 NAME.py PORT`) on a
/// free port of 127.0.0.1 until Dispose.
/// </summary>
public sealed class StandIn : IDisposable
{
	private readonly Process _process;

	public int Port { get; }

	public string Url => $"http://127.0.0.1:{Port}";

	public StandIn(string name)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "ElneTro.sln")))
		{
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		}
		_process = Process.Start(new ProcessStartInfo("python3") { ArgumentList = { Path.Combine(root, "stubs", name, name + ".py"), Port.ToString() } });

		// Waits until the port takes connections.
		for (DateTime until = DateTime.Now.AddSeconds(10); ; System.Threading.Thread.Sleep(50))
		{
			try
			{
				using var client = new TcpClient("127.0.0.1", Port);
				return;
			}
			catch (SocketException) when (!_process.HasExited && DateTime.Now < until)
			{
			}
		}
	}

	public void Dispose()
	{
		_process.Kill();
		_process.WaitForExit();
		_process.Dispose();
	}
}
