/*
 * Exception raised when creating a database fails, with optional message.
 */
using System;

namespace ElneTro.Data.Error
{
	public class DatabaseCreationException : Exception
	{
		public DatabaseCreationException(string message = null) : base(message) { }
	}
}
