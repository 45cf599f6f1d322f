using System.Collections.Generic;
using CaldaLix.MsnServer.Model;
using CaldaLix.MsnServer.Common;
using System.Data.OleDb;

namespace CaldaLix.MsnServer.DAL
{
    /// <summary>
    /// Data access for the [Users] table.
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Every user, ordered by Email.
        /// </summary>
        public IList<UserInfo> GetList()
        {
            // Only Email and IsValid are read, so no other column of the row reaches UserInfo.
            string sql = "SELECT Email,IsValid FROM [Users] ORDER BY Email";
            IList<UserInfo> list = new List<UserInfo>();
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, sql))
            {
                while (reader.Read())
                {
                    UserInfo info = new UserInfo();
                    info.Email = Functions.GetDbValue<string>(reader["Email"], string.Empty);
                    // false is the fallback for IsValid, the same value a user marked invalid has.
                    info.IsValid = Functions.GetDbValue<bool>(reader["IsValid"], false);
                    list.Add(info);
                }
                reader.Close();
            }
            return list;
        }
    }
}
