/*
 * The program's log: one line per call, appended to the day's file under UserFolderRoot\log.
 */
using System;
using System.IO;

namespace ElneTro.Common
{
	public static class ServiceLog
	{
		private static readonly object _sync = new object();

		/// <summary>
		/// Never throws: a log that cannot be written is skipped.
		/// </summary>
		public static void Write<T>(T message, bool withDate = true)
		{
			try
			{
				string folder = LocalConfig.Instance.UserFolderRoot + "\\log";
				lock (_sync)
				{
					Directory.CreateDirectory(folder);
					File.AppendAllText($"{folder}\\{DateTime.Now:yyyyMMdd}.log", (withDate ? $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} " : "") + message + Environment.NewLine);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
