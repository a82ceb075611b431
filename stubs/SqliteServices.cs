// Stand-in for SQL Server, which can't run here: an Entity Framework provider that takes
// SqlProviderServices' SQL, rewrites the few T-SQL forms SQLite lacks, and runs it on SQLite
// through Mono.Data.Sqlite. The database is one file, named by the connection's Data Source.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SupplierManagement.Stubs
{
    /// <summary>
    /// Runs Entity Framework commands on a SQLite file: SqlProviderServices first turns each
    /// command tree into SQL, which is then rewritten and copied into a Mono.Data.Sqlite command,
    /// and existence, deletion and creation of the database act on the file named by Data Source.
    /// </summary>
    public class SqliteServices : DbProviderServices
    {
        public static readonly SqliteServices Instance = new SqliteServices();
        private static readonly DbProviderServices sql = SqlProviderServices.Instance;

        /// <summary>
        /// The token is fixed at "2008", where SqlProviderServices reads it from the server's
        /// version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return sql.GetProviderManifest("2008");
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand source = sql.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            string text = source.CommandText.Replace("[dbo].", "").Replace("INSERT [", "INSERT INTO [");
            if (text.StartsWith("INSERT"))
            {
                text = Regex.Replace(text, @"\s+SELECT ", ";\nSELECT ")
                    .Replace("@@ROWCOUNT > 0 AND ", "").Replace("scope_identity()", "last_insert_rowid()");
            }
            Match top = Regex.Match(text, @"^SELECT TOP \((\w+)\) ");
            if (top.Success)
            {
                text = "SELECT " + text.Substring(top.Length) + "\nLIMIT " + top.Groups[1].Value;
            }
            DbCommand command = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateCommand();
            command.CommandText = text;
            // Only name and value are copied, so the parameter type, size and direction that
            // SqlProviderServices set are dropped.
            foreach (DbParameter p in source.Parameters)
            {
                DbParameter copy = command.CreateParameter();
                copy.ParameterName = p.ParameterName;
                copy.Value = p.Value;
                command.Parameters.Add(copy);
            }
            return CreateCommandDefinition(command);
        }

        private static string FileOf(DbConnection connection)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString };
            string file = (string)builder["Data Source"];
            const string dataDirectory = "|DataDirectory|";
            if (file.StartsWith(dataDirectory))
            {
                file = Path.Combine((string)AppDomain.CurrentDomain.GetData("DataDirectory"), file.Substring(dataDirectory.Length));
            }
            return file;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(FileOf(connection));
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            File.Delete(FileOf(connection));
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FileOf(connection))));
            connection.Open();
            try
            {
                DbCommand command = connection.CreateCommand();
                command.CommandText = DbCreateDatabaseScript(null, storeItemCollection);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = "";
            foreach (EntitySet set in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                var keys = set.ElementType.KeyProperties;
                bool rowid = keys.Count == 1 && keys[0].IsStoreGeneratedIdentity;
                var columns = set.ElementType.Properties.Select(p => "[" + p.Name + "] " +
                    (rowid && p == keys[0] ? "integer PRIMARY KEY" : "[" + p.TypeUsage.EdmType.Name + "]")).ToList();
                if (!rowid)
                {
                    columns.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(k => "[" + k.Name + "]")) + ")");
                }
                script += "CREATE TABLE [" + (set.Table ?? set.Name) + "] (" + string.Join(", ", columns) + ");\n";
            }
            return script;
        }
    }
}
