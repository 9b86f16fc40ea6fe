using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Gartavo.Properties;
using Npgsql;
using NpgsqlTypes;

namespace Gartavo
{
    /// <summary>
    /// 系统信息：数据库、语言文件和显示设置
    /// </summary>
    public static class SystemInfo
    {
        public static DBHelper db;
        public static ResHelper res;
        public static int ShowKQ;
        public static int ShowMJ;

        public static void Init()
        {
            db = new DBHelper(Settings.Default.ConnectionString);
            res = new ResHelper(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "English.ini"));
            ShowKQ = Settings.Default.ShowKQ;
            ShowMJ = Settings.Default.ShowMJ;
        }
    }

    /// <summary>
    /// PostgreSQL access. A statement followed by values, each preceded by '\0', runs with those
    /// values bound as @p1, @p2, ...; a statement without '\0' runs as it is.
    /// </summary>
    public class DBHelper
    {
        private string connectionString;

        public DBHelper(string connectionString)
        {
            this.connectionString = connectionString;
        }

        private NpgsqlCommand CreateCommand(string sql, NpgsqlConnection conn)
        {
            string[] parts = sql.Split('\0');
            NpgsqlCommand cmd = new NpgsqlCommand(parts[0], conn);
            for (int i = 1; i < parts.Length; i++)
            {
                cmd.Parameters.AddWithValue("p" + i, NpgsqlDbType.Text, parts[i]);
            }
            return cmd;
        }

        public DataTableReader GetDataReader(string sql)
        {
            DataTable table = new DataTable();
            using (NpgsqlConnection conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                using (NpgsqlDataReader reader = CreateCommand(sql, conn).ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
            }
            return table.CreateDataReader();
        }

        /// <summary>
        /// An empty statement runs nothing.
        /// </summary>
        public int ExecSQL(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql)) return 0;
            using (NpgsqlConnection conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                return CreateCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public bool ExecSQL(List<string> sql, bool inTransaction)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(connectionString))
            {
                conn.Open();
                NpgsqlTransaction trans = inTransaction ? conn.BeginTransaction() : null;
                foreach (string s in sql)
                {
                    CreateCommand(s, conn).ExecuteNonQuery();
                }
                if (trans != null) trans.Commit();
            }
            return true;
        }
    }

    /// <summary>
    /// The language file: [section] headers and key=value lines; keys before the first header
    /// belong to the section "".
    /// </summary>
    public class ResHelper
    {
        private Dictionary<string, string> texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ResHelper(string fileName)
        {
            string section = "";
            foreach (string line in File.ReadAllLines(fileName))
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2);
                }
                else if (text.Contains("=") && !text.StartsWith(";"))
                {
                    int pos = text.IndexOf('=');
                    texts[section + "|" + text.Substring(0, pos).Trim()] = text.Substring(pos + 1).Trim();
                }
            }
        }

        public string GetResText(string section, string key, string def)
        {
            string text;
            return texts.TryGetValue(section + "|" + key, out text) ? text : def;
        }
    }
}
