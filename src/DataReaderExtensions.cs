/*
 * Reads typed values from SqlCeDataReader columns by ordinal, turning a database NULL into a
 * caller-given default, into null or into an exception, depending on the method. One helper also
 * returns the current UTC time.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Text;

static class DataReaderExtensions
{
    public static string GetStringOrDefault(this SqlCeDataReader reader, int ordinal, string defaultValue)
    {
        // The NULL check has to come first because GetString and the other typed getters throw on
        // a NULL column. Passing null as the default keeps the NULL for the caller.
        if (reader.IsDBNull(ordinal))
        {
            return defaultValue;
        }
        return reader.GetString(ordinal);
    }
    public static int? GetNullableIntOrDefault(this SqlCeDataReader reader, int ordinal, int? defaultValue)
    {
        if (reader.IsDBNull(ordinal))
        {
            return defaultValue;
        }
        return reader.GetInt32(ordinal);
    }
    public static decimal? GetNullableDecimalOrDefault(this SqlCeDataReader reader, int ordinal, decimal? defaultValue)
    {
        if (reader.IsDBNull(ordinal))
        {
            return defaultValue;
        }
        return reader.GetDecimal(ordinal);
    }
    public static double? GetNullableDoubleOrDefault(this SqlCeDataReader reader, int ordinal, double? defaultValue)
    {
        if (reader.IsDBNull(ordinal))
        {
            return defaultValue;
        }
        return reader.GetDouble(ordinal);
    }
    public static Color GetColor(this SqlCeDataReader reader, int ordinal)
    {
        // The column's 32-bit integer is read as packed ARGB, with alpha in the top byte and red,
        // green and blue below it.
        return Color.FromArgb(reader.GetInt32(ordinal));
    }
    public static byte[] GetBytes(this SqlCeDataReader reader, int ordinal)
    {
        if (reader.IsDBNull(ordinal))
        {
            return null;
        }
        return (byte[])reader.GetValue(ordinal);
    }
    public static Guid GetGuid(this SqlCeDataReader reader, int ordinal)
    {
        if (reader.IsDBNull(ordinal)) throw new ArgumentException("Guid cannot be made from null");
        
        // The column is read as text and parsed, so a string that is not in Guid layout makes the
        // constructor throw FormatException.
        return new Guid(reader.GetString(ordinal));            
    }
    public static DateTime GetUtcNow()
    {
        return DateTime.UtcNow;
    }
}
