/*
 * Configures Entity Framework for SQL Server. Every SqlClient connection gets the Azure retry
 * strategy, and the connection string decides between a LocalDB and a plain SQL Server connection
 * factory. Both branches store a database name and host in LocalConfig.Instance, and
 * DatabaseEntities reads that name as its connection name.
 */
namespace ElneTro.Data.Configuration
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    using ElneTro.Common;
    using System.Data.SqlClient;
    using System.Data.Entity.SqlServer;

    public class DatabaseConfiguration : DbConfiguration
    {
        public DatabaseConfiguration(string connectionString)
        {
            SetExecutionStrategy("System.Data.SqlClient", () => new SqlAzureExecutionStrategy());

            if (connectionString.Contains("mssqllocaldb"))
            {
                //Local DB
                LocalConfig.Instance.DbName = "elnetro";
                LocalConfig.Instance.DbHost = "127.0.0.1";

                SetDefaultConnectionFactory(new LocalDbConnectionFactory("mssqllocaldb"));
                // Points the DataDirectory substitution value at the data subfolder under the user
                // folder root.
                AppDomain.CurrentDomain.SetData("DataDirectory", LocalConfig.Instance.UserFolderRoot + @"\data");
            }
            else
            {
                //SQL Server
                var builder = new SqlConnectionStringBuilder(connectionString);
                // Empty parts fall back to the same defaults as LocalDB. For example, "Data
                // Source=srv" gives DbName elnetro and DbHost srv.
                LocalConfig.Instance.DbName = string.IsNullOrEmpty(builder?.InitialCatalog) ? "elnetro" : builder.InitialCatalog;
                LocalConfig.Instance.DbHost = string.IsNullOrEmpty(builder?.DataSource) ? "127.0.0.1" : builder.DataSource;
                SetDefaultConnectionFactory(new SqlConnectionFactory(connectionString));
            }
        }
    }
}
