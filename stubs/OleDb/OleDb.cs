// Stand-in for the Access database engine (the ACE OLE DB provider), which exists only on Windows
// and which Mono's System.Data.OleDb does not implement. MsnServer compiles this file in when it is
// not built on Windows. It declares only the OleDb types and members that the project calls and
// hands the work on to SQLite (Mono.Data.Sqlite). The store is the file that the connection
// string's Data Source names; a missing file is created from the schema script beside it (the same
// name ending in .sql). What it bridges so that the project's SQL runs unchanged: DELETE * FROM
// becomes DELETE FROM, the schema's autonumber type COUNTER becomes INTEGER (SQLite's INTEGER
// PRIMARY KEY), ? parameters bind by position, and whole numbers come back as Int32 where they fit,
// as Access's Long Integer does.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private static readonly object _createLock = new object();
        private readonly string _file;
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            _file = Regex.Match(connectionString, @"Data Source=""?([^"";]+)", RegexOptions.IgnoreCase).Groups[1].Value.Replace('\\', '/');
            Connection = new SqliteConnection("Data Source=" + _file);
        }

        public ConnectionState State
        {
            get { return Connection.State; }
        }

        public void Open()
        {
            lock (_createLock)
            {
                if (!File.Exists(_file))
                {
                    string schema = File.ReadAllText(Path.ChangeExtension(_file, ".sql"));
                    using (SqliteConnection create = new SqliteConnection("Data Source=" + _file))
                    using (SqliteCommand cmd = new SqliteCommand(Regex.Replace(schema, @"\bCOUNTER\b", "INTEGER"), create))
                    {
                        create.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    /// <summary>
    /// The name is not kept: parameters bind by position.
    /// </summary>
    public class OleDbParameter
    {
        public object Value;

        public OleDbParameter(string name, object value)
        {
            Value = value;
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand _command;
        public readonly List<OleDbParameter> Parameters = new List<OleDbParameter>();

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            _command = new SqliteCommand(Bridge(cmdText), connection.Connection);
        }

        internal static string Bridge(string cmdText)
        {
            return Regex.Replace(cmdText, @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Unnamed Sqlite parameters bind to the ? markers in order, as OLE DB's do.
        /// </summary>
        private SqliteCommand Bind()
        {
            _command.Parameters.Clear();
            foreach (OleDbParameter parameter in Parameters)
            {
                SqliteParameter bound = new SqliteParameter();
                bound.Value = parameter.Value;
                _command.Parameters.Add(bound);
            }
            return _command;
        }

        public int ExecuteNonQuery()
        {
            return Bind().ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return OleDbDataReader.AsAccess(Bind().ExecuteScalar());
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Bind().ExecuteReader());
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new OleDbDataReader(Bind().ExecuteReader(behavior));
        }
    }

    public class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader _reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// SQLite's whole numbers are Int64; Access's Long Integer is an Int32.
        /// </summary>
        internal static object AsAccess(object value)
        {
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        public object this[string name]
        {
            get { return AsAccess(_reader[name]); }
        }

        public object this[int i]
        {
            get { return AsAccess(_reader[i]); }
        }

        public bool Read()
        {
            return _reader.Read();
        }

        public void Close()
        {
            _reader.Close();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly SqliteDataAdapter _adapter;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _adapter = new SqliteDataAdapter(OleDbCommand.Bridge(selectCommandText), selectConnection.Connection);
        }

        public int Fill(DataSet dataSet)
        {
            return _adapter.Fill(dataSet);
        }
    }
}
