using System;
using System.Collections.Generic;
using CaldaLix.MsnServer.Model;
using CaldaLix.MsnServer.Common;
using System.Data.OleDb;

namespace CaldaLix.MsnServer.DAL
{
    /// <summary>
    /// Data access for the [FeedBack] table.
    /// </summary>
    public class FeedBack
    {
        /// <summary>
        /// CreateDate is set to the time the entry is added.
        /// </summary>
        public void AddNew(FeedBackInfo info)
        {
            // Whole seconds, as an Access Date/Time parameter takes them.
            DateTime now = DateTime.Now;
            // Drops the sub-second ticks, so 12:00:05.734 becomes 12:00:05 and the value kept in
            // info matches the one stored.
            info.CreateDate = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            string sql = "INSERT INTO [FeedBack] (UserName,Content,CreateDate) VALUES (?,?,?)";
            // OleDb binds ? by position, so the parameters must follow the column order; null
            // texts are sent as empty strings.
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql,
                new OleDbParameter("?", info.UserName ?? string.Empty),
                new OleDbParameter("?", info.Content ?? string.Empty),
                new OleDbParameter("?", info.CreateDate));
        }

        /// <summary>
        /// Every entry, oldest first.
        /// </summary>
        public IList<FeedBackInfo> GetList()
        {
            // int.MaxValue means no limit, since the loop then stops only when the rows run out.
            return GetList(int.MaxValue);
        }

        /// <summary>
        /// The oldest count entries, oldest first.
        /// </summary>
        public IList<FeedBackInfo> GetList(int count)
        {
            // ID breaks ties between entries made in the same second, which the rounding in AddNew
            // makes likely.
            string sql = "SELECT ID,UserName,Content,CreateDate FROM [FeedBack] ORDER BY CreateDate,ID";
            IList<FeedBackInfo> list = new List<FeedBackInfo>();
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, sql))
            {
                // Count is checked before Read, so no row past the limit is read; a count of zero
                // or less gives an empty list.
                while (list.Count < count && reader.Read())
                {
                    FeedBackInfo info = new FeedBackInfo();
                    info.ID = Functions.GetDbValue<int>(reader["ID"], 0);
                    info.UserName = Functions.GetDbValue<string>(reader["UserName"], string.Empty);
                    info.Content = Functions.GetDbValue<string>(reader["Content"], string.Empty);
                    info.CreateDate = Functions.GetDbValue<DateTime>(reader["CreateDate"], DateTime.MinValue);
                    list.Add(info);
                }
                reader.Close();
            }
            return list;
        }

        public void Delete(int id)
        {
            string sql = "DELETE * FROM [FeedBack] WHERE ID = ?";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql, new OleDbParameter("?", id));
        }

        /// <summary>
        /// Deletes the entries whose IDs are listed, comma-separated, in ids ("3,7,9").
        /// </summary>
        public void Delete(string ids)
        {
            // An empty or non-numeric item makes int.Parse throw before anything is deleted, so ""
            // deletes nothing.
            string[] items = ids.Split(',');
            OleDbParameter[] parameters = new OleDbParameter[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                parameters[i] = new OleDbParameter("?", int.Parse(items[i]));
            }
            // One ? per item, so "3,7,9" gives IN (?,?,?) to match the parameters by position.
            string sql = "DELETE * FROM [FeedBack] WHERE ID IN (" + string.Join(",", Array.ConvertAll(items, item => "?")) + ")";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, sql, parameters);
        }
    }
}
