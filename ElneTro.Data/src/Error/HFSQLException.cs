/*
 * Exception with an optional message for HyperFile database errors.
 */
using ElneTro.Data.DAO;
using System;

namespace ElneTro.Data.Error
{
	public class HFSQLException : Exception
	{
		public HFSQLException(string message = null) : base(message) { }
	}
}
