using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using SqlServerStandIn;
using Xunit;

namespace Lanritor.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on the port of the configured connection string, loaded with
    /// db/Lanritor.sql, and does what a caller of the library must do before the first DAO call:
    /// registers the SqlClient provider, as machine.config did on .NET Framework.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        private readonly TdsServer server;

        public DatabaseFixture()
        {
            string connectionString = ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString;
            int port = int.Parse(new SqlConnectionStringBuilder(connectionString).DataSource.Split(',')[1]);
            server = TdsServer.Start(port, Path.Combine(AppContext.BaseDirectory, "Lanritor.sql"));
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
        }

        /// <summary>Runs parameterised SQL through SqlClient, as the mobile side would; pairs of name and value.</summary>
        public static DataTable Query(string sql, params object[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
                DataTable table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>Inserts one row, as the mobile devices do; pairs of column and value.</summary>
        public static void Insert(string table, params object[] columnsAndValues)
        {
            string columns = "", values = "";
            object[] parameters = new object[columnsAndValues.Length];
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                columns += (i == 0 ? "" : ", ") + columnsAndValues[i];
                values += (i == 0 ? "" : ", ") + "@" + columnsAndValues[i];
                parameters[i] = "@" + columnsAndValues[i];
                parameters[i + 1] = columnsAndValues[i + 1];
            }
            Query("INSERT INTO " + table + " (" + columns + ") VALUES (" + values + ")", parameters);
        }

        /// <summary>Each row of a query as its values joined by '|'.</summary>
        public static string[] Rows(string sql, params object[] parameters)
        {
            DataTable table = Query(sql, parameters);
            string[] rows = new string[table.Rows.Count];
            for (int i = 0; i < rows.Length; i++) rows[i] = string.Join("|", table.Rows[i].ItemArray);
            return rows;
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
