/*
 * Keeps one shared SQL Server Compact connection and runs the program's database statements
 * through static methods. SetConnection installs that connection and opens it when it is closed.
 * When the connection changes, it disposes every cached command so none stays bound to the old
 * connection. Most methods fetch a SqlCeCommand from the dctCommands cache by their own key, build
 * it with typed parameters on first use, then set the values, turning null into DBNull, and
 * execute it. Methods that return a new row's id call SelectIdentity straight after their insert,
 * and the Read methods and OpenCachedReader return an open SqlCeDataReader for the caller to
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;

    internal static partial class DataAccess
    {
        /// <summary>
        /// Built lazily by SelectIdentity and kept outside dctCommands, so it needs its own
        /// teardown. SetConnection disposes it and resets it to null, and the next SelectIdentity
        /// rebuilds it against the current connection.
        /// </summary>
        private static SqlCeCommand cmdSelectIdentity;

        /// <summary>
        /// Cache of reusable commands, keyed by a string chosen in each method. A command is
        /// created once, bound to whatever dbConnection held at that moment, and reused with fresh
        /// parameter values until SetConnection disposes and clears the whole cache. Two methods
        /// that used the same key would silently share one command and its parameter set, so each
        /// key must stay unique to its method.
        /// </summary>
        private static Dictionary<string, SqlCeCommand> dctCommands;

        /// <summary>
        /// The single connection that every command in this class is created on. It is null until
        /// SetConnection receives a connection and becomes null again after CloseConnection.
        /// </summary>
        private static SqlCeConnection dbConnection;

        /// <summary>
        /// Runs once before the class is first used, so the cache dictionary exists even before any
        /// connection is set and TryGetValue and Add never meet a null dictionary.
        /// </summary>
        static DataAccess()
        {
            cmdSelectIdentity = null;
            dctCommands = new Dictionary<string, SqlCeCommand>();
        }

        /// <summary>
        /// Passing null through SetConnection disposes every cached command and the identity
        /// command, closes the current connection and leaves dbConnection null. The reopen step is
        /// then skipped because there is no connection. A second call is harmless: null equals
        /// null, so SetConnection does nothing.
        /// </summary>
        public static void CloseConnection()
        {
            SetConnection(null);
        }

        /// <summary>
        /// Swaps in a new connection, or, when handed the connection it already holds, only reopens
        /// it if it is closed. Example: SetConnection(c) with dbConnection null and c closed
        /// disposes nothing, stores c and opens it; a later SetConnection(c) after c was closed
        /// skips the teardown and just calls Open. Failures in the first teardown block are logged
        /// and swallowed, while an exception from Open reaches the caller.
        /// </summary>
        public static void SetConnection(SqlCeConnection conn)
        {
            // Close the connection to the DB if it is different than the new existing connection
            if (conn != dbConnection)
            {
                // Clear and dispose of all commands in the dictionary
                try
                {
                    // Each cached command holds a reference to the old connection, so all of them
                    // are disposed before the connection changes. The next call of each method
                    // then rebuilds its command against the new connection.
                    foreach (SqlCeCommand cmd in dctCommands.Values)
                    {
                        cmd.Dispose();
                    }
                    dctCommands.Clear();

                    // Close existing DB connection
                    if (dbConnection != null)
                    {
                        // Close runs only after every command is disposed. An exception in either
                        // step jumps to the catch and skips the rest of the try block, including
                        // the first Clear.
                        dbConnection.Close();
                    }
                }
                catch (Exception exc)
                {
                    // The error is logged and not rethrown, so the switch to the new connection
                    // still goes ahead when disposing or closing the old one failed. The second
                    // Clear below also empties the dictionary in that case.
                    ErrorLog.WriteLog(exc, "System.Exception");
                }

                // Dispose of the old static commands
                if (cmdSelectIdentity != null)
                {
                    // This Dispose sits outside the try block, so an exception here is not caught
                    // and leaves dbConnection pointing at the old connection.
                    cmdSelectIdentity.Dispose();
                }

                // Clear them too
                cmdSelectIdentity = null;

                //Clear any new commands added before the first initialize
                dctCommands.Clear();

                // Update the static connection which will be used by all
                dbConnection = conn;
            }

            // re-Open DB connection if needed
            if (dbConnection != null && dbConnection.State == ConnectionState.Closed)
            {
                // Open runs both after a swap and when the same connection was passed in while
                // closed. Any state other than Closed is left as it is, so a Broken connection is
                // not reopened here.
                dbConnection.Open();
            }
        }

        /// <summary>
        /// Returns the identity value generated by the most recent insert on dbConnection. It must
        /// therefore run straight after the insert it belongs to and on the same connection; any
        /// other insert in between would make it report that row instead. The command is created on
        /// the first call and reused until SetConnection discards it.
        /// </summary>
        private static int SelectIdentity()
        {
            if (cmdSelectIdentity == null)
            {
                // Create a select identity command
                cmdSelectIdentity = new SqlCeCommand("select @@identity", dbConnection);
            }

            // ExecuteScalar returns @@identity as an object and Convert.ToInt32 turns it into an
            // int. A DBNull result cannot be converted and throws.
            return Convert.ToInt32(cmdSelectIdentity.ExecuteScalar());
        }

        /// <summary>
        /// Escapes a name for use inside square brackets by doubling each closing bracket, so that
        /// no bracket inside the name can end the quoted identifier early. Example: the name a]b
        /// becomes a]]b and appears in the statement as [a]]b]. A null name stays null,
        /// string.Format then inserts nothing, and the statement contains [].
        /// </summary>
        private static string QuoteName(string name)
        {
            return (name == null) ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Reads one column from every row of a table and returns the values as ints in the order
        /// the reader delivers them; an empty table gives an empty array. Table and column names
        /// cannot be sent as parameters, so both are bracket-quoted through QuoteName and formatted
        /// into the text. GetInt32 expects each value in the column to be a non-null int.
        /// </summary>
        public static int[] QueryIntIds(string strDBTableName, string strIDKey)
        {
            string strCmd = string.Format("select [{0}] from [{1}]", QuoteName(strIDKey), QuoteName(strDBTableName));
            List<int> lstInt = new List<int>();
            // Command and reader are created per call and disposed by the using blocks, unlike the
            // cached commands below, because the statement text changes with the table and column
            // names.
            using (SqlCeCommand cmd = new SqlCeCommand(strCmd, dbConnection))
            {
                using (SqlCeDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        lstInt.Add(reader.GetInt32(0));
                    }
                }
            }

            return lstInt.ToArray();
        }

        public static void InsertGuidRecord(string strTable, string strKey, int intID)
        {
            // Writes a freshly generated GUID string into column strKey of the row in strTable
            // whose Id equals intID. Because this is an update, a missing row changes nothing, and
            // the row count it returns is discarded.
            string strCmd = string.Format("update [{0}] set [{1}] = @CTimeStamp where Id = @ID", QuoteName(strTable), QuoteName(strKey));
            using (SqlCeCommand cmdUpdateDetailTimeStamp = new SqlCeCommand(strCmd, dbConnection))
            {
                cmdUpdateDetailTimeStamp.Parameters.Add("@ID", SqlDbType.Int);
                cmdUpdateDetailTimeStamp.Parameters.Add("@CTimeStamp", SqlDbType.NVarChar, 40);
                cmdUpdateDetailTimeStamp.Parameters.Add("@SaveTimeStampUTC", SqlDbType.DateTime);

                cmdUpdateDetailTimeStamp.Parameters["@ID"].Value = intID;
                // Guid.ToString() gives the 36-character hyphenated form of 8-4-4-4-12 hex digits,
                // which fits the 40-character size declared for this parameter.
                cmdUpdateDetailTimeStamp.Parameters["@CTimeStamp"].Value = Guid.NewGuid().ToString();
                cmdUpdateDetailTimeStamp.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);

                cmdUpdateDetailTimeStamp.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads column strKey of the row in strTable with the given Id. Keys come before the table
        /// here, the reverse of InsertGuidRecord's argument order. A stored value must be a
        /// DateTime for the cast to succeed, and it passes through DateTimeExtensions.AsUtc before
        /// it is returned.
        /// </summary>
        public static DateTime GetTimestamp(string strKey, string strTable, int intID)
        {
            object objTimeStamp;

            string strCmd = string.Format("select [{0}] from [{1}] where Id = @ID", QuoteName(strKey), QuoteName(strTable));

            using (SqlCeCommand cmdSelectDetailTimeStamp = new SqlCeCommand(strCmd, dbConnection))
            {
                cmdSelectDetailTimeStamp.Parameters.Add("@ID", SqlDbType.Int);
                cmdSelectDetailTimeStamp.Parameters["@ID"].Value = intID;
                // ExecuteScalar gives null when no row has that Id and DBNull.Value when the row's
                // column is NULL. Both cases fall through to DateTime.MinValue below.
                objTimeStamp = cmdSelectDetailTimeStamp.ExecuteScalar();
            }

            // Make sure the value is not null or DBNull
            if (objTimeStamp != null && objTimeStamp != DBNull.Value)
            {
                return DateTimeExtensions.AsUtc((DateTime)objTimeStamp);
            }

            // Return the minimum value in case the DB value is null
            return DateTime.MinValue;
        }

        /// <summary>
        /// Stores a property and value by insert only. The value is converted with ToString, and a
        /// null value stays null and is written as DBNull by InsertStringPair. Example:
        /// SetNamedValue("Count", 5) inserts the pair with the string "5". The row count
        /// InsertStringPair returns is dropped.
        /// </summary>
        public static void SetNamedValue(string strProp, object val)
        {
            InsertStringPair(strProp, (val == null) ? null : val.ToString());
        }

        /// <summary>
        /// Acts as an upsert: it first tries UpdateStringPair and falls back to an insert through
        /// SetNamedValue only when the update reports zero affected rows. When at least one row was
        /// affected, no insert happens. The value is converted with ToString in both calls, so the
        /// update and the insert receive the same string.
        /// </summary>
        public static void SetValueIfMissing(string strProp, object val)
        {
            if (UpdateStringPair(strProp, (val == null) ? null : val.ToString()) == 0)
            {
                SetNamedValue(strProp, val);
            }
        }

        /// <summary>
        /// Returns an open reader over the PropName and PropValue columns of tblCompInfo, using a
        /// command cached under the key LoadCompInfo. The caller owns the reader and must close or
        /// dispose it. The command itself stays in the cache and is disposed only by SetConnection.
        /// </summary>
        public static SqlCeDataReader OpenCachedReader()
        {
            SqlCeCommand cmdLoadCompInfo;
            if (!dctCommands.TryGetValue("LoadCompInfo", out cmdLoadCompInfo))
            {
                cmdLoadCompInfo = new SqlCeCommand("select PropName, PropValue from tblCompInfo", dbConnection);

                // Save the command for future access
                dctCommands.Add("LoadCompInfo", cmdLoadCompInfo);
            }

            return cmdLoadCompInfo.ExecuteReader();
        }

        public static void SaveDetailedEntry(string name, string text, int? number, string label, string value, string timeStamp)
        {
            SqlCeCommand cmd;
            // TryGetValue finds the command built by an earlier call. Only on a miss is the
            // command created and its parameter types declared, so the Add calls run once per
            // connection and later calls just overwrite the values.
            if (!dctCommands.TryGetValue(Strings.atg(607507284), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607507312), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607506979), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507039), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507010), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507059), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);

                // Save the command for future access
                dctCommands.Add(Strings.atg(607507284), cmd);
            }

            // ADO.NET sends DBNull.Value as SQL NULL, so every optional argument is mapped to it
            // when null. The (object) cast gives both branches of the conditional a common type.
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607507122)].Value = (text == null) ? DBNull.Value : (object)text;
            // Casting a non-null int? to object boxes the plain int, so the parameter receives an
            // Int32 and not a Nullable wrapper.
            cmd.Parameters[Strings.atg(607507119)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607512949)].Value = (label == null) ? DBNull.Value : (object)label;
            cmd.Parameters[Strings.atg(607507155)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            // This value is always the time of this call in UTC, never a caller value, so it moves
            // on every save.
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);

            cmd.ExecuteNonQuery();
        }

        public static void SaveEntrySummary(string name, string text, int? number, string label, string value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607507138), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607507182), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607506979), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507847), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507010), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507059), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607507138), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607507122)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607507886)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607512949)].Value = (label == null) ? DBNull.Value : (object)label;
            cmd.Parameters[Strings.atg(607507155)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Executes a cached statement that takes no parameters and discards the affected row
        /// count. The command is built against the current connection on the first call.
        /// </summary>
        public static void RunCleanupCommand()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607507926), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607507958), dbConnection);
                dctCommands.Add(Strings.atg(607507926), cmd);
            }
            cmd.ExecuteNonQuery();
        }

        public static void UpdateFlags(int? firstId, int? secondId, bool? firstFlag, bool? secondFlag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607507466), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607507510), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607508255), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607508227), SqlDbType.Bit);
                dctCommands.Add(Strings.atg(607507466), cmd);
            }

            cmd.Parameters[Strings.atg(607508270)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607508316)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            // Bit parameters take the boxed bool directly, so true and false reach the database as
            // 1 and 0.
            cmd.Parameters[Strings.atg(607508291)].Value = (firstFlag == null) ? DBNull.Value : (object)firstFlag;
            cmd.Parameters[Strings.atg(607508336)].Value = (secondFlag == null) ? DBNull.Value : (object)secondFlag;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same pattern as RunCleanupCommand under its own cache key: a parameterless non-query
        /// whose row count is dropped.
        /// </summary>
        public static void RunResetCommand()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607508380), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607508402), dbConnection);
                dctCommands.Add(Strings.atg(607508380), cmd);
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends two Int values and one Bit value to a cached non-query, mapping nulls to DBNull.
        /// No time stamp is added and the row count is discarded.
        /// </summary>
        public static void UpdateThreeFlags(int? firstId, int? secondId, bool? flag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607508437), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607508470), dbConnection);
                cmd.Parameters.Add(Strings.atg(607508084), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607508124), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607508110), SqlDbType.Bit);
                dctCommands.Add(Strings.atg(607508437), cmd);
            }

            cmd.Parameters[Strings.atg(607508158)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607508135)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607508178)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Single-value setter: one Int parameter, null becomes SQL NULL, and the row count is
        /// ignored. SetLimit, SetTimeout, SetRetryCount and SetBatchSize have the same shape, each
        /// with its own statement and cache key.
        /// </summary>
        public static void SetCount(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607508163), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607508196), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607508163), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same shape as SetCount with a separate statement and cache key, so both commands can sit
        /// in the cache at once.
        /// </summary>
        public static void SetLimit(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607504408), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607504437), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607504408), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one row from a name, text, a SmallInt number, an Int position, the caller time
        /// stamp and the current UTC time, then returns that row's identity. The number must fit
        /// SmallInt's range of -32768 to 32767. Example: number 40000 is outside that range, while
        /// 300 fits.
        /// </summary>
        public static int InsertAndGetId(string name, string text, int? number, int? position, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607504581), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607504608), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505318), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607504581), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607505397)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            // SelectIdentity runs right after ExecuteNonQuery on the same connection, so the value
            // it reads belongs to this insert. Putting any other insert between these two lines
            // would change the result.
            return SelectIdentity();
        }

        public static void UpdateRecordDetails(int? id, string name, string text, int? number, int? position)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607504913), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607504956), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505318), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607504913), cmd);
            }

            cmd.Parameters[Strings.atg(607508316)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607505397)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends one Int value to a cached non-query, with null becoming SQL NULL; UpdateLevel
        /// follows the same shape.
        /// </summary>
        public static void UpdateRank(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607505134), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607505673), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607505134), cmd);
            }
            cmd.Parameters[Strings.atg(607508316)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same shape as UpdateRank with its own statement and cache key; the row count is ignored.
        /// </summary>
        public static void UpdateLevel(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607505791), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607505815), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607505791), cmd);
            }
            cmd.Parameters[Strings.atg(607508316)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs a cached scalar query and casts the first column of the first row to string. The
        /// cast yields null when no row comes back, but a NULL column arrives as DBNull.Value, and
        /// casting that to string throws.
        /// </summary>
        public static string GetCurrentName()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607505876), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607505907), dbConnection);
                dctCommands.Add(Strings.atg(607505876), cmd);
            }
            return (string)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Inserts a row from a name and a Bit flag, with neither time stamp, and returns the new
        /// row's identity through SelectIdentity.
        /// </summary>
        public static int InsertFlaggedName(string name, bool? flag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607505418), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607505461), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505540), SqlDbType.Bit);
                dctCommands.Add(Strings.atg(607505418), cmd);
            }
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505589)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        public static void UpdateNamedRecord(int? id, string name, string text, int? number)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607505575), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607505615), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607506330), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607505575), cmd);
            }

            cmd.Parameters[Strings.atg(607506318)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607506354)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateNamedRecord: name, text, a SmallInt number, the caller time
        /// stamp and the current UTC time. It returns the identity of the inserted row.
        /// </summary>
        public static int InsertTitledRecord(string name, string text, int? number, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607506343), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607506383), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607506330), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607506343), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607506354)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Single Int-parameter non-query; SetSortIndex mirrors it under its own cache key. A null
        /// value reaches the statement as SQL NULL.
        /// </summary>
        public static void SetOrder(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607506050), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607506086), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607506050), cmd);
            }
            cmd.Parameters[Strings.atg(607506318)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetOrder with a different statement, so the two commands are
        /// cached separately.
        /// </summary>
        public static void SetSortIndex(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607506150), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502606), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607506150), cmd);
            }
            cmd.Parameters[Strings.atg(607506318)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        public static void UpdateRecordStatus(int? id, string name, string text, bool? flag, int? position)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607502669), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502711), dbConnection);
                cmd.Parameters.Add(Strings.atg(607502380), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607502417), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607502669), cmd);
            }

            cmd.Parameters[Strings.atg(607502403)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607502449)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Smallest of the stamped updates: an Int id, name and text, together with the current UTC
        /// time. The affected row count is not passed back.
        /// </summary>
        public static void UpdateNote(int? id, string name, string text)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607502444), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502486), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503149), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607502444), cmd);
            }

            cmd.Parameters[Strings.atg(607503186)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateRecordStatus: name, text, flag and position plus both time
        /// stamps. It returns the identity that SelectIdentity reads right after the insert.
        /// </summary>
        public static int InsertRecordWithFlag(string name, string text, bool? flag, int? position, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503168), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503210), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607502417), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607503168), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607502449)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Inserts name and text with the caller time stamp, declared as NVarChar of size 40, and
        /// the current UTC time, then returns the new identity.
        /// </summary>
        public static int InsertKeyedRecord(string name, string text, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607502862), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502896), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607502862), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Single Int-parameter setter that stamps no time; SetHeight shares its shape, and
        /// SetWidth and SetDepth likewise take one Int parameter.
        /// </summary>
        public static void SetWeight(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503030), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503049), dbConnection);
                cmd.Parameters.Add(Strings.atg(607502380), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607503030), cmd);
            }
            cmd.Parameters[Strings.atg(607502403)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetWeight with its own statement and cache key.
        /// </summary>
        public static void SetHeight(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503624), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503666), dbConnection);
                cmd.Parameters.Add(Strings.atg(607502380), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607503624), cmd);
            }
            cmd.Parameters[Strings.atg(607502403)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter; null becomes SQL NULL and the row count is ignored. SetDepth has the
        /// same shape.
        /// </summary>
        public static void SetWidth(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503743), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503713), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503149), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607503743), cmd);
            }
            cmd.Parameters[Strings.atg(607503186)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One-parameter setter like SetWidth, cached under its own key and built against the
        /// current connection on first use.
        /// </summary>
        public static void SetDepth(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503790), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503808), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503149), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607503790), cmd);
            }
            cmd.Parameters[Strings.atg(607503186)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a row by id with a name, a DateTime and text, plus the current UTC time. A
        /// DateTime? with a value boxes to a plain DateTime, and an empty one is sent as SQL NULL.
        /// </summary>
        public static void UpdateScheduledItem(int? id, string name, DateTime? date, string text)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503367), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503413), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503564), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607503613), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607503586), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607504158), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607503367), cmd);
            }

            cmd.Parameters[Strings.atg(607504137)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607504187)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607515176)].Value = (date == null) ? DBNull.Value : (object)date;
            cmd.Parameters[Strings.atg(607504169)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateScheduledItem: name, date and text plus both time stamps. It
        /// returns the identity of the inserted row.
        /// </summary>
        public static int InsertScheduledItem(string name, DateTime? date, string text, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607504165), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607504203), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503613), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607503586), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607504158), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607504165), cmd);
            }

            cmd.Parameters[Strings.atg(607504187)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607515176)].Value = (date == null) ? DBNull.Value : (object)date;
            cmd.Parameters[Strings.atg(607504169)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter sent to a cached non-query, with no time stamp; the row count is
        /// discarded.
        /// </summary>
        public static void SetDuration(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607504356), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503882), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503564), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607504356), cmd);
            }
            cmd.Parameters[Strings.atg(607504137)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates one row by id with nine caller values: name, text, start and end dates, a
        /// position, two further ints and a flag, plus the current UTC time. Every argument is
        /// nullable and each null is sent as SQL NULL, so callers must pass the current value of
        /// any field they mean to keep.
        /// </summary>
        public static void UpdateFullRecord(int? id, string name, string text, DateTime? startDate, DateTime? endDate, int? position, int? firstValue, int? secondValue, bool? flag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607503963), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607503949), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500660), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500699), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607503963), cmd);
            }

            cmd.Parameters[Strings.atg(607508270)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters[Strings.atg(607500704)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607500759)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.Parameters[Strings.atg(607500743)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateFullRecord, with the same eight data values, the caller time
        /// stamp and the current UTC time. It returns the identity SelectIdentity reads immediately
        /// afterwards.
        /// </summary>
        public static int InsertFullRecord(string name, string text, DateTime? startDate, DateTime? endDate, int? position, int? firstValue, int? secondValue, bool? flag, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607500771), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607500309), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500660), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500699), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607500771), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters[Strings.atg(607500704)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607500759)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.Parameters[Strings.atg(607500743)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter; SetSeverity, SetCategory, SetRating and SetGroup declare and fill
        /// their single parameter through the same Strings.atg calls as this method, each with its
        /// own statement and cache key.
        /// </summary>
        public static void SetPriority(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607501078), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501112), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607501078), cmd);
            }
            cmd.Parameters[Strings.atg(607508270)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetPriority with its own statement.
        /// </summary>
        public static void SetSeverity(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607501179), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501154), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607501179), cmd);
            }
            cmd.Parameters[Strings.atg(607508270)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int value sent to a cached non-query; null becomes SQL NULL and no time stamp is
        /// written.
        /// </summary>
        public static void SetCategory(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607501227), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501250), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607501227), cmd);
            }
            cmd.Parameters[Strings.atg(607508270)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetPriority; the command is created on the first call and
        /// reused afterwards.
        /// </summary>
        public static void SetRating(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607500807), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607500891), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607500807), cmd);
            }
            cmd.Parameters[Strings.atg(607508270)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends two Int values to a cached non-query without a time stamp. UpdatePair declares its
        /// two parameters through the same Strings.atg calls but uses its own statement and cache
        /// key.
        /// </summary>
        public static void UpdateRange(int? firstValue, int? secondValue)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607500972), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501006), dbConnection);
                cmd.Parameters.Add(Strings.atg(607501617), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607501604), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607500972), cmd);
            }
            cmd.Parameters[Strings.atg(607501647)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607501683)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a row by id with name, text, a further text value and an Int position, plus the
        /// current UTC time. Every value is always sent, so nulls reach the statement as SQL NULL.
        /// </summary>
        public static void UpdateNamedEntry(int? id, string name, string text, string info, int? position)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607501671), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501706), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607501357), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607501671), cmd);
            }

            cmd.Parameters[Strings.atg(607500704)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607515976)].Value = (info == null) ? DBNull.Value : (object)info;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateNamedEntry: name, text, the extra text, position and both
        /// time stamps. It returns the new row's identity.
        /// </summary>
        public static int InsertNamedEntry(string name, string text, string info, int? position, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607501406), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607501377), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505330), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607501357), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607501406), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607505344)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters[Strings.atg(607515976)].Value = (info == null) ? DBNull.Value : (object)info;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter with no time stamp; a null value becomes SQL NULL.
        /// </summary>
        public static void SetRevision(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607502136), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502115), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607502136), cmd);
            }
            cmd.Parameters[Strings.atg(607500704)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a name, a Bit flag, an Int number, three DateTime values and an Int count
        /// together with both time stamps, then returns the identity. Each empty DateTime? goes in
        /// as SQL NULL.
        /// </summary>
        public static int InsertDatedRecord(string name, bool? flag, int? number, DateTime? firstDate, DateTime? secondDate, DateTime? thirdDate, int? count, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607502187), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607502238), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607501895), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607501941), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607501924), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607501963), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607502015), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607501996), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607502187), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607515173)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607502038)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607502022)].Value = (firstDate == null) ? DBNull.Value : (object)firstDate;
            cmd.Parameters[Strings.atg(607502070)].Value = (secondDate == null) ? DBNull.Value : (object)secondDate;
            cmd.Parameters[Strings.atg(607498523)].Value = (thirdDate == null) ? DBNull.Value : (object)thirdDate;
            cmd.Parameters[Strings.atg(607498505)].Value = (count == null) ? DBNull.Value : (object)count;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Same single-Int shape as SetCount, under its own cache key.
        /// </summary>
        public static void SetTimeout(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498556), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498535), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607498556), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same single-Int shape as SetCount; the row count is ignored.
        /// </summary>
        public static void SetRetryCount(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498615), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498643), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607498615), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same single-Int shape as SetCount; the command is built once per connection.
        /// </summary>
        public static void SetBatchSize(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498713), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498751), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607498713), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a date and an Int number with both time stamps and returns the identity of the
        /// inserted row.
        /// </summary>
        public static int InsertDatedEvent(DateTime? date, int? number, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498305), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498353), dbConnection);
                cmd.Parameters.Add(Strings.atg(607503586), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607498305), cmd);
            }

            cmd.Parameters[Strings.atg(607515176)].Value = (date == null) ? DBNull.Value : (object)date;
            cmd.Parameters[Strings.atg(607515164)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter; SetBuild declares and fills its parameter through the same
        /// Strings.atg calls but runs its own statement.
        /// </summary>
        public static void SetVersion(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499025), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499009), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499025), cmd);
            }
            cmd.Parameters[Strings.atg(607499083)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetVersion, cached separately.
        /// </summary>
        public static void SetBuild(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499079), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499107), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499079), cmd);
            }
            cmd.Parameters[Strings.atg(607499083)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a row by id with a name, start and end dates, a flag, a position and three
        /// further ints, plus the current UTC time. As with the other updates, null arguments are
        /// written as SQL NULL and not skipped.
        /// </summary>
        public static void UpdateDatedRecord(int? id, string name, DateTime? startDate, DateTime? endDate, bool? flag, int? position, int? firstValue, int? secondValue, int? thirdValue)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499187), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499169), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607498929), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607499187), cmd);
            }

            cmd.Parameters[Strings.atg(607498913)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607498963)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters[Strings.atg(607508270)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607499083)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.Parameters[Strings.atg(607500704)].Value = (thirdValue == null) ? DBNull.Value : (object)thirdValue;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateDatedRecord with the caller time stamp added. It returns the
        /// new identity through SelectIdentity.
        /// </summary>
        public static int InsertTrackedRecord(string name, DateTime? startDate, DateTime? endDate, bool? flag, int? position, int? firstValue, int? secondValue, int? thirdValue, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498956), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498994), dbConnection);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607498929), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607505366), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500614), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607498956), cmd);
            }

            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607498963)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607505382)].Value = (position == null) ? DBNull.Value : (object)position;
            cmd.Parameters[Strings.atg(607508270)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607499083)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.Parameters[Strings.atg(607500704)].Value = (thirdValue == null) ? DBNull.Value : (object)thirdValue;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter with no time stamp; a null value reaches the statement as SQL NULL.
        /// </summary>
        public static void SetChecksum(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499740), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499714), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499740), cmd);
            }
            cmd.Parameters[Strings.atg(607498913)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Two Int values, no time stamp, row count ignored; it uses the same parameter
        /// declarations as UpdateRange.
        /// </summary>
        public static void UpdatePair(int? firstValue, int? secondValue)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499283), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499321), dbConnection);
                cmd.Parameters.Add(Strings.atg(607501617), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607501604), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499283), cmd);
            }
            cmd.Parameters[Strings.atg(607501647)].Value = (firstValue == null) ? DBNull.Value : (object)firstValue;
            cmd.Parameters[Strings.atg(607501683)].Value = (secondValue == null) ? DBNull.Value : (object)secondValue;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter; SetTimeZone, SetCulture and SetEncoding declare and fill their
        /// parameter through the same Strings.atg calls, each with its own statement and cache key.
        /// </summary>
        public static void SetLocale(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499368), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499393), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499368), cmd);
            }
            cmd.Parameters[Strings.atg(607500141)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetLocale.
        /// </summary>
        public static void SetTimeZone(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607500181), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607500192), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607500181), cmd);
            }
            cmd.Parameters[Strings.atg(607500141)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetLocale, built on first use against the current
        /// connection.
        /// </summary>
        public static void SetCulture(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607499933), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607499950), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607499933), cmd);
            }
            cmd.Parameters[Strings.atg(607500141)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetLocale; the affected row count is dropped.
        /// </summary>
        public static void SetEncoding(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607496600), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496580), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607496600), cmd);
            }
            cmd.Parameters[Strings.atg(607500141)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter sent to a cached non-query, with null becoming SQL NULL.
        /// </summary>
        public static void SetFormat(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607496695), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496210), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496270), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607496695), cmd);
            }
            cmd.Parameters[Strings.atg(607496308)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter with no time stamp, cached under its own key.
        /// </summary>
        public static void SetOffset(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607496339), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496373), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607496339), cmd);
            }
            cmd.Parameters[Strings.atg(607496976)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a row by id with start and end dates, an Int number, a flag and a text value
        /// declared as NVarChar of size 100, plus the current UTC time.
        /// </summary>
        public static void UpdateWindow(int? id, DateTime? startDate, DateTime? endDate, int? number, bool? flag, string text)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607497017), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496999), dbConnection);
                cmd.Parameters.Add(Strings.atg(607497197), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496726), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607496710), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607502380), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496752), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607496743), SqlDbType.NVarChar, 100);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607497017), cmd);
            }

            cmd.Parameters[Strings.atg(607496784)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607496826)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607496811)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607502403)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607496806)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607496854)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateWindow that also takes an id value and the caller time
        /// stamp. It returns the identity of the inserted row, which is separate from the id
        /// argument.
        /// </summary>
        public static int InsertWindow(int? id, DateTime? startDate, DateTime? endDate, int? number, bool? flag, string text, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607496832), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496878), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496726), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607496710), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607502380), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496752), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607496743), SqlDbType.NVarChar, 100);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607496832), cmd);
            }

            cmd.Parameters[Strings.atg(607500141)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607496826)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607496811)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607502403)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607496806)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607496854)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Inserts two Int values with both time stamps and returns the new row's identity.
        /// </summary>
        public static int InsertPair(int? firstId, int? secondId, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607497608), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607497654), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607503149), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607497608), cmd);
            }

            cmd.Parameters[Strings.atg(607500141)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607503186)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// One Int parameter with no time stamp; a null value becomes SQL NULL.
        /// </summary>
        public static void SetMinimum(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607497334), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607497372), dbConnection);
                cmd.Parameters.Add(Strings.atg(607497197), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607497334), cmd);
            }
            cmd.Parameters[Strings.atg(607496784)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetMinimum, under its own cache key.
        /// </summary>
        public static void SetMaximum(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607497429), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607497459), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498036), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607497429), cmd);
            }
            cmd.Parameters[Strings.atg(607498077)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates with two Int values, a SmallInt number and text declared as NVarChar of size
        /// 200, plus the current UTC time. The number must fit SmallInt's range of -32768 to 32767.
        /// </summary>
        public static void UpdateBounds(int? firstId, int? secondId, int? number, string text)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607498055), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607498088), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607497746), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607496743), SqlDbType.NVarChar, 200);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607498055), cmd);
            }

            cmd.Parameters[Strings.atg(607499083)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607506318)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607497740)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607496854)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        public static void UpdateNamedBounds(int? firstId, int? secondId, int? number, string text, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607497791), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607497760), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607497746), SqlDbType.SmallInt);
                cmd.Parameters.Add(Strings.atg(607496743), SqlDbType.NVarChar, 200);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607497791), cmd);
            }

            cmd.Parameters[Strings.atg(607499083)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607506318)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607497740)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607496854)].Value = (text == null) ? DBNull.Value : (object)text;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Two Int values, no time stamp; the affected row count is discarded.
        /// </summary>
        public static void UpdateSize(int? firstId, int? secondId)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494419), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494448), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506295), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494419), cmd);
            }
            cmd.Parameters[Strings.atg(607499083)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607506318)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends two Int values, start and end dates and a number to a cached non-query, without a
        /// time stamp.
        /// </summary>
        public static void UpdateSchedule(int? firstId, int? secondId, DateTime? startDate, DateTime? endDate, int? number)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494503), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494537), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494503), cmd);
            }

            cmd.Parameters[Strings.atg(607498913)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607496976)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607515164)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends four Int values to a cached non-query without a time stamp; each null becomes SQL
        /// NULL.
        /// </summary>
        public static void UpdateCoordinates(int? firstId, int? secondId, int? thirdId, int? number)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494230), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494256), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607494922), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494230), cmd);
            }

            cmd.Parameters[Strings.atg(607496976)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607498913)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607494960)].Value = (thirdId == null) ? DBNull.Value : (object)thirdId;
            cmd.Parameters[Strings.atg(607515164)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same value layout as UpdateSchedule, but it declares its first Int parameter through a
        /// different Strings.atg call and uses its own statement.
        /// </summary>
        public static void UpdateScheduleSpan(int? firstId, int? secondId, DateTime? startDate, DateTime? endDate, int? number)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607495007), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607495035), dbConnection);
                cmd.Parameters.Add(Strings.atg(607499096), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607500582), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607500629), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607495007), cmd);
            }

            cmd.Parameters[Strings.atg(607499083)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607496976)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607500678)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607500726)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607515164)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter; SetCapacity declares and fills its parameter through the same
        /// Strings.atg calls but runs its own statement.
        /// </summary>
        public static void SetLimitCount(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494675), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494703), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494675), cmd);
            }
            cmd.Parameters[Strings.atg(607496976)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetLimitCount, cached under its own key.
        /// </summary>
        public static void SetCapacity(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494756), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494838), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494756), cmd);
            }
            cmd.Parameters[Strings.atg(607496976)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Updates a row by id with fifteen caller values and the current UTC time. smallNumber is
        /// sent as TinyInt and must lie in 0 to 255. The two amounts go out as Money, which holds
        /// four decimal places, so 1.23456m would not be stored exactly. The image bytes go as an
        /// Image parameter, and a null array becomes SQL NULL.
        /// </summary>
        public static void UpdateDetailedRecord(int? id, string firstText, string secondText, string thirdText, bool? flag, string fourthText, string fifthText, int? smallNumber, decimal? firstAmount, decimal? secondAmount, int? firstNumber, int? secondNumber, string info, byte[] image, string sixthText)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494881), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607495437), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607495200), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495255), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495239), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495285), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607495271), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495314), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495309), SqlDbType.TinyInt);
                cmd.Parameters.Add(Strings.atg(607495352), SqlDbType.Money);
                cmd.Parameters.Add(Strings.atg(607495338), SqlDbType.Money);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607495334), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607501357), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495382), SqlDbType.Image);
                cmd.Parameters.Add(Strings.atg(607495361), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607494881), cmd);
            }

            cmd.Parameters[Strings.atg(607500141)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607495420)].Value = (firstText == null) ? DBNull.Value : (object)firstText;
            cmd.Parameters[Strings.atg(607495404)].Value = (secondText == null) ? DBNull.Value : (object)secondText;
            cmd.Parameters[Strings.atg(607495965)].Value = (thirdText == null) ? DBNull.Value : (object)thirdText;
            cmd.Parameters[Strings.atg(607495948)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607495999)].Value = (fourthText == null) ? DBNull.Value : (object)fourthText;
            cmd.Parameters[Strings.atg(607495979)].Value = (fifthText == null) ? DBNull.Value : (object)fifthText;
            cmd.Parameters[Strings.atg(607495975)].Value = (smallNumber == null) ? DBNull.Value : (object)smallNumber;
            cmd.Parameters[Strings.atg(607496019)].Value = (firstAmount == null) ? DBNull.Value : (object)firstAmount;
            cmd.Parameters[Strings.atg(607496014)].Value = (secondAmount == null) ? DBNull.Value : (object)secondAmount;
            cmd.Parameters[Strings.atg(607508316)].Value = (firstNumber == null) ? DBNull.Value : (object)firstNumber;
            cmd.Parameters[Strings.atg(607496059)].Value = (secondNumber == null) ? DBNull.Value : (object)secondNumber;
            cmd.Parameters[Strings.atg(607515976)].Value = (info == null) ? DBNull.Value : (object)info;
            cmd.Parameters[Strings.atg(607496052)].Value = (image == null) ? DBNull.Value : (object)image;
            cmd.Parameters[Strings.atg(607496032)].Value = (sixthText == null) ? DBNull.Value : (object)sixthText;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Insert counterpart of UpdateDetailedRecord with the caller time stamp added; the same
        /// TinyInt range and Money precision apply. It returns the identity of the inserted row.
        /// </summary>
        public static int InsertDetailedRecord(string firstText, string secondText, string thirdText, bool? flag, string fourthText, string fifthText, int? smallNumber, decimal? firstAmount, decimal? secondAmount, int? firstNumber, int? secondNumber, string info, byte[] image, string sixthText, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607496092), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607496120), dbConnection);
                cmd.Parameters.Add(Strings.atg(607495200), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495255), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495239), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495285), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607495271), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495314), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495309), SqlDbType.TinyInt);
                cmd.Parameters.Add(Strings.atg(607495352), SqlDbType.Money);
                cmd.Parameters.Add(Strings.atg(607495338), SqlDbType.Money);
                cmd.Parameters.Add(Strings.atg(607507689), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607495334), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607501357), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607495382), SqlDbType.Image);
                cmd.Parameters.Add(Strings.atg(607495361), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607496092), cmd);
            }

            cmd.Parameters[Strings.atg(607495420)].Value = (firstText == null) ? DBNull.Value : (object)firstText;
            cmd.Parameters[Strings.atg(607495404)].Value = (secondText == null) ? DBNull.Value : (object)secondText;
            cmd.Parameters[Strings.atg(607495965)].Value = (thirdText == null) ? DBNull.Value : (object)thirdText;
            cmd.Parameters[Strings.atg(607495948)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607495999)].Value = (fourthText == null) ? DBNull.Value : (object)fourthText;
            cmd.Parameters[Strings.atg(607495979)].Value = (fifthText == null) ? DBNull.Value : (object)fifthText;
            cmd.Parameters[Strings.atg(607495975)].Value = (smallNumber == null) ? DBNull.Value : (object)smallNumber;
            cmd.Parameters[Strings.atg(607496019)].Value = (firstAmount == null) ? DBNull.Value : (object)firstAmount;
            cmd.Parameters[Strings.atg(607496014)].Value = (secondAmount == null) ? DBNull.Value : (object)secondAmount;
            cmd.Parameters[Strings.atg(607508316)].Value = (firstNumber == null) ? DBNull.Value : (object)firstNumber;
            cmd.Parameters[Strings.atg(607496059)].Value = (secondNumber == null) ? DBNull.Value : (object)secondNumber;
            cmd.Parameters[Strings.atg(607515976)].Value = (info == null) ? DBNull.Value : (object)info;
            cmd.Parameters[Strings.atg(607496052)].Value = (image == null) ? DBNull.Value : (object)image;
            cmd.Parameters[Strings.atg(607496032)].Value = (sixthText == null) ? DBNull.Value : (object)sixthText;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Updates a row by id with a name, a flag, three dates and a count, plus the current UTC
        /// time. It declares the same date and count parameters as InsertDatedRecord.
        /// </summary>
        public static void UpdateTimedRecord(int? id, string name, bool? flag, DateTime? firstDate, DateTime? secondDate, DateTime? thirdDate, int? count)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607495889), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607495933), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607506999), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607501895), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607501924), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607501963), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607502015), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607501996), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607495889), cmd);
            }

            cmd.Parameters[Strings.atg(607515164)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607507077)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607515173)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters[Strings.atg(607502022)].Value = (firstDate == null) ? DBNull.Value : (object)firstDate;
            cmd.Parameters[Strings.atg(607502070)].Value = (secondDate == null) ? DBNull.Value : (object)secondDate;
            cmd.Parameters[Strings.atg(607498523)].Value = (thirdDate == null) ? DBNull.Value : (object)thirdDate;
            cmd.Parameters[Strings.atg(607498505)].Value = (count == null) ? DBNull.Value : (object)count;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends a label and a value as two NVarChar parameters, with no time stamp; it reuses the
        /// parameter declarations of SaveDetailedEntry's label and value.
        /// </summary>
        public static void UpdateLabel(string label, string value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492492), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492520), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507010), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607507059), SqlDbType.NVarChar);
                dctCommands.Add(Strings.atg(607492492), cmd);
            }
            cmd.Parameters[Strings.atg(607512949)].Value = (label == null) ? DBNull.Value : (object)label;
            cmd.Parameters[Strings.atg(607507155)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts an Int id, a number and a flag with both time stamps, then returns the new row's
        /// identity.
        /// </summary>
        public static int InsertCounted(int? firstId, int? number, bool? flag, string timeStamp)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492583), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492098), dbConnection);
                cmd.Parameters.Add(Strings.atg(607500102), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498929), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607507041), SqlDbType.NVarChar, 40);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607492583), cmd);
            }

            cmd.Parameters[Strings.atg(607500141)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607515164)].Value = (number == null) ? DBNull.Value : (object)number;
            cmd.Parameters[Strings.atg(607498963)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters["@CTimeStamp"].Value = (timeStamp == null) ? DBNull.Value : (object)timeStamp;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        /// <summary>
        /// Updates a flag for the row given by id and stamps the current UTC time.
        /// </summary>
        public static void UpdateEnabled(int? id, bool? flag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492313), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492292), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496424), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498929), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607507101), SqlDbType.DateTime);
                dctCommands.Add(Strings.atg(607492313), cmd);
            }
            cmd.Parameters[Strings.atg(607496976)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607498963)].Value = (flag == null) ? DBNull.Value : (object)flag;
            cmd.Parameters["@SaveTimeStampUTC"].Value = (DateTime.UtcNow);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts a property/value pair and returns the affected row count from ExecuteNonQuery,
        /// not an identity. SetNamedValue relies on it for plain inserts.
        /// </summary>
        public static int InsertStringPair(string strProp, string strValue)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492932), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492967), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493117), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607493089), SqlDbType.NVarChar);
                dctCommands.Add(Strings.atg(607492932), cmd);
            }
            cmd.Parameters[Strings.atg(607492628)].Value = (strProp == null) ? DBNull.Value : (object)strProp;
            cmd.Parameters[Strings.atg(607492665)].Value = (strValue == null) ? DBNull.Value : (object)strValue;
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Update half of the upsert in SetValueIfMissing: it returns the affected row count, and
        /// zero tells the caller that no existing row matched, which triggers the insert.
        /// </summary>
        public static int UpdateStringPair(string strProp, string strValue)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492653), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492680), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493117), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607493089), SqlDbType.NVarChar);
                dctCommands.Add(Strings.atg(607492653), cmd);
            }
            cmd.Parameters[Strings.atg(607492628)].Value = (strProp == null) ? DBNull.Value : (object)strProp;
            cmd.Parameters[Strings.atg(607492665)].Value = (strValue == null) ? DBNull.Value : (object)strValue;
            return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts three Int values and two Bit flags, with no time stamps, and returns the
        /// identity read straight after the insert.
        /// </summary>
        public static int InsertFlagRecord(int? firstId, int? secondId, int? thirdId, bool? firstFlag, bool? secondFlag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607492782), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492823), dbConnection);
                cmd.Parameters.Add(Strings.atg(607508084), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607496270), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607493482), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607493478), SqlDbType.Bit);
                dctCommands.Add(Strings.atg(607492782), cmd);
            }

            cmd.Parameters[Strings.atg(607508158)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters[Strings.atg(607496308)].Value = (secondId == null) ? DBNull.Value : (object)secondId;
            cmd.Parameters[Strings.atg(607498913)].Value = (thirdId == null) ? DBNull.Value : (object)thirdId;
            cmd.Parameters[Strings.atg(607493520)].Value = (firstFlag == null) ? DBNull.Value : (object)firstFlag;
            cmd.Parameters[Strings.atg(607493517)].Value = (secondFlag == null) ? DBNull.Value : (object)secondFlag;
            cmd.ExecuteNonQuery();
            return SelectIdentity();
        }

        public static void UpdateMeasurement(int? firstId, int? id, string name, float? value, string unit)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607493560), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607493592), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493201), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607493189), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607493235), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607493224), SqlDbType.Float);
                cmd.Parameters.Add(Strings.atg(607493275), SqlDbType.NVarChar);
                dctCommands.Add(Strings.atg(607493560), cmd);
            }

            cmd.Parameters[Strings.atg(607493258)].Value = (firstId == null) ? DBNull.Value : (object)firstId;
            cmd.Parameters["@ID"].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607493311)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607493301)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.Parameters[Strings.atg(607493281)].Value = (unit == null) ? DBNull.Value : (object)unit;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends an id and two Bit flags to a cached non-query, with no time stamp.
        /// </summary>
        public static void UpdateFlagPair(int? id, bool? firstFlag, bool? secondFlag)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607493329), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607493370), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493201), SqlDbType.Int);
                cmd.Parameters.Add(Strings.atg(607493482), SqlDbType.Bit);
                cmd.Parameters.Add(Strings.atg(607493478), SqlDbType.Bit);
                dctCommands.Add(Strings.atg(607493329), cmd);
            }

            cmd.Parameters[Strings.atg(607493258)].Value = (id == null) ? DBNull.Value : (object)id;
            cmd.Parameters[Strings.atg(607493520)].Value = (firstFlag == null) ? DBNull.Value : (object)firstFlag;
            cmd.Parameters[Strings.atg(607493517)].Value = (secondFlag == null) ? DBNull.Value : (object)secondFlag;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter; it declares the same parameter as UpdateMeasurement and
        /// UpdateFlagPair but runs its own statement.
        /// </summary>
        public static void SetTier(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607493921), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494002), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493201), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607493921), cmd);
            }
            cmd.Parameters[Strings.atg(607493258)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same one-parameter shape as SetPriority, under its own cache key.
        /// </summary>
        public static void SetGroup(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607494058), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607494095), dbConnection);
                cmd.Parameters.Add(Strings.atg(607507652), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607494058), cmd);
            }
            cmd.Parameters[Strings.atg(607508270)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Sends a name and a float value; the float widens to double precision in the Float
        /// parameter.
        /// </summary>
        public static void UpdateScore(string name, float? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607493715), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607493741), dbConnection);
                cmd.Parameters.Add(Strings.atg(607493235), SqlDbType.NVarChar);
                cmd.Parameters.Add(Strings.atg(607493224), SqlDbType.Float);
                dctCommands.Add(Strings.atg(607493715), cmd);
            }
            cmd.Parameters[Strings.atg(607493311)].Value = (name == null) ? DBNull.Value : (object)name;
            cmd.Parameters[Strings.atg(607493301)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter with no time stamp; a null value reaches the statement as SQL NULL.
        /// </summary>
        public static void SetRegion(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607493798), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607493831), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498880), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607493798), cmd);
            }
            cmd.Parameters[Strings.atg(607498913)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// One Int parameter, cached under its own key; the row count is ignored.
        /// </summary>
        public static void SetState(int? value)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607490313), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607490351), dbConnection);
                cmd.Parameters.Add(Strings.atg(607498471), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607490313), cmd);
            }
            cmd.Parameters[Strings.atg(607515164)].Value = (value == null) ? DBNull.Value : (object)value;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns an open reader from a cached query filtered by one Int parameter. The caller
        /// must dispose the reader; the command stays cached until SetConnection clears it.
        /// </summary>
        public static SqlCeDataReader ReadById(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607490542), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607490049), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607490542), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same one-parameter reader shape as ReadById with a different statement.
        /// </summary>
        public static SqlCeDataReader ReadByCode(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607490184), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607490221), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607490184), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// One Int parameter filters a cached query, and the returned reader belongs to the caller.
        /// </summary>
        public static SqlCeDataReader ReadByName(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607490868), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607490903), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607490868), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same shape as ReadById; a null id is sent as SQL NULL.
        /// </summary>
        public static SqlCeDataReader ReadByKey(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491018), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607491051), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607491018), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Returns an open reader from a cached parameterless query; the caller must close or
        /// dispose it.
        /// </summary>
        public static SqlCeDataReader ReadAllItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607490780), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607490810), dbConnection);
                dctCommands.Add(Strings.atg(607490780), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader owned by the caller.
        /// </summary>
        public static SqlCeDataReader ReadAllRecords()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491499), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607491536), dbConnection);
                dctCommands.Add(Strings.atg(607491499), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader filtered by one Int parameter, shaped like ReadById.
        /// </summary>
        public static SqlCeDataReader ReadByOwner(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491187), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607491225), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607491187), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader filtered by one Int parameter; the command is built on the first call.
        /// </summary>
        public static SqlCeDataReader ReadByGroup(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491983), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607492023), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607491983), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query; each call returns a new reader that the caller must dispose.
        /// </summary>
        public static SqlCeDataReader ReadAllEntries()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491674), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607491707), dbConnection);
                dctCommands.Add(Strings.atg(607491674), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader.
        /// </summary>
        public static SqlCeDataReader ReadAllSummaries()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607491796), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607491837), dbConnection);
                dctCommands.Add(Strings.atg(607491796), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Uses the literal string ReadCurrentSet as its cache key, while most methods here get
        /// their key from Strings.atg; that literal must not collide with another method's key.
        /// </summary>
        public static SqlCeDataReader ReadCurrentSet()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue("ReadCurrentSet", out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488433), dbConnection);
                dctCommands.Add("ReadCurrentSet", cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader owned by the caller.
        /// </summary>
        public static SqlCeDataReader ReadOpenItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607488048), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488037), dbConnection);
                dctCommands.Add(Strings.atg(607488048), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same parameterless reader pattern as ReadOpenItems under its own key.
        /// </summary>
        public static SqlCeDataReader ReadPendingItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607488169), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488203), dbConnection);
                dctCommands.Add(Strings.atg(607488169), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query; the caller disposes the reader.
        /// </summary>
        public static SqlCeDataReader ReadRecentItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607488836), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488867), dbConnection);
                dctCommands.Add(Strings.atg(607488836), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader.
        /// </summary>
        public static SqlCeDataReader ReadActiveItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607488539), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488524), dbConnection);
                dctCommands.Add(Strings.atg(607488539), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same parameterless reader pattern, built against the current connection on first use.
        /// </summary>
        public static SqlCeDataReader ReadArchivedItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607488646), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607488687), dbConnection);
                dctCommands.Add(Strings.atg(607488646), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader owned by the caller.
        /// </summary>
        public static SqlCeDataReader ReadDeletedItems()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489329), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489371), dbConnection);
                dctCommands.Add(Strings.atg(607489329), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query; each call executes it again and returns a new reader.
        /// </summary>
        public static SqlCeDataReader ReadSettings()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489502), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489477), dbConnection);
                dctCommands.Add(Strings.atg(607489502), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same parameterless reader pattern as ReadSettings.
        /// </summary>
        public static SqlCeDataReader ReadLookup()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489117), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489150), dbConnection);
                dctCommands.Add(Strings.atg(607489117), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader filtered by one Int parameter; a null id is sent as SQL NULL.
        /// </summary>
        public static SqlCeDataReader ReadByParent(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489213), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489232), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607489213), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader.
        /// </summary>
        public static SqlCeDataReader ReadCategories()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489951), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489979), dbConnection);
                dctCommands.Add(Strings.atg(607489951), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query; the caller must dispose the returned reader.
        /// </summary>
        public static SqlCeDataReader ReadDefaults()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607489662), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607489689), dbConnection);
                dctCommands.Add(Strings.atg(607489662), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader over a cached query with two DateTime bounds and an Int value. Each empty
        /// nullable is sent as SQL NULL, not left out.
        /// </summary>
        public static SqlCeDataReader ReadInRange(DateTime? startDate, DateTime? endDate, int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607486255), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607486281), dbConnection);
                cmd.Parameters.Add(Strings.atg(607496726), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607496710), SqlDbType.DateTime);
                cmd.Parameters.Add(Strings.atg(607486136), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607486255), cmd);
            }
            cmd.Parameters[Strings.atg(607496826)].Value = (startDate == null) ? DBNull.Value : (object)startDate;
            cmd.Parameters[Strings.atg(607496811)].Value = (endDate == null) ? DBNull.Value : (object)endDate;
            cmd.Parameters[Strings.atg(607486124)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader filtered by one Int parameter, shaped like ReadById.
        /// </summary>
        public static SqlCeDataReader ReadByIdentifier(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607486161), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607486204), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607486161), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader owned by the caller.
        /// </summary>
        public static SqlCeDataReader ReadHistory()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607486720), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607486807), dbConnection);
                dctCommands.Add(Strings.atg(607486720), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query; the reader stays open until the caller disposes it.
        /// </summary>
        public static SqlCeDataReader ReadStatistics()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607486479), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607486553), dbConnection);
                dctCommands.Add(Strings.atg(607486479), cmd);
            }
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Reader filtered by one Int parameter under its own cache key.
        /// </summary>
        public static SqlCeDataReader ReadByCount(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607486700), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607487232), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607486700), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same one-parameter reader shape as ReadByCount.
        /// </summary>
        public static SqlCeDataReader ReadByLimit(int? id)
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607487012), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607487101), dbConnection);
                cmd.Parameters.Add(Strings.atg(607504891), SqlDbType.Int);
                dctCommands.Add(Strings.atg(607487012), cmd);
            }
            cmd.Parameters[Strings.atg(607504873)].Value = (id == null) ? DBNull.Value : (object)id;
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Parameterless cached query returning an open reader; like every command here, it is
        /// disposed only when SetConnection clears the cache.
        /// </summary>
        public static SqlCeDataReader ReadRegistry()
        {
            SqlCeCommand cmd;
            if (!dctCommands.TryGetValue(Strings.atg(607487891), out cmd))
            {
                cmd = new SqlCeCommand(Strings.atg(607487934), dbConnection);
                dctCommands.Add(Strings.atg(607487891), cmd);
            }
            return cmd.ExecuteReader();
        }
    }
