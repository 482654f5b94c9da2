using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Transactions;
using Xunit;

[Collection("Shared statics")]
public class DataAccessTests
{
    private static object ChangeToken(string connectionString, int id)
    {
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            var command = new SqlCeCommand("select CTimeStamp from Shifts where Id = @ID", connection);
            command.Parameters.Add("@ID", SqlDbType.Int).Value = id;
            return command.ExecuteScalar();
        }
    }

    [Fact]
    public void PlainSqlMethodsReadAndStampRowsOfADatabaseFile()
    {
        string connectionString = DatabaseTests.CreateDatabase();
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DatabaseTests.InsertShift(connection, 1, 0m, DBNull.Value, "early", DBNull.Value, new DateTime(2024, 3, 1, 8, 30, 15));
            DatabaseTests.InsertShift(connection, 2, 0m, DBNull.Value, "late", DBNull.Value, DBNull.Value);
            DataAccess.SetConnection(connection);
            try
            {
                Assert.Equal(new[] { 1, 2 }, DataAccess.QueryIntIds("Shifts", "Id").OrderBy(id => id));
                Assert.Empty(DataAccess.QueryIntIds("Shifts", "Id").Where(id => id > 2));

                DataAccess.InsertGuidRecord("Shifts", "CTimeStamp", 2);
                Assert.Equal(DBNull.Value, ChangeToken(connectionString, 1));
                Guid.Parse((string)ChangeToken(connectionString, 2));

                DateTime saved = DataAccess.GetTimestamp("SaveTimeStampUTC", "Shifts", 1);
                Assert.Equal(new DateTime(2024, 3, 1, 8, 30, 15), saved);
                Assert.Equal(DateTimeKind.Utc, saved.Kind);
                Assert.Equal(DateTime.MinValue, DataAccess.GetTimestamp("SaveTimeStampUTC", "Shifts", 2));
                Assert.Equal(DateTime.MinValue, DataAccess.GetTimestamp("SaveTimeStampUTC", "Shifts", 9));
            }
            finally
            {
                DataAccess.CloseConnection();
            }
        }
    }

    /// <summary>
    /// The save pattern of DatabaseDeployer and DatabaseImporter: the connection is disposed before
    /// the scope, which then commits or rolls back.
    /// </summary>
    [Fact]
    public void ScopeDecidesAfterTheConnectionIsDisposed()
    {
        string connectionString = DatabaseTests.CreateDatabase();
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DatabaseTests.InsertShift(connection, 1, 0m, DBNull.Value, "early", DBNull.Value, DBNull.Value);
        }

        using (new TransactionScope(TransactionScopeOption.RequiresNew, new TimeSpan(DateTime.Now.AddMinutes(5).Ticks)))
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DataAccess.SetConnection(connection);
            DataAccess.InsertGuidRecord("Shifts", "CTimeStamp", 1);
            DataAccess.CloseConnection();
        }
        Assert.Equal(DBNull.Value, ChangeToken(connectionString, 1));

        using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.FromMinutes(5)))
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            DataAccess.SetConnection(connection);
            DataAccess.InsertGuidRecord("Shifts", "CTimeStamp", 1);
            scope.Complete();
            DataAccess.CloseConnection();
        }
        Guid.Parse((string)ChangeToken(connectionString, 1));
    }
}
