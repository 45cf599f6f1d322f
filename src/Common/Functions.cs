using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace CaldaLix.MsnServer.Common
{
    /// <summary>
    /// Helpers shared by the DAL, the forms and the robot.
    /// </summary>
    public static class Functions
    {
        private static readonly object _logLock = new object();

        /// <summary>
        /// The default for null or DBNull, else the value as a T.
        /// </summary>
        public static T GetDbValue<T>(object value, T defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// The text of the field's DescriptionAttribute, or the field's name when it has none.
        /// </summary>
        public static string GetEnumDescription(object value)
        {
            string name = value.ToString();
            FieldInfo field = value.GetType().GetField(name);
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : name;
        }

        public static int SafeInt(string s, int defaultValue)
        {
            int value;
            return int.TryParse(SafeString(s), out value) ? value : defaultValue;
        }

        /// <summary>
        /// Never null, trimmed.
        /// </summary>
        public static string SafeString(string s)
        {
            return s == null ? string.Empty : s.Trim();
        }

        /// <summary>
        /// Never null, trimmed and cut to at most length characters.
        /// </summary>
        public static string SafeString(string s, int length)
        {
            string value = SafeString(s);
            return value.Length > length ? value.Substring(0, length) : value;
        }

        /// <summary>
        /// Appends one line, with the time, to log.txt in the program's folder.
        /// </summary>
        public static void Log(string message)
        {
            lock (_logLock)
            {
                File.AppendAllText(Path.Combine(Application.StartupPath, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// The text after the command word, trimmed; empty when there is none.
        /// </summary>
        public static string GetInputMessage(string cmd, string command)
        {
            string value = SafeString(cmd);
            if (!value.StartsWith(command))
            {
                return string.Empty;
            }
            return value.Substring(command.Length).Trim();
        }
    }
}
