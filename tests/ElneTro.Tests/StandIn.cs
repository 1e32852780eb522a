using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace ElneTro.Tests;

/// <summary>
/// Runs a server stand-in of stubs/ (stubs/NAME/NAME.py, started as `python3 NAME.py PORT`) on a
/// free port of 127.0.0.1, or on the port given, until Dispose.
/// </summary>
public sealed class StandIn : IDisposable
{
	private readonly Process _process;

	public int Port { get; }

	public string Url => $"http://127.0.0.1:{Port}";

	public StandIn(string name, int port = 0) : this("python3", port, p => new[] { Path.Combine(Root(), "stubs", name, name + ".py"), p.ToString() })
	{
	}

	/// <summary>
	/// The FTP server of Debian's python3-pyftpdlib, with the writable user "user" (password
	/// "pw") whose home is the folder.
	/// </summary>
	public static StandIn Ftp(string folder) => new StandIn("/usr/bin/python3", 0, p => new[] { "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", p.ToString(), "-w", "-d", folder, "-u", "user", "-P", "pw" });

	private static string Root()
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "ElneTro.sln")))
		{
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		}
		return root;
	}

	private StandIn(string program, int port, Func<int, string[]> arguments)
	{
		Port = port;
		if (port == 0)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
		}
		var start = new ProcessStartInfo(program);
		foreach (string argument in arguments(Port))
		{
			start.ArgumentList.Add(argument);
		}
		_process = Process.Start(start);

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
