using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.IO;
using Xunit;

public class DatabaseTests
{
    /// <summary>
    /// A new database file made with SqlCeEngine in a folder of its own, with one table of the
    /// shape the writers use.
    /// </summary>
    internal static string CreateDatabase()
    {
        string folder = Path.Combine(Path.GetTempPath(), "RosterTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string connectionString = "Data Source=" + Path.Combine(folder, "roster.sdf") + ";Password=secret";
        using (var engine = new SqlCeEngine(connectionString))
        {
            engine.CreateDatabase();
        }
        using (var connection = new SqlCeConnection(connectionString))
        {
            connection.Open();
            new SqlCeCommand("create table Shifts (Id INTEGER PRIMARY KEY AUTOINCREMENT, Colour int, Amount money, "
                + "Picture image, Note nvarchar(100), RowGuid nvarchar(40), CTimeStamp nvarchar(40), SaveTimeStampUTC datetime)", connection).ExecuteNonQuery();
        }
        return connectionString;
    }

    internal static void InsertShift(SqlCeConnection connection, object colour, object amount, object picture, object note, object rowGuid, object saved)
    {
        var command = new SqlCeCommand("insert into Shifts (Colour, Amount, Picture, Note, RowGuid, SaveTimeStampUTC) "
            + "values (@Colour, @Amount, @Picture, @Note, @RowGuid, @SaveTimeStampUTC)", connection);
        command.Parameters.Add("@Colour", SqlDbType.Int).Value = colour;
        command.Parameters.Add("@Amount", SqlDbType.Money).Value = amount;
        command.Parameters.Add("@Picture", SqlDbType.Image).Value = picture;
        command.Parameters.Add("@Note", SqlDbType.NVarChar, 100).Value = note;
        command.Parameters.Add("@RowGuid", SqlDbType.NVarChar, 40).Value = rowGuid;
        command.Parameters.Add("@SaveTimeStampUTC", SqlDbType.DateTime).Value = saved;
        command.ExecuteNonQuery();
    }

    [Fact]
    public void ReaderExtensionsTurnNullColumnsIntoTheCallersDefaults()
    {
        Guid rowGuid = Guid.NewGuid();
        using (var connection = new SqlCeConnection(CreateDatabase()))
        {
            connection.Open();
            InsertShift(connection, Color.Teal.ToArgb(), 12.5m, new byte[] { 1, 2, 3 }, "night", rowGuid, DateTime.UtcNow);
            InsertShift(connection, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            using (SqlCeDataReader reader = new SqlCeCommand("select Colour, Amount, Picture, Note, RowGuid from Shifts order by Id", connection).ExecuteReader())
            {
                Assert.True(reader.Read());
                Assert.Equal(Color.Teal.ToArgb(), reader.GetColor(0).ToArgb());
                Assert.Equal(12.5m, reader.GetNullableDecimal(1, null));
                Assert.Equal(new byte[] { 1, 2, 3 }, reader.GetBytes(2));
                Assert.Equal("night", reader.GetStringOrDefault(3, "-"));
                Assert.Equal(rowGuid, reader.GetGuid(4));

                Assert.True(reader.Read());
                Assert.Equal(7, reader.GetNullableInt(0, 7));
                Assert.Null(reader.GetNullableDecimal(1, null));
                Assert.Null(reader.GetBytes(2));
                Assert.Equal("-", reader.GetStringOrDefault(3, "-"));
                Assert.Throws<ArgumentException>(() => reader.GetGuid(4));
            }
        }
    }
}
