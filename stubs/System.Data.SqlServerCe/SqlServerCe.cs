// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which has no build for Mono. It hands
// the work on to SQLite through Mono.Data.Sqlite: a database is a SQLite file on disk, so existing
// SQL Server Compact files can't be read. A password is an access check, not encryption: its
// SHA-256 is kept in the file and compared when a connection opens; the data is not encrypted.
// Only the members the program calls are here. `select @@identity` is answered with SQLite's row id
// of the last insert. The native error numbers the program tests come from the real conditions:
// 25009 missing folder, 25046 missing file, 25035 file in use (SQLite busy or locked), 25028 wrong
// password, 25017 not a database. A connection opened inside a TransactionScope works in a SQLite
// transaction that the scope commits or rolls back, also after the connection was disposed.
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError, Exception innerException = null)
            : base(message, innerException)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; }

        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (SqliteException e)
            {
                int nativeError = 0;
                if (e.ErrorCode == SQLiteErrorCode.Busy || e.ErrorCode == SQLiteErrorCode.Locked)
                    nativeError = 25035;
                else if (e.ErrorCode == SQLiteErrorCode.NotADatabase || e.ErrorCode == SQLiteErrorCode.Corrupt)
                    nativeError = 25017;
                throw new SqlCeException(e.Message, nativeError, e);
            }
        }
    }

    /// <summary>The database file and password that a connection string names.</summary>
    internal sealed class SqlCeFile
    {
        internal readonly string Path;
        internal readonly string Password;

        internal SqlCeFile(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
            foreach (string key in builder.Keys)
            {
                string name = key.ToLowerInvariant().Replace("ssce:", string.Empty).Trim();
                if (name == "data source")
                    Path = System.IO.Path.GetFullPath((string)builder[key]);
                else if (name == "password" || name == "pwd" || name == "database password")
                    Password = (string)builder[key];
            }
        }

        internal string PasswordHash
        {
            get
            {
                using (var sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Password ?? string.Empty)));
            }
        }

        internal SqliteConnection Connect(bool create)
        {
            if (Path == null)
                throw new InvalidOperationException("The connection string names no Data Source.");
            if (!Directory.Exists(System.IO.Path.GetDirectoryName(Path)))
                throw new SqlCeException("The path is not valid. Check the directory for the database. [ Path = " + Path + " ]", 25009);
            if (!create && !File.Exists(Path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + Path + " ]", 25046);
            if (create && File.Exists(Path))
                throw new SqlCeException("The file already exists. [ File name = " + Path + " ]", 25114);
            var builder = new DbConnectionStringBuilder();
            builder["Data Source"] = Path;
            builder["FailIfMissing"] = !create;
            builder["Pooling"] = false;
            builder["Enlist"] = "N";
            // SQL Server Compact waits 2 seconds for a lock by default.
            builder["Default Timeout"] = 2;
            var connection = new SqliteConnection(builder.ConnectionString);
            try
            {
                SqlCeException.Run(() => { connection.Open(); return 0; });
                if (create)
                {
                    Execute(connection, "create table __SqlCeMeta (PasswordHash nvarchar(100))");
                    Execute(connection, "insert into __SqlCeMeta (PasswordHash) values (@value)", PasswordHash);
                }
                else if (Convert.ToInt32(Execute(connection, "select count(*) from sqlite_master where name = '__SqlCeMeta'")) == 0)
                    throw new SqlCeException("The database file is not valid. [ Data Source = " + Path + " ]", 25017);
                else if ((string)Execute(connection, "select PasswordHash from __SqlCeMeta") != PasswordHash)
                    throw new SqlCeException("The specified password does not match the database password. [ Data Source = " + Path + " ]", 25028);
                return connection;
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        internal static object Execute(SqliteConnection connection, string sql, string value = null)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Parameters.Add(new SqliteParameter("@value", value));
                return SqlCeException.Run(() => command.ExecuteScalar());
            }
        }
    }

    public sealed class SqlCeConnection : IDisposable
    {
        private readonly SqlCeFile file;
        private SqliteConnection inner;
        private Enlistment enlistment;

        public SqlCeConnection(string connectionString)
        {
            file = new SqlCeFile(connectionString);
        }

        public ConnectionState State { get; private set; }

        internal SqliteConnection Inner
        {
            get
            {
                if (State != ConnectionState.Open)
                    throw new InvalidOperationException("The connection is not open.");
                return inner;
            }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            if (inner == null)
            {
                inner = file.Connect(false);
                if (Transaction.Current != null)
                {
                    SqlCeFile.Execute(inner, "begin");
                    enlistment = new Enlistment(this);
                    Transaction.Current.EnlistVolatile(enlistment, EnlistmentOptions.None);
                }
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
            // While a transaction scope still has to commit or roll back, the file stays open.
            if (enlistment == null && inner != null)
            {
                inner.Dispose();
                inner = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        /// <summary>Ends the SQLite transaction as the scope decides.</summary>
        private sealed class Enlistment : IEnlistmentNotification
        {
            private readonly SqlCeConnection owner;

            internal Enlistment(SqlCeConnection owner)
            {
                this.owner = owner;
            }

            public void Prepare(PreparingEnlistment preparingEnlistment)
            {
                try
                {
                    SqlCeFile.Execute(owner.inner, "commit");
                    preparingEnlistment.Prepared();
                }
                catch (Exception e)
                {
                    End("rollback");
                    preparingEnlistment.ForceRollback(e);
                }
            }

            public void Commit(System.Transactions.Enlistment enlistment)
            {
                End(null);
                enlistment.Done();
            }

            public void Rollback(System.Transactions.Enlistment enlistment)
            {
                End("rollback");
                enlistment.Done();
            }

            public void InDoubt(System.Transactions.Enlistment enlistment)
            {
                End("rollback");
                enlistment.Done();
            }

            private void End(string sql)
            {
                if (owner.enlistment != this)
                    return;
                owner.enlistment = null;
                try
                {
                    if (sql != null)
                        SqlCeFile.Execute(owner.inner, sql);
                }
                catch (SqlCeException)
                {
                    // SQLite has already ended a transaction whose commit failed.
                }
                if (owner.State != ConnectionState.Open)
                    owner.Close();
            }
        }
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void CreateDatabase()
        {
            new SqlCeFile(connectionString).Connect(true).Dispose();
        }

        /// <summary>
        /// Rewrites the database compactly in place under the password of destConnectionString.
        /// </summary>
        public void Compact(string destConnectionString)
        {
            var source = new SqlCeFile(connectionString);
            var target = new SqlCeFile(destConnectionString);
            if (target.Path != null && target.Path != source.Path)
                throw new NotSupportedException("This stand-in compacts a database in place only.");
            using (SqliteConnection connection = source.Connect(false))
            {
                SqlCeFile.Execute(connection, "update __SqlCeMeta set PasswordHash = @value", target.PasswordHash);
                SqlCeFile.Execute(connection, "vacuum");
            }
        }

        public void Dispose()
        {
        }
    }

    public sealed class SqlCeParameter
    {
        internal SqlCeParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; }

        public object Value { get; set; }
    }

    public sealed class SqlCeParameterCollection : Collections.ObjectModel.Collection<SqlCeParameter>
    {
        public SqlCeParameter this[string parameterName]
        {
            get
            {
                foreach (SqlCeParameter parameter in this)
                    if (string.Equals(parameter.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                        return parameter;
                throw new IndexOutOfRangeException("The parameter " + parameterName + " is not in the collection.");
            }
        }

        /// <summary>SQLite takes each value in the type it holds, so the declared type is not kept.</summary>
        public SqlCeParameter Add(string parameterName, SqlDbType dbType)
        {
            return AddWithValue(parameterName, null);
        }

        public SqlCeParameter Add(string parameterName, SqlDbType dbType, int size)
        {
            return AddWithValue(parameterName, null);
        }

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqlCeParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public SqlCeConnection Connection { get; set; }

        public SqlCeParameterCollection Parameters { get; } = new SqlCeParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
                return SqlCeException.Run(() => command.ExecuteNonQuery());
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = Build())
                return SqlCeException.Run(() => command.ExecuteScalar());
        }

        public SqlCeDataReader ExecuteReader()
        {
            SqliteCommand command = Build();
            return new SqlCeDataReader(command, SqlCeException.Run(() => command.ExecuteReader()));
        }

        public void Dispose()
        {
        }

        internal SqliteCommand Build()
        {
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = Regex.Replace(CommandText, "@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
            foreach (SqlCeParameter parameter in Parameters)
            {
                object value = parameter.Value ?? DBNull.Value;
                // SQL Server Compact keeps no DateTimeKind, and the program reads Guids as text.
                if (value is DateTime)
                    value = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Unspecified);
                else if (value is Guid)
                    value = value.ToString();
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, value));
            }
            return command;
        }
    }

    public sealed class SqlCeDataReader : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public bool Read() { return SqlCeException.Run(() => reader.Read()); }

        public bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }

        public object GetValue(int ordinal) { return reader.GetValue(ordinal); }

        public string GetString(int ordinal) { return reader.GetString(ordinal); }

        public int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }

        public short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }

        public byte GetByte(int ordinal) { return reader.GetByte(ordinal); }

        public bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }

        public double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }

        public decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }

        public DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }

        public void Dispose()
        {
            reader.Dispose();
            command.Dispose();
        }
    }

    public sealed class SqlCeDataAdapter : IDisposable
    {
        private readonly SqlCeCommand selectCommand;

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand command = selectCommand.Build())
            using (var adapter = new SqliteDataAdapter(command))
                return SqlCeException.Run(() => adapter.Fill(dataSet));
        }

        public void Dispose()
        {
        }
    }
}
