/*
 * Static helpers that run OleDb commands against the Access database named by ConnectionString.
 * Overloads taking a connection string open a new connection per call and dispose of it before
 * returning, except ExecuteReader, which hands the connection to the returned reader. Overloads
 * taking an OleDbConnection open it if needed and leave it open for the caller. Parameterized
 * overloads add the given parameters in order, matching positional ? placeholders.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace CaldaLix.MsnServer.DAL
{
    /// <summary>
    /// Abstract, so it cannot be instantiated; every member is static.
    /// </summary>
    public abstract class SQLHelper
    {
        /// <summary>
        /// Built once when the class is first used: the ACE 12.0 provider opening PPsDB.accdb under
        /// Resources in the application's startup folder. The path sits in quotes so spaces in it
        /// are kept.
        /// </summary>
        public static readonly string ConnectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=""" + Application.StartupPath + @"\Resources\PPsDB.accdb"";Persist Security Info=False";
        public static int ExecuteNonQuery(string connectionString, string cmdText)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                return cmd.ExecuteNonQuery();
            }
        }

        public static int ExecuteNonQuery(string connectionString, string cmdText, params OleDbParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Opens the caller's connection if needed and does not close it.
        /// </summary>
        public static int ExecuteNonQuery(OleDbConnection conn, string cmdText)
        {
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Fills a DataSet and returns its first table; the connection is closed before the using
        /// block disposes of it.
        /// </summary>
        public static DataTable ExecuteDataTable(string connectionString, string cmdText)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbDataAdapter Da = new OleDbDataAdapter(cmdText, conn);
                DataSet ds = new DataSet();
                Da.Fill(ds);
                conn.Close();
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// The reader is opened without CloseConnection, so the caller still owns and must close
        /// the connection; on failure this closes the caller's connection and rethrows.
        /// </summary>
        public static OleDbDataReader ExecuteReader(OleDbConnection conn, string cmdText)
        {
            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn); 
                OleDbDataReader reader = cmd.ExecuteReader();
                return reader;
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// The connection is kept out of a using block because the reader needs it open after
        /// return; CloseConnection ties its closing to the reader, and the catch closes it if
        /// opening or executing fails before a reader exists.
        /// </summary>
        public static OleDbDataReader ExecuteReader(string connectionString, string cmdText)
        {
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                OleDbDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return reader;
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Same ownership as the overload above, with parameters bound in order.
        /// </summary>
        public static OleDbDataReader ExecuteReader(string connectionString, string cmdText, params OleDbParameter[] parameters)
        {
            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                cmd.Parameters.AddRange(parameters);
                OleDbDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return reader;
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows.
        /// </summary>
        public static object ExecuteScalar(string connectionString, string cmdText)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                return cmd.ExecuteScalar();
            }
        }

        public static object ExecuteScalar(string connectionString, string cmdText, params OleDbParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(cmdText, conn);
                cmd.Parameters.AddRange(parameters);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Leaves the caller's connection open.
        /// </summary>
        public static object ExecuteScalar(OleDbConnection conn, string cmdText)
        {
            if (conn.State != System.Data.ConnectionState.Open)
                conn.Open();
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            return cmd.ExecuteScalar();
        }
    }
}
