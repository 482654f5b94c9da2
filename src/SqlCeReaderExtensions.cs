using System;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.Drawing;

/// <summary>
/// This static class was created because SqlCeDataReader does not have a "ReadNullable" functions
/// 
/// An extension method is a special kind of static method, but they are called as if they were instance methods on the extended type
/// 
/// You can't do an Open Generic - you must specify the type in the method
/// 
/// </summary>
static class SqlCeReaderExtensions
{
    /// <summary>
    /// On DBNull each getter returns the caller's default, which need not be null.
    /// </summary>
    public static string GetStringOrDefault(this SqlCeDataReader reader, int ordinal, string defaultValue)
    {
        if (reader.IsDBNull(ordinal)) { return defaultValue; }
        return reader.GetString(ordinal);
    }

    public static int? GetNullableInt(this SqlCeDataReader reader, int ordinal, int? defaultValue)
    {
        if (reader.IsDBNull(ordinal)) { return defaultValue; }
        return reader.GetInt32(ordinal);
    }

    public static decimal? GetNullableDecimal(this SqlCeDataReader reader, int ordinal, decimal? defaultValue)
    {
        if (reader.IsDBNull(ordinal)) { return defaultValue; }
        return reader.GetDecimal(ordinal);
    }

    public static double? GetNullableDouble(this SqlCeDataReader reader, int ordinal, double? defaultValue)
    {
        if (reader.IsDBNull(ordinal)) { return defaultValue; }
        return reader.GetDouble(ordinal);
    }

    public static DateTime? GetNullableDateTime(this SqlCeDataReader reader, int ordinal, DateTime? defaultValue)
    {
        if (reader.IsDBNull(ordinal)) { return defaultValue; }
        return reader.GetDateTime(ordinal);
    }

    /// <summary>
    /// Unlike the other getters, this one has no DBNull check. The column holds a packed ARGB int.
    /// </summary>
    public static Color GetColor(this SqlCeDataReader reader, int ordinal)
    {
        return System.Drawing.Color.FromArgb(reader.GetInt32(ordinal));
    }

    public static byte[] GetBytes(this SqlCeDataReader reader, int ordinal)
    {
        // A null column yields null, not an empty array.
        if (reader.IsDBNull(ordinal)) { return null; }
        return (byte[])reader.GetValue(ordinal);
    }

    public static Guid GetGuid(this SqlCeDataReader reader, int ordinal)
    {
        // A null GUID column is an error. Otherwise the column holds text, and malformed text
        // makes the Guid constructor throw FormatException.
        if (reader.IsDBNull(ordinal)) { throw new ArgumentException(ResourceStrings.grv(2000334570)); }
        return new Guid(reader.GetString(ordinal));
    }

    public static DateTime CurrentUtc() { return DateTime.UtcNow; }
}
