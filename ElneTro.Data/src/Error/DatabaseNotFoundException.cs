/*
 * Exception signalling that the expected database was not found.
 */
using System;

namespace ElneTro.Data.Error
{
	public class DatabaseNotFoundException : Exception
	{
		public DatabaseNotFoundException() : base() { }
	}
}
