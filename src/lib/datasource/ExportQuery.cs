using BelriVio;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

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
            var parameters = new List<SqlParameter>();
            for (int i = 0; i < flags.Length; i++)
            {
                parameters.Add(new SqlParameter("@flag" + i, flags[i]));
            }
            return new DbTableItemDPP().executeQuery("SELECT " + string.Join(",", columns) + " FROM " + ini.Read(feed, "Table") + " WHERE " + columns[columns.Count - 1] + " IN (" + string.Join(",", parameters.Select(p => p.ParameterName)) + ")", parameters.ToArray());
        }

        public static List<object[]> Distinct(string feed, string column)
        {
            return new DbTableItemDPP().executeQuery("SELECT DISTINCT " + ini.Read(column, "Col" + feed) + " FROM " + ini.Read(feed, "Table"));
        }
    }
}
