// Stand-in for SQL Server, which no machine here has: it runs the SQL on SQLite.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string ConnectionString) : base(ConnectionString)
        {
        }
    }
}
