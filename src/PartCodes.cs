using System.Collections.Generic;

/// <summary>
/// Element codes whose parts refer to another record, as SchemaLoader reads them back: 12 a shift
/// type, 13 and 19 an employee, 14 a shift type cell and 15 a zone cell.
/// </summary>
internal static class PartCodes
{
    public static readonly HashSet<int> Linked = new HashSet<int> { 12, 13, 14, 15, 19 };
}
