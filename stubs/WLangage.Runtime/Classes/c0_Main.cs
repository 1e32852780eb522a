/*
 * Part of the WLangage runtime stand-in (see LiaisonInstance.cs): the procedures c0_Main of the
 * register link (ObdaRia), standing in for the VelmetiaII cash register they reach. The register's
 * database is a local SQLite database per host and database name, kept in the temporary folder
 * (velmetia-standin/<host>-<database>.db): the orders it receives go to the table Commande, each
 * with the next register id, and the customer named by an order (any code but the anonymous "0")
 * goes to the table Client, where the customer look-up finds it by code.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

namespace WLangage.Runtime.Classes
{
	public class c0_Main : RuntimeObject
	{
		/// <summary>
		/// The action value that creates the item.
		/// </summary>
		internal const string Creation = "CREATION";

		private static readonly object _sync = new object();
		private static string _file;

		[MethodId(2290000000000000001)]
		public static void setParmaConnexionVelmetia(ref string host, ref int port, ref string user, ref string password, ref string database)
		{
			var folder = Path.Combine(Path.GetTempPath(), "velmetia-standin");
			Directory.CreateDirectory(folder);
			lock (_sync) { _file = Path.Combine(folder, $"{host}-{database}.db"); }
		}

		[MethodId(2290000000000000002)]
		public static string KII_getClientVelmetia__AsJsonElneTrocustomers_byCodeClientVelmetia(ref string code)
		{
			lock (_sync)
			{
				using var connection = Open();
				using var command = connection.CreateCommand();
				command.CommandText = "SELECT Id, Nom, Email FROM Client WHERE Code = $code";
				command.Parameters.AddWithValue("$code", code);
				using var reader = command.ExecuteReader();
				var customers = new JsonArray();
				while (reader.Read())
				{
					customers.Add(new JsonObject { ["Reference"] = reader.GetInt64(0).ToString(), ["Lastname"] = reader.GetString(1), ["Email"] = reader.GetString(2) });
				}
				return customers.Count == 0 ? "null" : new JsonObject { ["customers"] = customers }.ToJsonString();
			}
		}

		[MethodId(2290000000000000003)]
		public static string getValeurActionCreation()
		{
			return Creation;
		}

		[MethodId(2290000000000000004)]
		public static string KII_LanceActionVelmetia(cDLL_Item_OBJET_CommandeDetail item, ref string action, cVelmetiaParamRequete param)
		{
			if (action != Creation) { throw new NotSupportedException($"The register stand-in does not run the action {action}."); }
			lock (_sync)
			{
				using var connection = Open();
				return item.Create(connection, (string)param.Members["JsonObjetVelmetia"]);
			}
		}

		private static SqliteConnection Open()
		{
			if (_file == null) { throw new InvalidOperationException("No register is connected."); }
			var connection = new SqliteConnection($"Data Source={_file};Pooling=False");
			connection.Open();
			using var command = connection.CreateCommand();
			command.CommandText = "CREATE TABLE IF NOT EXISTS Commande (Id INTEGER PRIMARY KEY AUTOINCREMENT, Json TEXT NOT NULL);"
				+ "CREATE TABLE IF NOT EXISTS Client (Id INTEGER PRIMARY KEY AUTOINCREMENT, Code TEXT NOT NULL UNIQUE, Nom TEXT NOT NULL, Email TEXT NOT NULL)";
			command.ExecuteNonQuery();
			return connection;
		}
	}
}
