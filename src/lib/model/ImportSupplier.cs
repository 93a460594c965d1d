/*
 * Maps the supplier import model to the table named by key FCT81T in the ini's [Table] section,
 * read once when the class is first used.
 */
using BelriVio;

namespace lib.model
{
    class ImportSupplier : DbTableItemDPP
    {

        private static IniFile ini = new IniFile("Linkage_data.ini");

        private static string strTableName = ini.Read("FCT81T", "Table");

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
