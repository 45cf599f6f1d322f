/*
 * Reads and writes the Contact table of the Access database through SQLHelper, mapping rows to and
 * from ContactInfo. Writes first count conflicting names with a scalar query and throw with a
 * readable message when any exist, so callers such as the add-contact dialog can show the reason.
 * Each query runs on its own connection opened by SQLHelper. Reads map columns through
 * Functions.GetDbValue, with 0 or an empty string as the fallback value.
 */
using System;
using System.Collections.Generic;
using CaldaLix.MsnServer.Model;
using CaldaLix.MsnServer.Common;
using System.Data.OleDb;

namespace CaldaLix.MsnServer.DAL
{
    public class Contact
    {
        /// <summary>
        /// OleDb binds ? placeholders by position, not by name, so every parameter is named ? and
        /// must be added in the order its placeholder appears; null is sent as an empty string.
        /// </summary>
        private static OleDbParameter Param(string value)
        {
            return new OleDbParameter("?", value ?? string.Empty);
        }

        /// <summary>
        /// Throws before inserting when the count query finds a matching row; the insert supplies
        /// eight values in the same order as its column list.
        /// </summary>
        public void AddNew(ContactInfo info) 
        {
            string sql = "SELECT COUNT(*) FROM [Contact] WHERE UserName = ? OR SpellName = ?";
            int count = (int)SQLHelper.ExecuteScalar(SQLHelper.ConnectionString, sql, Param(info.UserName), Param(info.UserName));
            if (count > 0)
                throw new Exception("姓名或者姓名拼音有重复");
            sql = "INSERT INTO [Contact] (UserName,SpellName,Department,Job,Telephone,Mobile,Email,Address) VALUES (?,?,?,?,?,?,?,?)";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql,
                Param(info.UserName),
                Param(info.SpellName),
                Param(info.Department),
                Param(info.Job),
                Param(info.Telephone),
                Param(info.Mobile),
                Param(info.Email),
                Param(info.Address));
        }

        /// <summary>
        /// Like AddNew, but the count skips the row being edited (UserID &lt;&gt; ?), so keeping
        /// one's own name is no conflict. UserID is added last in the update because its
        /// placeholder in the WHERE clause follows the eight SET placeholders.
        /// </summary>
        public void Update(ContactInfo info)
        {
            string sql = "SELECT COUNT(*) FROM [Contact] WHERE UserID <> ? AND (UserName = ? OR SpellName = ?)";
            int count = (int)SQLHelper.ExecuteScalar(SQLHelper.ConnectionString, sql, new OleDbParameter("?", info.UserID), Param(info.UserName), Param(info.UserName));
            if (count > 0)
                throw new Exception("姓名或者姓名拼音有重复");
            sql = "UPDATE [Contact] SET UserName = ?,SpellName = ?,Department = ?,Job = ?,Telephone = ?,Mobile = ?,Email = ?,Address = ? WHERE UserID = ?";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql,
                Param(info.UserName),
                Param(info.SpellName),
                Param(info.Department),
                Param(info.Job),
                Param(info.Telephone),
                Param(info.Mobile),
                Param(info.Email),
                Param(info.Address),
                new OleDbParameter("?", info.UserID));
        }

        /// <summary>
        /// The id is an int, so it is concatenated into the SQL text; DELETE * is the Access form
        /// of the statement.
        /// </summary>
        public void Delete(int id)
        {
            string sql = "DELETE * FROM [Contact] WHERE UserID = " + id;
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql);
        }

        /// <summary>
        /// Returns null when no row matches; when several match, only the first read is used.
        /// Disposing the reader also closes its connection, because SQLHelper opens it with
        /// CloseConnection.
        /// </summary>
        public ContactInfo GetContactInfoByName(string name)
        {
            string sql = "SELECT UserID,UserName,SpellName,Department,Job,Telephone,Mobile,Email,Address FROM [Contact] WHERE UserName = ? OR SpellName = ?";
            ContactInfo info = null;
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, sql, Param(name), Param(name)))
            {
                if (reader.Read())
                {
                    info = new ContactInfo();
                    info.UserID = Functions.GetDbValue<int>(reader["UserID"], 0);
                    info.UserName = Functions.GetDbValue<string>(reader["UserName"], string.Empty);
                    info.SpellName = Functions.GetDbValue<string>(reader["SpellName"], string.Empty);
                    info.Department = Functions.GetDbValue<string>(reader["Department"], string.Empty);
                    info.Job = Functions.GetDbValue<string>(reader["Job"], string.Empty);
                    info.Telephone = Functions.GetDbValue<string>(reader["Telephone"], string.Empty);
                    info.Mobile = Functions.GetDbValue<string>(reader["Mobile"], string.Empty);
                    info.Email = Functions.GetDbValue<string>(reader["Email"], string.Empty);
                    info.Address = Functions.GetDbValue<string>(reader["Address"], string.Empty);
                }
                reader.Close();
            }
            return info;
        }

        /// <summary>
        /// Returns every contact sorted by spelling; an empty table gives an empty list, never
        /// null.
        /// </summary>
        public IList<ContactInfo> GetList()
        {
            string sql = "SELECT UserID,UserName,SpellName,Department,Job,Telephone,Mobile,Email,Address FROM [Contact] ORDER BY SpellName";
            IList<ContactInfo> list = new List<ContactInfo>();
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, sql))
            {
                while (reader.Read())
                {
                    ContactInfo info = new ContactInfo();
                    info.UserID = Functions.GetDbValue<int>(reader["UserID"], 0);
                    info.UserName = Functions.GetDbValue<string>(reader["UserName"], string.Empty);
                    info.SpellName = Functions.GetDbValue<string>(reader["SpellName"], string.Empty);
                    info.Department = Functions.GetDbValue<string>(reader["Department"], string.Empty);
                    info.Job = Functions.GetDbValue<string>(reader["Job"], string.Empty);
                    info.Telephone = Functions.GetDbValue<string>(reader["Telephone"], string.Empty);
                    info.Mobile = Functions.GetDbValue<string>(reader["Mobile"], string.Empty);
                    info.Email = Functions.GetDbValue<string>(reader["Email"], string.Empty);
                    info.Address = Functions.GetDbValue<string>(reader["Address"], string.Empty);
                    list.Add(info);
                }
                reader.Close();
            }
            return list;
        }
    }
}
