/*
 * Binds DbTableItemDPP to a table whose name comes from the Table key of section FCT82T_DPP in
 * Linkage_data.ini, read once when the class is first used. TEST0 to TEST2 serve as the default
 * columns.
 */
using BelriVio;
using System.Collections.Generic;
using System.Windows.Forms;

namespace lib.model
{
    class ImportItemDPP:DbTableItemDPP
    {

        private static IniFile ini = new IniFile("Linkage_data.ini");

        private static string strTableName = ini.Read("FCT82T_DPP", "Table");

        private readonly string TABLE = strTableName;
        private Dictionary<string, object> COLUMNS = new Dictionary<string, object> {            
            { "TEST0",  "1"},
            { "TEST1", "2"},
            { "TEST2", "3"}
        };
        /// <summary>
        /// Only the getter is overridden. Setting __TABLE reaches the base setter, but reads still
        /// return this class's TABLE.
        /// </summary>
        public override string __TABLE
        {
            get
            {
                return TABLE;
            }
        }
        public override Dictionary<string, object> __COLUMNS
        {
            get
            {
                return COLUMNS;
            }
            set
            {
                COLUMNS = value;
            }
        }

        public ImportItemDPP()
        {

        }

    }
}
