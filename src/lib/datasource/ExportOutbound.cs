using System.Collections.Generic;

namespace lib.datasource
{
    class ExportOutbound
    {
        /// <summary>
        /// FCT91 Col2 to Col12 of the records whose flag (Col12) is one of the given values.
        /// </summary>
        public static List<object[]> GetExportOutboundDataSelect(int flag1, int flag2)
        {
            return ExportQuery.Select("FCT91", 12, flag1, flag2);
        }
    }
}
