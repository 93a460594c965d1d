/*
 * Wraps one database table behind a shared DbImport3 connection. It builds SQL text from column
 * dictionaries whose keys are column names. get, add and set turn those keys into column lists,
 * @-placeholders or name=@name pairs, then open the shared connection, run the command and close
 * it again. Reads return each row as an object array in column order, which toDict and toCsvFormat
 * reshape. Subclasses supply the table and default columns by overriding __TABLE and __COLUMNS,
 * which getAll and getAllCsv read. executeQueryAsync instead opens its own DbImport3 built from
 * DbConfig, so it never touches the shared connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace lib
{
    class DbTableItemDPP
    {
        /// <summary>
        /// Shared by every instance and subclass. The first constructor call fills it from
        /// DbImport3.getInstance, and later instances reuse it, so all synchronous methods open and
        /// close the same connection.
        /// </summary>
        protected static DbImport3 db = null;
        private string TABLE;
        /// <summary>
        /// Keys are column names. add and set also send the values as parameter values, while get
        /// uses only the keys.
        /// </summary>
        private Dictionary<string, object> COLUMNS;
        public virtual string __TABLE
        {
            get
            {
                return TABLE;
            }
            set
            {
                TABLE = value;
            }
        }
        public virtual Dictionary<string, object> __COLUMNS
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
        protected int totalPages;
        protected lib.LogWriter logger = lib.LogWriter.getInstance();

        public DbTableItemDPP()
        {
            if (db == null)
            {
                db = DbImport3.getInstance();
            }
        }
        /// <summary>
        /// Maps column iKey to column iValue as strings, for example key 5 and value 7 become "5"
        /// -&gt; "7". Rows where either cell is neither int nor string (such as DBNull) are
        /// skipped. Dictionary.Add throws on a repeated key, so duplicate keys in the rows raise
        /// ArgumentException.
        /// </summary>
        public static Dictionary<string, object> toDict(List<object[]> rows, int iKey, int iValue)
        {
            Dictionary<string, object> returnValue = new Dictionary<string, object>();
            foreach (object[] row in rows)
            {
                if (row[iKey] is int && row[iValue] is int)
                {

                    returnValue.Add(string.Format("{0}", row[iKey]), string.Format("{0}", row[iValue]));
                }
                else if (row[iKey] is int && row[iValue] is string)
                {

                    returnValue.Add(string.Format("{0}", row[iKey]), string.Format("{0}", row[iValue]));
                }
                else if (row[iKey] is string && (row[iValue] is int || row[iValue] is string))
                {

                    returnValue.Add(string.Format("{0}", row[iKey]), string.Format("{0}", row[iValue]));
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Produces one CSV line per row, with every field in double quotes and inner quotes
        /// doubled. For example, He said "hi" becomes "He said ""hi""". DBNull cells from the
        /// readers give "" because DBNull.ToString returns an empty string.
        /// </summary>
        protected string toCsvFormat(List<object[]> rows)
        {
            StringBuilder sb = new StringBuilder();

            int i;
            string field;

            foreach (object[] row in rows)
            {
                i = 0;
                foreach (object cell in row)
                {
                    logger.Debug(cell.ToString() + " : " + cell.GetType().ToString());
                    field = "\"" + cell.ToString().Replace("\"", "\"\"") + "\"";
                    // Runs after the generic quoting so that DateTime cells replace it with the
                    // yyMMdd HHmmss form. The exact type-name match means only DateTime takes this
                    // path.
                    if (cell.GetType().ToString().Equals("System.DateTime"))
                    {
                        field = string.Format("\"{0}\"", ((DateTime)cell).ToString("yyMMdd HHmmss"));
                    }
                
                    sb.Append((i++ > 0 ? "," : "") + field);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        protected string toQsParams(Dictionary<string, object> cols)
        {
            string returnValue = "";
            foreach (KeyValuePair<string, object> pair in cols)
            {
                returnValue += string.Format("@{0},", pair.Key);
            }
            return returnValue.Length > 0 ? returnValue.Substring(0, returnValue.Length - 1) : "";
        }

        /// <summary>
        /// For keys A and B gives "A,B" by trimming the trailing comma. Empty input gives "".
        /// </summary>
        protected string getColumns(Dictionary<string, object> cols)
        {
            string returnValue = "";
            foreach (KeyValuePair<string, object> pair in cols)
            {
                returnValue += pair.Key + ",";
            }
            return returnValue.Length > 0 ? returnValue.Substring(0, returnValue.Length - 1) : "";
        }

        protected string toQueryString(Dictionary<string, object> cols, string delimiter = ",")
        {

            int i = 0;
            string returnValue = "";
            foreach (KeyValuePair<string, object> pair in cols)
            {
                returnValue += (i++ > 0 ? delimiter : "") + pair.Key + "=@" + pair.Key;
            }
            return returnValue;
        }
        /// <summary>
        /// Inserts one row using parameters named after the keys. It returns the affected row
        /// count, or, with returnId, the new identity converted to int. Any failure ends in the
        /// outer catch and returns 0.
        /// </summary>
        public int add(Dictionary<string, object> cols, bool returnId = false)
        {
            int returnValue = 0;
            try
            {
                // With table T and keys A, B this reads INSERT INTO T (A,B) VALUES (@A,@B); SELECT
                // SCOPE_IDENTITY() is appended in the same batch only when returnId is set, so the
                // reader's first value is the new identity.
                string sql = @"INSERT INTO {0}
                    ({1}) VALUES ({2}); 
                    " + (returnId ? "SELECT SCOPE_IDENTITY()" : "");
                sql = string.Format(sql, __TABLE, getColumns(cols), toQsParams(cols));
                try
                {
                    if (db.conn.State != ConnectionState.Open) db.conn.Open();
                    SqlCommand cmd = new SqlCommand(null, db.conn);
                    cmd.CommandText = sql;
                    int length = 0;
                    foreach (KeyValuePair<string, object> pair in cols)
                    {
                        System.Data.SqlClient.SqlParameter param = null;
                        string key = "@" + pair.Key;
                        // Parameter types are chosen from the runtime value. Strings get a Text
                        // size equal to their length, at least 1, because SqlCommand.Prepare
                        // rejects variable-length parameters with size 0. Values of other types,
                        // null included, fall to the value-based constructor.
                        if (pair.Value is int)
                        {
                            param = new System.Data.SqlClient.SqlParameter(key, System.Data.SqlDbType.Int, 0);
                        }
                        else if (pair.Value is string)
                        {
                            if (((string)pair.Value).Length == 0)
                            {
                                length = 1;
                            }
                            else {
                                length = ((string)pair.Value).Length;
                            }
                            param = new System.Data.SqlClient.SqlParameter(key, System.Data.SqlDbType.Text,length);
                        }
                        else if (pair.Value is DateTime)
                        {
                            param = new System.Data.SqlClient.SqlParameter(key, System.Data.SqlDbType.DateTime);
                        }
                        else
                        {
                            param = new System.Data.SqlClient.SqlParameter(key, pair.Value);
                        }
                        if (param != null)
                        {
                            // A null value is sent as DBNull.Value.
                            param.Value = pair.Value ?? DBNull.Value;
                            cmd.Parameters.Add(param);
                        }
                    }
                    cmd.Prepare();
                    if (returnId)
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        reader.Read();
                        returnValue = Convert.ToInt32(reader.GetValue(0));
                        reader.Close();
                    }
                    else
                    {
                        returnValue = cmd.ExecuteNonQuery();
                    }
                    cmd.Dispose();
                }
                catch (Exception ex)
                {
                    // Closes the connection and rethrows so that the outer catch does the logging.
                    // Closing an already closed SqlConnection again in finally does not throw.
                    db.conn.Close();
                    throw;
                }
                finally
                {
                    db.conn.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors whose message contains the unique-key violation text are dropped
                // silently. All other errors are logged. In both cases the method returns 0.
                if (!ex.Message.Contains("Violation of UNIQUE KEY constraint"))
                {
                    logger.Error(ex.Message + ex.StackTrace);
                }
                db.conn.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Runs the query on a thread-pool task with a fresh connection per call, so concurrent
        /// calls do not share the static one. There is no catch, so errors surface through the
        /// returned Task.
        /// </summary>
        public Task<List<object[]>> executeQueryAsync(string sql)
        {
            return Task.Factory.StartNew(() =>
            {
                List<object[]> returnValue = new List<object[]>();

                logger.Debug("SQL: " + sql);
                DbImport3 _db = null;
                try
                {
                    _db = new DbImport3(DbConfig.getInstance());
                    _db.conn.Open();
                    SqlCommand cmd = new SqlCommand(sql, _db.conn);
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        returnValue.Add(row);

                    }
                    reader.Close();
                    cmd.Dispose();
                }
                finally
                {
                    if (_db != null)
                        _db.conn.Close();
                }
                return returnValue;
            });
        }

        /// <summary>
        /// Calls Open without checking State, so it expects the shared connection to be closed when
        /// called. The caller's parameters are attached as given. Exceptions propagate after
        /// finally closes the connection.
        /// </summary>
        public List<object[]> executeQuery(string sql, params SqlParameter[] parameters)
        {
            List<object[]> returnValue = new List<object[]>();
            logger.Debug("SQL: " + sql);
            try
            {
                db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);
                cmd.Parameters.AddRange(parameters);
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.GetValue(i);
                    }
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
        /// <summary>
        /// Returns ExecuteNonQuery's affected row count. Like executeQuery, it opens the shared
        /// connection unconditionally and lets exceptions propagate.
        /// </summary>
        public int executeUpdate(string sql)
        {
            int returnValue = 0;
            logger.Debug("SQL: " + sql);
            try
            {
                db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);
                returnValue = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            finally
            {
                db.conn.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// generic get
        /// </summary>
        /// <param name="cols">columns to show</param>
        /// <param name="where">condition</param>
        /// <param name="limit">limit</param>
        /// <param name="orderby">sort by</param>
        /// <returns>rows</returns>
        public List<object[]> get(Dictionary<string, object> cols, string where = null, string limit = null, string orderby = null, string ordertype = "Asc")
        {
            List<object[]> returnValue = new List<object[]>();
            // where, limit and orderby are pasted into the text as given, and ordertype is added
            // only when orderby is set. For example, keys A,B on table T with limit "10", where
            // "X=1" and orderby "A" give SELECT TOP 10 A,B FROM T WHERE X=1 ORDER BY A Asc.
            string sql = "SELECT " + (limit != null ? " TOP " + limit + " " : "") + getColumns(cols) + " FROM " + __TABLE + (where != null ? " WHERE " + where : "") + (orderby != null ? " ORDER BY " + orderby + " " + ordertype : "");
            logger.Debug("SQL: " + sql);
            try
            {
                db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[i] = reader.GetValue(i);
                    }
                    returnValue.Add(row);

                }
                reader.Close();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, so the caller gets the rows read so far,
                // possibly an empty list.
                logger.Error(ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                db.conn.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// generic set
        /// </summary>
        public int set(Dictionary<string, object> cols, string where = "1=1")
        {
            int returnValue = 0;
            // The default where of 1=1 makes the UPDATE touch every row of the table.
            string sql = "UPDATE " + __TABLE + " SET " + toQueryString(cols, ",") + " WHERE " + where;
            try
            {
                if (db.conn.State != ConnectionState.Open)
                    db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);
                foreach (KeyValuePair<string, object> pair in cols)
                {
                    // Null values are sent as an empty string, not DBNull, unlike in add.
                    cmd.Parameters.AddWithValue("@" + pair.Key, pair.Value ?? "");
                }
                returnValue = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message + ":" + ex.StackTrace);
                db.conn.Close();
            }
            finally
            {
                db.conn.Close();
            }
            return returnValue;
        }
        public int remove(string where = null)
        {
            int returnValue = 0;
            // A null where sends nothing to the database and returns 0. A non-null where, even an
            // empty one, is used as-is.
            if (where == null)
            {
                Console.WriteLine("Removing without where condition is not allowed!");
                return returnValue;
            }
            string sql = "DELETE  FROM " + __TABLE + " WHERE " + where;

            logger.Debug("SQL: " + sql);
            try
            {
                db.conn.Open();
                SqlCommand cmd = new SqlCommand(sql, db.conn);

                returnValue = cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                db.conn.Close();
            }
            return returnValue;
        }
        /// <summary>
        /// Subclasses may override this, while the non-virtual _getAll keeps the base query
        /// reachable.
        /// </summary>
        public virtual List<object[]> getAll()
        {
            return _getAll();
        }
        public List<object[]> _getAll()
        {
            return get(__COLUMNS);
        }

        public virtual string getAllCsv()
        {
            return _getAllCsv();
        }

        /// <summary>
        /// Reads every row of the __COLUMNS columns, with no filter, limit or order, and returns
        /// them as CSV text.
        /// </summary>
        public string _getAllCsv()
        {
            var rows = get(__COLUMNS);

            return toCsvFormat(rows);

        }
    }
}
