// Stand-in for SQL Server, which can't be had here: an EF6 provider for Mono.Data.Sqlite.
// EF6's own SQL Server provider writes the SQL; this class turns it into SQLite's dialect and
// SQLite runs it. It also creates the tables of a new database file.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Fanat.Web.Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        /// <summary>
        /// The connection is never read and the token is always "2008", whereas SQL Server's
        /// provider derives it from the server's version.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var sqlCommand = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var sql = sqlCommand.CommandText.Replace("[dbo].", "")
                .Replace("@@ROWCOUNT", "changes()")
                .Replace("scope_identity()", "last_insert_rowid()");
            if (sql.StartsWith("INSERT "))
            {
                sql = "INSERT INTO " + sql.Substring(7).Replace("\nSELECT", ";\nSELECT");
            }
            sql = Regex.Replace(sql, @"^SELECT TOP \((\d+)\)(.*)$", "SELECT$2 LIMIT $1", RegexOptions.Singleline);

            var command = new SqliteCommand(sql);
            foreach (DbParameter parameter in sqlCommand.Parameters)
            {
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.DbType) { Value = parameter.Value });
            }
            return CreateCommandDefinition(command);
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            foreach (var entitySet in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                var type = entitySet.ElementType;
                var identity = type.KeyMembers.OfType<EdmProperty>().FirstOrDefault(p => p.StoreGeneratedPattern == StoreGeneratedPattern.Identity);
                var columns = type.Properties.Select(p => "[" + p.Name + "] " + (p == identity ? "integer primary key autoincrement" : p.TypeName.Replace("(max)", ""))).ToList();
                if (identity == null)
                {
                    columns.Add("primary key (" + string.Join(", ", type.KeyMembers.Select(k => "[" + k.Name + "]")) + ")");
                }
                script.AppendFormat("CREATE TABLE [{0}] ({1});\n", entitySet.Table ?? entitySet.Name, string.Join(", ", columns));
            }
            return script.ToString();
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Execute(connection, DbCreateDatabaseScript(null, storeItemCollection), c => c.ExecuteNonQuery());
        }

        /// <summary>
        /// Counts the tables in the file instead of checking that a database exists, so a file with
        /// no tables counts as missing; commandTimeout is ignored here and in DbCreateDatabase.
        /// </summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return Convert.ToInt64(Execute(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table'", c => c.ExecuteScalar())) > 0;
        }

        private static T Execute<T>(DbConnection connection, string sql, Func<DbCommand, T> run)
        {
            var wasClosed = connection.State == System.Data.ConnectionState.Closed;
            if (wasClosed)
            {
                connection.Open();
            }
            try
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    return run(command);
                }
            }
            finally
            {
                if (wasClosed)
                {
                    connection.Close();
                }
            }
        }
    }
}
