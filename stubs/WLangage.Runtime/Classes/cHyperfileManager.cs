/*
 * Part of the WLangage runtime stand-in (see LiaisonInstance.cs): the runtime class
 * cHyperfileManager, which the real runtime connects to an HFSQL server with. Here it opens a local
 * SQLite database (Microsoft.Data.Sqlite) named from the host and database name, one per process
 * as the runtime's static cHFSQL member is, for a server on this machine only (localhost or
 * 127.0.0.1), runs each statement there and answers in the runtime's
 * JSON shape: codeResultat 0 and a record set of the real rows, or the engine's code and message.
 * Only the server's own syntax is turned into SQLite's: GETDATE(), AUTO_INCREMENT, LAST_INSERT_ID()
 * and backslash escapes in quoted text.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace WLangage.Runtime.Classes
{
	public class cHyperfileManager : RuntimeObject
	{
		private static readonly object _sync = new object();
		private static SqliteConnection _connection;
		private static string _host;
		private static string _database;

		public bool Net_connecterBase(ref string login, ref string password, ref string host, ref string database, ref int port)
		{
			if (host != "localhost" && host != "127.0.0.1") { return false; }
			lock (_sync)
			{
				var folder = Path.Combine(Path.GetTempPath(), "hfsql-standin");
				Directory.CreateDirectory(folder);
				var file = Path.Combine(folder, $"{host}-{database}.db");
				if (_connection?.DataSource != file)
				{
					_connection?.Dispose();
					_connection = new SqliteConnection($"Data Source={file}");
					_connection.Open();
				}
				_host = host;
				_database = database;
				return true;
			}
		}

		public string NET_HExécuteRequêteSQL_retourJson(ref string sql)
		{
			var answer = new JsonObject { ["sql"] = sql, ["base"] = _database, ["adresse"] = _host };
			lock (_sync)
			{
				try
				{
					if (_connection == null) { throw new InvalidOperationException("No database is connected."); }
					using var command = _connection.CreateCommand();
					// GETDATE() is the server's clock, read back as a field named expr1; AUTO_INCREMENT
					// is SQLite's AUTOINCREMENT and LAST_INSERT_ID() its last_insert_rowid().
					command.CommandText = Regex.Replace(Literals(sql), @"SELECT\s+GETDATE\(\)", "SELECT strftime('%Y%m%d%H%M%S', 'now', 'localtime') AS expr1", RegexOptions.IgnoreCase);
					command.CommandText = Regex.Replace(command.CommandText, @"\bAUTO_INCREMENT\b", "AUTOINCREMENT", RegexOptions.IgnoreCase);
					command.CommandText = Regex.Replace(command.CommandText, @"\bLAST_INSERT_ID\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
					using var reader = command.ExecuteReader();
					var records = new JsonObject();
					var table = "";
					do
					{
						while (reader.FieldCount > 0 && reader.Read())
						{
							var fields = new JsonObject();
							for (int i = 0; i < reader.FieldCount; i++)
							{
								fields[reader.GetName(i).ToLowerInvariant()] = Value(reader, i);
							}
							records[(records.Count + 1).ToString(CultureInfo.InvariantCulture)] = new JsonObject
							{
								["nomTable"] = table,
								["tblChampValeur"] = fields,
							};
						}
					} while (reader.NextResult());
					answer["codeResultat"] = 0;
					answer["messageResultat"] = "";
					answer["recordSet"] = new JsonObject { ["nomFichierDB"] = table, ["tblRecord"] = records };
				}
				catch (Exception e) when (e is SqliteException || e is InvalidOperationException)
				{
					answer["codeResultat"] = e is SqliteException se ? se.SqliteErrorCode : -1;
					answer["messageResultat"] = e.Message;
					answer["recordSet"] = null;
				}
			}
			return answer.ToJsonString();
		}

		/// <summary>
		/// Quoted text may escape a quote or a backslash with a backslash (the query classes double
		/// their backslashes); SQLite takes a doubled quote and a plain backslash.
		/// </summary>
		private static string Literals(string sql)
		{
			var text = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < sql.Length; i++)
			{
				if (quoted && sql[i] == '\\' && i + 1 < sql.Length && (sql[i + 1] == '\'' || sql[i + 1] == '\\'))
				{
					text.Append(sql[++i] == '\'' ? "''" : "\\");
					continue;
				}
				quoted ^= sql[i] == '\'';
				text.Append(sql[i]);
			}
			return text.ToString();
		}

		/// <summary>
		/// Values are typed by the column's declared type, as the runtime types them: booleans as
		/// JSON booleans, an empty or NULL date as null, everything else as text, "" for NULL.
		/// </summary>
		private static JsonNode Value(SqliteDataReader reader, int i)
		{
			var type = reader.GetDataTypeName(i).ToUpperInvariant();
			if (type.StartsWith("DATE") && (reader.IsDBNull(i) || reader.GetValue(i) as string == "")) { return null; }
			if (reader.IsDBNull(i)) { return JsonValue.Create(""); }
			if (type.StartsWith("BOOL")) { return JsonValue.Create(reader.GetInt64(i) != 0); }
			return JsonValue.Create(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture));
		}
	}
}
