/*
 * Exception for an unsupported database type or feature, with optional message.
 */
using System;

namespace ElneTro.Data.Error
{
	public class DatabaseNotSupportedException : Exception
	{
		public DatabaseNotSupportedException(string message = null) : base(message) { }
	}
}
