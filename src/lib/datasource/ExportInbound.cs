using System.Collections.Generic;

namespace lib.datasource
{
    class ExportInbound
    {
        /// <summary>
        /// FCT90 Col2 to Col11 of the records whose flag (Col11) is one of the given values.
        /// </summary>
        public static List<object[]> GetExportInboundDataSelect(int flag1, int flag2)
        {
            return ExportQuery.Select("FCT90", 11, flag1, flag2);
        }
    }
}
