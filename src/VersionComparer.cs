using System;

static class VersionComparer {

    /// <summary>
    /// Compares two version numbers after removing the "r" marker.
    /// </summary>
    /// <param name="compare"></param>
    /// <param name="english"></param>
    /// <returns>Determines if the first number is lower than the second</returns>
    public static bool IsNumericLess(string compare, string english) {
        // Every "r" is removed, not only a leading one, and the comparison is numeric: "r12"
        // against "r9" compares 12 with 9. Text that is not a number makes Convert throw
        // FormatException.
        int IntCompare = Convert.ToInt32(compare.Replace("r",string.Empty));
        int IntEnglish = Convert.ToInt32(english.Replace("r",string.Empty));
        return IntCompare < IntEnglish;
    }

    /// <summary>
    /// Checks if the first version is equal to or lower than the second.
    /// </summary>
    /// <param name="compare"></param>
    /// <param name="english"></param>
    /// <returns>Determines if the first is equal to or lower than the second</returns>
    public static bool IsNumericLessOrEqual(string compare, string english) {
        // Identical strings return true before any parsing happens.
        return compare == english || IsNumericLess(compare, english);
    }
}
