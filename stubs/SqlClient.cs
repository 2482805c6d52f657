// Stand-in for SQL Server's System.Data.SqlClient: the members this project calls, handed on to
// Microsoft.Data.Sqlite, so the project's T-SQL runs for real on a SQLite database.
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Opens the SQLite connection and gives it T-SQL's SCOPE_IDENTITY(): the row id of the
        /// last insert on this connection.
        /// </summary>
        public override void Open()
        {
            base.Open();
            CreateFunction("SCOPE_IDENTITY", () => SQLitePCL.raw.sqlite3_last_insert_rowid(Handle));
        }
    }

    public class SqlCommand : SqliteCommand
    {
        /// <summary>
        /// T-SQL's "int IDENTITY(1,1)" column runs as SQLite's INTEGER key, which numbers itself.
        /// </summary>
        public SqlCommand(string commandText, SqlConnection connection)
            : base(Regex.Replace(commandText, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase), connection)
        {
        }
    }

    public class SqlParameter : SqliteParameter
    {
        public SqlParameter(string parameterName, object value) : base(parameterName, value ?? DBNull.Value)
        {
        }
    }

    public class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter(SqlCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
