// Stand-in for the OLE DB provider and the Access (Jet) engine, which Mono does not have.
// It takes "Data Source" from the connection string and runs the SQL unchanged on that file
// through Mono.Data.Sqlite. Only the members that DB calls are here.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            sqlite = new SqliteConnection("Data Source=" + builder["Data Source"]);
        }

        public void Open() { sqlite.Open(); }
        public void Dispose() { sqlite.Dispose(); }
    }

    public class OleDbCommand
    {
        private SqliteCommand command;
        private OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            this.connection = connection;
            command = new SqliteCommand(cmdText, connection.sqlite);
        }

        public int ExecuteNonQuery() { return command.ExecuteNonQuery(); }

        /// <summary>
        /// Reads every row at once and lets the SQLite statement go, so that the reader does not
        /// lock the file for the next update. With CloseConnection, closing the reader closes the
        /// connection, as with OLE DB.
        /// </summary>
        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            command.Dispose();
            return new OleDbDataReader(table, (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private DataTable table;
        private int row = -1;
        private OleDbConnection connection;

        internal OleDbDataReader(DataTable table, OleDbConnection connection)
        {
            this.table = table;
            this.connection = connection;
        }

        public void Close() { if (connection != null) connection.sqlite.Close(); }
        public void Dispose() { Close(); }

        public bool HasRows { get { return table.Rows.Count > 0; } }
        public bool Read() { return ++row < table.Rows.Count; }
        public object this[string name] { get { return table.Rows[row][name]; } }
        public object this[int i] { get { return table.Rows[row][i]; } }
    }

    public class OleDbDataAdapter
    {
        private SqliteDataAdapter adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            adapter = new SqliteDataAdapter(selectCommandText, selectConnection.sqlite);
        }

        public int Fill(DataTable dataTable) { return adapter.Fill(dataTable); }
    }
}
