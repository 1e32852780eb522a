/*
 * Part of the WLangage runtime stand-in (see LiaisonInstance.cs and c0_Main.cs): the register's
 * item "order detail". Creating it stores each order of the request
 * ({"velmetia_commande_0":{"1":{order},...}}) in the register's database and answers the request
 * with each order's new register id in velmetia_commande_id_velmetia.
 */
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

namespace WLangage.Runtime.Classes
{
	public class cDLL_Item_OBJET_CommandeDetail : RuntimeObject
	{
		internal string Create(SqliteConnection connection, string json)
		{
			var request = JsonNode.Parse(json);
			using var transaction = connection.BeginTransaction();
			foreach (var entry in request["velmetia_commande_0"].AsObject())
			{
				var order = entry.Value.AsObject();
				using var command = connection.CreateCommand();
				command.CommandText = "INSERT INTO Commande (Json) VALUES ($json); SELECT last_insert_rowid()";
				command.Parameters.AddWithValue("$json", order.ToJsonString());
				order["velmetia_commande_id_velmetia"] = command.ExecuteScalar().ToString();

				var code = (string)order["velmetia_commande_codeclient"];
				if (code != "0")
				{
					using var customer = connection.CreateCommand();
					customer.CommandText = "INSERT INTO Client (Code, Nom, Email) VALUES ($code, $name, $email) ON CONFLICT (Code) DO UPDATE SET Nom = $name, Email = $email";
					customer.Parameters.AddWithValue("$code", code);
					customer.Parameters.AddWithValue("$name", (string)order["velmetia_commande_nomclient"] ?? "");
					customer.Parameters.AddWithValue("$email", (string)order["velmetia_commande_emailclient"] ?? "");
					customer.ExecuteNonQuery();
				}
			}
			transaction.Commit();
			return request.ToJsonString();
		}
	}
}
