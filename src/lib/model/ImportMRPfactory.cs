/*
 * Maps the MRP factory import model to the table named by key FCT80T in the ini's [Table] section,
 * read once when the class is first used.
 */
using BelriVio;

namespace lib.model
{
    class ImportMRPfactory : DbTableItemDPP
    {

        private static IniFile ini = new IniFile("Linkage_data.ini");

        private static string strTableName = ini.Read("FCT80T", "Table");

        private readonly string TABLE = strTableName;
        public override string __TABLE
        {
            get
            {
                return TABLE;
            }
        }

    }
}
