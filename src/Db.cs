using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.IO;

namespace LANRITOR.DataLayer.DataObjects {
    /// <summary>
    /// Summary description for Db.
    /// </summary>
    public static class Db {

        // IMPORTANT NOTE: make sure all SQL statements passed take place via parameters, so NO SQL INJECTION takes place

        private static readonly string dataProvider = "System.Data.SqlClient";
        /// <summary>
        /// Factory and connection string are resolved in the static initializer, so a missing
        /// configuration entry fails the first use of Db with a TypeInitializationException.
        /// </summary>
        private static readonly DbProviderFactory factory = DbProviderFactories.GetFactory(dataProvider);
        /// <summary>
        /// The connection string entry is looked up under the provider name, so the configuration
        /// must contain an entry called System.Data.SqlClient.
        /// </summary>
        private static readonly string connectionString = ConfigurationManager.ConnectionStrings[dataProvider].ConnectionString;




        #region Parameterised query method
        /// <summary>
        /// Accepts SQL Statements and insert/update/delete it into database
        /// </summary>
        /// <param name="sql">The SQL statement to modify the database</param>
        /// <returns>The number of rows modified</returns>
        public static int Update(string sql) {
            // Runs raw text with no parameters or error handling; any failure propagates to the
            // caller.
            using (DbConnection conn = factory.CreateConnection()) {
                conn.ConnectionString = connectionString;
                using (DbCommand create = factory.CreateCommand()) {
                    create.Connection = conn;
                    create.CommandText = sql;
                    conn.Open();
                    return create.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Accepts SQL Statements and insert/update/delete it into database
        /// </summary>
        /// <param name="sql">The SQL statement to modify the database</param>
        /// <param name="getId">Indicates whether the inserted row should return an autonumber or identity</param>
        /// <returns> The identity of the inserted row, or -1 </returns>
        public static int Insert(string sql, bool getId) {
            // Returns -1 unless getId is set; with getId the id is read by a second statement on
            // the same open connection.
            using (DbConnection conn = factory.CreateConnection()) {
                conn.ConnectionString = connectionString;
                using (DbCommand create = factory.CreateCommand()) {
                    create.Connection = conn;
                    create.CommandText = sql;
                    conn.Open();
                    create.ExecuteNonQuery();
                    int id = -1;
                    if (getId) {
                        string getSQL;
                        // dataProvider is fixed to SqlClient, so only its branch ever runs.
                        switch (dataProvider) {
                            case "System.Data.OleDb":
                                getSQL = "SELECT @@IDENTITY";
                                break;
                            case "System.Data.SqlClient":
                                // A separate batch is another scope, so SCOPE_IDENTITY would give
                                // NULL; @@IDENTITY is the last identity of this connection.
                                getSQL = "SELECT @@IDENTITY";
                                break;
                            case "System.Data.OracleClient":
                                getSQL = "SELECT MySequence.NEXTVAL FROM DUAL";
                                break;
                            default:
                                getSQL = "SELECT @@IDENTITY";
                                break;
                        }

                        create.CommandText = getSQL;

                        id = int.Parse(create.ExecuteScalar().ToString());


                    }

                    return id;
                }
            }
        }// EO-int

        // Parameterised Insert method
        // used to return Shipment Address without modifying clients

        public static object Insert(string sql, SqlParameter[] sqlParameters, bool isScalar)
        {
            try
            {
                object Id = 0;
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    using (DbCommand create = factory.CreateCommand())
                    {
                        create.Connection = conn;
                        create.CommandText = sql;
                        create.CommandType = CommandType.StoredProcedure;
                        // Clearing first matters little on a fresh command, but the SqlParameter
                        // objects themselves cannot belong to two commands at once, so a caller's
                        // array must not be reused concurrently.
                        create.Parameters.Clear();

                        foreach (SqlParameter parm in sqlParameters)
                        {
                            create.Parameters.Add(parm);
                        }

                        conn.Open();
                        // Set to true when used by InsertShipmentAddress
                        if (isScalar)
                        {
                            Id = create.ExecuteScalar();
                            //Clean up
                            if (conn.State == ConnectionState.Open) conn.Close();
                            // The object returned may be null or DBNull when the procedure selects
                            // nothing.
                            return Id;
                        }
                        // Other Procedures , Not interested in Shipment Address ID 
                        if (create.ExecuteNonQuery() > 0) return true;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("DB-Insert-Failed", "", "", ex.Message, "", "", "Data", sql, ex.StackTrace);
                // Returning 0 keeps callers from throwing, but it is ambiguous with a scalar id of
                // 0.
                return 0;
            }
        }



        // This method executes a non query stored procedure, the candidates are InsertShipment
        public static bool Insert(string sql, SqlParameter[] sqlParameters)
        {
            try
            {
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    using (DbCommand create = factory.CreateCommand())
                    {
                        create.Connection = conn;
                        create.CommandText = sql;
                        create.CommandType = CommandType.StoredProcedure;
                        create.Parameters.Clear();


                        foreach (SqlParameter parm in sqlParameters)
                        {
                            create.Parameters.Add(parm);
                        }

                        conn.Open();
                        if (create.ExecuteNonQuery() > 0) return true;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("DB-Insert-Failed", "", "", ex.Message, "", "", "Data", sql, ex.StackTrace);
                return false;
            }
        }



        /// <summary>
        /// Acepts SQL statement and update a record in a database
        /// </summary>
        /// <param name="sql"></param>
        /// <returns>Indicates Success/Fail</returns>
        public static bool Update(string sql, SqlParameter[] sqlParameters)
        {
            try
            {
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    using (DbCommand update = factory.CreateCommand())
                    {
                        update.Connection = conn;
                        update.CommandText = sql;
                        update.CommandType = CommandType.StoredProcedure;
                        update.Parameters.Clear();


                        foreach (SqlParameter parm in sqlParameters)
                        {
                            update.Parameters.Add(parm);
                        }

                        conn.Open();
                        if (update.ExecuteNonQuery() > 0) return true;
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("DB-Update-Failed", "", "", ex.Message, "", "", "Data", sql, ex.StackTrace);
                return false;
            }
        }
        #endregion




        /// <summary>
        /// Accepts SQL Insert statement and insert it into database
        /// </summary>
        /// <param name="sql">The SQL statement to modify the database</param>
        public static void Insert(string sql) {
            // Discards the -1 returned for a non-identity insert.
            Insert(sql, false);
        }

        /// <summary>
        /// On success returns the full connection string; on failure returns the stack trace, not
        /// the message.
        /// </summary>
        public static string testConeection() { 

            try {
                using (DbConnection conn = factory.CreateConnection()) {
                    conn.ConnectionString = connectionString;
                    using (DbCommand create = factory.CreateCommand()) {
                        create.Connection = conn;
                        conn.Open();
                        return connectionString;
                    }
                }
            } catch (Exception e) {
                return e.StackTrace;
            }
        }


        public static void Log(string logMessage, TextWriter w) {

            w.Write("\r\nLog Entry : ");
            w.Write("\r\n Function : Database exception");
            w.Write("\r\n Manifest ID : ");
            // The timestamp follows the "Manifest ID : " label on the same line, because Write
            // adds no newline.
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            w.WriteLine("  :");
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
        }

        /// <summary>
        /// Writes a daily file named by yyyyMMdd in a fixed folder; the folder must exist or
        /// File.Create throws.
        /// </summary>
        public static void OldLogError(string logData) {

            string path = @"C:\test\Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            // Create the file.
            if (!File.Exists(path)) {
                File.Create(path).Dispose();
            }

            // The file was created just above, so this branch only runs if it vanished in between;
            // normally the append branch is taken.
            if (!File.Exists(path)) {
                // Create a file to write to.
                using (StreamWriter w = File.CreateText(path)) {
                    Log(logData, w);
                }
            } else {
                using (StreamWriter w = File.AppendText(path)) {
                    Log(logData, w);
                }
            }
        }

        /// <summary>
        /// Logging goes through the database; a failure while logging throws out of LogError, from
        /// inside the callers' catch blocks.
        /// </summary>
        public static void LogError(string logEvent, string waybill, string parcel, string logDescription,
                                    string referenceNumber, string comments, string LogEventType, string LogEventName, string StackTrace) {
            LookupDao lookup = new LookupDao();

            lookup.InsertLogEvents(logEvent, waybill, parcel, logDescription, referenceNumber, comments, LogEventType, LogEventName, StackTrace);


        }

        
        /// <summary>
        /// Accepts SQL statement and returns a Dataset contining the requested data, the caller of this method is responsible
        /// for the clean up (Dispose() method), failure to cleanup would leave locked connections
        /// </summary>
        /// <param name="sql">The SQL statement to retrieve the data</param>
        /// <returns>The requested data in a DataSet</returns>
        public static DataSet GetDataSet(string sql)
        {
            try
            {
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    using (DbCommand create = factory.CreateCommand())
                    {
                        create.Connection = conn;
                        create.CommandText = sql;
                        create.CommandType = CommandType.Text;

                        using (DbDataAdapter adapter = factory.CreateDataAdapter())
                        {
                            adapter.SelectCommand = create;
                            DataSet ds = new DataSet();
                            // Fill needs an open connection or opens one itself; the dataset is
                            // disconnected, so it remains usable after the connection is disposed.
                            adapter.Fill(ds);
                            return ds;
                        }
                    }
                }
            }
            catch (Exception aEx)
            {
                LogError("FW Integration", "", "", aEx.Message, sql, sql, "FW DB Integration Failed", sql, aEx.StackTrace);
                // A null return makes GetDataTable and GetDataRow throw NullReferenceException.
                return null;
            
            }
        }// EO-DataSet


        
        // This is an overloaded function that uses the incoming sql as a stored procedure
         /// <summary>
        /// Accepts SQL statement and returns a Dataset contining the requested data, the caller of this method is responsible
        /// for the clean up (Dispose() method), failure to cleanup would leave locked connections
        /// </summary>
        /// <param name="sql">The SQL statement to retrieve the data</param>
        /// <returns>The requested data in a DataSet</returns>
        public static DataSet GetDataSet(string sql,  SqlParameter[] sqlParameters )
        {
            try
            {
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    conn.Open();
                    using (DbCommand create = factory.CreateCommand())
                    {
                        create.Connection = conn;
                        create.CommandText = sql;
                        create.CommandType   = CommandType.StoredProcedure;
                        // CommandTimeout is in seconds, so 5000 allows over 83 minutes per call.
                        create.CommandTimeout = 5000;
                        create.Parameters.Clear();
                        // Clear out the parameters , they were not cleared out after the first call
                        if (sqlParameters != null)
                        {
                            foreach (SqlParameter parm in sqlParameters)
                            {
                                create.Parameters.Add(parm);
                            }
                        }

                        using (DbDataAdapter adapter = factory.CreateDataAdapter())
                        {
                            adapter.SelectCommand = create;
                            DataSet ds = new DataSet();
                            adapter.Fill(ds);
                            return ds;
                        }
                    }
                }
            }
            catch (Exception aEx)
            {
                LogError("FW Integration", "", "", aEx.Message, sql, sql, "FW DB Integration Failed", sql, aEx.StackTrace);                
                return null;
            }


        }// EO-DataSet



        /// <summary>
        /// Accepts SQL statement and returns the first table contining the requested data, the caller of this method is responsible
        /// for the clean up (Dispose() method), failure to cleanup would leave locked connections
        /// </summary>
        /// <param name="sql">The SQL statement to retrieve the data</param>
        /// <returns>The requested data inside the first table in a DataSet</returns>
        public static DataTable GetDataTable(string sql , SqlParameter[] sqlParameters ) {            
            // Throws when GetDataSet returned null after a logged failure, or when the result has
            // no table.
            return GetDataSet(sql,sqlParameters).Tables[0];
        }

        public static DataTable GetDataTable(string sql )
        {
            return GetDataSet(sql).Tables[0];
        }




        /// <summary>
        /// Accepts SQL statement and returns the first row of the first table contining the requested data, the caller of this method is responsible
        /// for the clean up (Dispose() method), failure to cleanup would leave locked connections
        /// </summary>
        /// <param name="sql">The SQL statement to retrieve the data</param>
        /// <returns>The requested data inside the first row in the first table in a DataSet</returns>
        public static DataRow GetDataRow(string sql) {
            DataRow drRow = null;
            // The sql is run as a stored procedure name here, not as text.
            DataTable dtTbl = GetDataTable(sql, null);
            if (dtTbl.Rows.Count > 0) {
                drRow = dtTbl.Rows[0];
            }
            return drRow;
        }

        #region GetScalar(string)


        /// <summary>
        /// Returns the first column in the first row of the first table
        /// </summary>
        /// <param name="sql">The SQL-Scalar statement</param>
        /// <returns>result</returns>
        public static object GetScalar(string sql)
        {
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = connectionString;
                using (DbCommand create = factory.CreateCommand())
                {
                    create.Connection = conn;
                    create.CommandText = sql;
                    conn.Open();
                    return create.ExecuteScalar();
                }
            }
        }



        public static object GetScalar(string sql , SqlParameter[] param )
        {
            try
            {
                using (DbConnection conn = factory.CreateConnection())
                {
                    conn.ConnectionString = connectionString;
                    using (DbCommand create = factory.CreateCommand())
                    {
                        create.Connection = conn;
                        create.CommandText = sql;
                        create.CommandType = CommandType.StoredProcedure;

                        // A null param array throws inside the try and is logged.
                        foreach (SqlParameter parm in param)
                        {
                            create.Parameters.Add(parm);
                        }

                        conn.Open();
                        return create.ExecuteScalar();
                    }
                }
            }
            catch (Exception aEx)
            {
                LogError("FW Integration", "", "", aEx.Message, "", sql, "FW DB Integration Failed", sql, aEx.StackTrace);                
                // Returns null on failure, the same as no row.
                return null;
            }
        }
        #endregion

        #region Data sanity



        /// <summary>
        /// Clean up string from SQL contamination and trims it
        /// Use this method to clean up insert SQL statements
        /// </summary>
        /// <param name="s">The string that contains AN or numeric data</param>
        /// <returns>The same string but each apostrophe is replaced by its double to escape from the SQL engine</returns>
        public static string Escape(string s)
        {
            // Null or empty yields the unquoted SQL keyword NULL, so the result is inserted into
            // statements as is, never inside further quotes.
            if (string.IsNullOrEmpty(s)) return "NULL";
            return "'" + s.Trim().Replace("'", "''") + "'";
        }
        
        /// <summary>
        /// Clean up string from SQL contamination and trims it, 
        /// Use this method to clean up insert SQL statements
        /// </summary>
        /// <param name="s">The string that contains AN or numeric data</param>
        /// <returns>The same string but each apostrophe is replaced by its double to escape from the SQL engine</returns>
        public static string Escape(string s, int maxLength)
        {
            if (string.IsNullOrEmpty(s)) return "NULL";
            s = s.Trim();
            // Keeps maxLength characters: with maxLength 10 a 12 character value becomes 10.
            if (s.Length > maxLength) s = s.Substring(0, maxLength);
            // The second Trim drops spaces exposed by cutting; doubling quotes after cutting can
            // make the literal longer than maxLength.
            return "'" + s.Trim().Replace("'", "''") + "'";
        }
        #endregion
    }
}
