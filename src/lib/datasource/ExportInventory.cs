using System.Collections.Generic;

namespace lib.datasource
{
    class ExportInventory
    {
        /// <summary>
        /// The distinct store location codes (Col11) of FCT92.
        /// </summary>
        public static List<object[]> GetExportInventoryStore()
        {
            return ExportQuery.Distinct("FCT92", "Col11");
        }

        /// <summary>
        /// FCT92 Col2 to Col13 of the records whose flag (Col13) equals flag.
        /// </summary>
        public static List<object[]> GetExportInventoryDataSelect(int flag)
        {
            return ExportQuery.Select("FCT92", 13, flag);
        }
    }
}
