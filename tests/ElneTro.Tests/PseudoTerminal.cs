using System.Runtime.InteropServices;

namespace ElneTro.Tests;

/// <summary>
/// A pseudo-terminal made for one test (libc's posix_openpt): a program opens SlavePath as its
/// serial port, and what it writes there is read on the master end. Read drains what has arrived,
/// after the program has written; the kernel keeps some tens of kilobytes meanwhile.
/// </summary>
public sealed class PseudoTerminal : IDisposable
{
	private const int ReadWrite = 0x2, NoControllingTerminal = 0x100, DataToRead = 0x1;

	private readonly int _master;

	[StructLayout(LayoutKind.Sequential)]
	private struct PollFd
	{
		public int Fd;
		public short Events;
		public short Returned;
	}

	[DllImport("libc", SetLastError = true)]
	private static extern int posix_openpt(int flags);

	[DllImport("libc", SetLastError = true)]
	private static extern int grantpt(int fd);

	[DllImport("libc", SetLastError = true)]
	private static extern int unlockpt(int fd);

	[DllImport("libc")]
	private static extern IntPtr ptsname(int fd);

	[DllImport("libc", SetLastError = true)]
	private static extern int poll([In, Out] PollFd[] fds, nuint count, int timeout);

	[DllImport("libc", SetLastError = true)]
	private static extern nint read(int fd, byte[] buffer, nint count);

	[DllImport("libc")]
	private static extern int close(int fd);

	public PseudoTerminal()
	{
		_master = posix_openpt(ReadWrite | NoControllingTerminal);
		if (_master < 0 || grantpt(_master) != 0 || unlockpt(_master) != 0)
		{
			throw new IOException($"No pseudo-terminal (errno {Marshal.GetLastPInvokeError()})");
		}
		SlavePath = Marshal.PtrToStringAnsi(ptsname(_master));
	}

	public string SlavePath { get; }

	/// <summary>
	/// What the slave end sent, until nothing more arrives for half a second.
	/// </summary>
	public byte[] Read()
	{
		var received = new List<byte>();
		var buffer = new byte[4096];
		var wait = new[] { new PollFd { Fd = _master, Events = DataToRead } };
		while (poll(wait, 1, 500) > 0 && (wait[0].Returned & DataToRead) != 0)
		{
			nint count = read(_master, buffer, buffer.Length);
			if (count <= 0)
			{
				break;
			}
			received.AddRange(buffer.Take((int)count));
		}
		return received.ToArray();
	}

	public void Dispose() => close(_master);
}
