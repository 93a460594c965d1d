using BelriVio;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace lib.datasource
{
    /// <summary>
    /// Runs the export selects. A row holds Col2 up to the flag column of its ColFCT9x section,
    /// in that order, so row[0] is Col2.
    /// </summary>
    static class ExportQuery
    {
        private static IniFile ini = new IniFile("Linkage_data.ini");

        public static List<object[]> Select(string feed, int flagColumn, params int[] flags)
        {
            var columns = new List<string>();
            for (int i = 2; i <= flagColumn; i++)
            {
                columns.Add(ini.Read("Col" + i, "Col" + feed));
            }
            var names = new List<string>();
            for (int i = 0; i < flags.Length; i++)
            {
                names.Add("@flag" + i);
            }
            return Read("SELECT " + string.Join(",", columns) + " FROM " + ini.Read(feed, "Table") + " WHERE " + columns[columns.Count - 1] + " IN (" + string.Join(",", names) + ")", flags);
        }

        public static List<object[]> Distinct(string feed, string column)
        {
            return Read("SELECT DISTINCT " + ini.Read(column, "Col" + feed) + " FROM " + ini.Read(feed, "Table"));
        }

        private static List<object[]> Read(string sql, params int[] flags)
        {
            List<object[]> returnValue = new List<object[]>();
            DbImport3 db = DbImport3.getInstance();
            try
            {
                db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);
                for (int i = 0; i < flags.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@flag" + i, flags[i]);
                }
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    returnValue.Add(row);
                }
                reader.Close();
                cmd.Dispose();
            }
            finally
            {
                db.conn.Close();
            }
            return returnValue;
        }
    }
}
