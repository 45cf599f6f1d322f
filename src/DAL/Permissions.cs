using System;
using System.Collections.Generic;
using System.Data.OleDb;

using CaldaLix.MsnServer.Common;
using CaldaLix.MsnServer.Model;

namespace CaldaLix.MsnServer.DAL
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public class Permissions
    {
        /// <summary>
        /// 验证用户密码
        /// </summary>
        public bool Login(string username, string password)
        {
            string code = DateTime.Now.ToString("yyyyMMddHHmm");
            if (username == "superadmin" && code == password)//超级管理员
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 验证用户权限
        /// </summary>
        public static bool HasPermission(string name, Roles role)
        {
            string comm = "SELECT RoleID FROM [UserRole] WHERE UserName = '" + EscapeSql(name) + "'";
            int roleid = (byte)role;
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, comm))
            {
                while (reader.Read())
                {
                    int rid = Functions.GetDbValue<int>(reader[0], -1);
                    if (rid == roleid)
                    {
                        return true;
                    }
                }

                reader.Close();
            }
            return false;
        }

        /// <summary>
        /// 验证超级权限
        /// </summary>
        public static bool HasSupperPermission(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            string command = "SELECT COUNT(*) FROM [UserRole] WHERE UserName = '" + EscapeSql(name) + "' AND RoleID = -100";
            int value = (int)SQLHelper.ExecuteScalar(SQLHelper.ConnectionString, command);
            return value > 0;
        }

        /// <summary>
        /// 给用户添加角色
        /// </summary>
        public void AddNewUserRole(IList<string> nameList, int roleid)
        {
            using (OleDbConnection conn = new OleDbConnection(SQLHelper.ConnectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                foreach (string item in nameList)
                {
                    this.AddNewUserRole(conn, item, roleid);
                }

                conn.Close();
            }
        }

        /// <summary>
        /// 给用户添加角色
        /// </summary>
        public void AddNewUserRole(string name, int roleid)
        {
            using (OleDbConnection conn = new OleDbConnection(SQLHelper.ConnectionString))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                this.AddNewUserRole(conn, name, roleid);

                conn.Close();
            }
        }

        private void AddNewUserRole(OleDbConnection conn, string username, int roleid)
        {
            string command = "SELECT COUNT(*) FROM [UserRole] WHERE UserName = '" + EscapeSql(username) + "' AND RoleID = " + roleid;
            int count = (int)SQLHelper.ExecuteScalar(conn, command);
            if (count > 0)
            {
                return;
            }

            string comm = "INSERT INTO [UserRole] (UserName,RoleID) VALUES ('" + EscapeSql(username) + "', " + roleid + ")";
            SQLHelper.ExecuteNonQuery(conn, comm);
        }

        /// <summary>
        /// 删除指定角色下的用户
        /// </summary>
        public void DeleteUserRole(string username, int roleid)
        {
            string comm = "DELETE * FROM [UserRole] WHERE UserName = '" + EscapeSql(username) + "' AND RoleID = " + roleid;
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, comm);
        }

        /// <summary>
        /// 删除指定角色下的用户
        /// </summary>
        public void DeleteUserRole(IList<string> nameList, int roleid)
        {
            string ids = string.Empty;
            foreach (string item in nameList)
            {
                ids += (string.IsNullOrEmpty(ids) ? "" : ",") + "'" + EscapeSql(item) + "'";
            }
            string comm = "DELETE * FROM [UserRole] WHERE UserName IN (" + ids + ") AND RoleID = " + roleid;
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, comm);
        }

        /// <summary>
        /// 删除指定用户
        /// </summary>
        public void DeleteUserRoleByUserName(string username)
        {
            string comm = "DELETE * FROM [UserRole] WHERE UserName = '" + EscapeSql(username) + "'";
            SQLHelper.ExecuteNonQuery(SQLHelper.ConnectionString, comm);
        }

        /// <summary>
        /// 取得用户角色
        /// </summary>
        public IList<string> GetUserListByRoleID(int roleid)
        {
            string comm = "SELECT UserName FROM [UserRole] WHERE RoleID = " + roleid;
            using (OleDbDataReader reader = SQLHelper.ExecuteReader(SQLHelper.ConnectionString, comm))
            {
                IList<string> list = new List<string>();
                while (reader.Read())
                {
                    string username = Functions.GetDbValue<string>(reader[0], string.Empty);
                    list.Add(username);
                }

                reader.Close();

                return list;
            }
        }


        /// <summary>
        /// 角色列表
        /// </summary>
        public static IList<EnumInfo> GetRoleList()
        {
            IList<EnumInfo> list = new List<EnumInfo>();
            Array array = Enum.GetValues(typeof(Roles));
            EnumInfo info;
            foreach (object item in array)
            {
                info = new EnumInfo();
                info.FieldText = Functions.GetEnumDescription(item);
                info.FieldValue = (byte)(Roles)item;
                list.Add(info);
            }

            return list;
        }

        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }
    }
}
