/*
 * Compares version strings as integers after removing every occurrence of one separator string, so
 * IsAtMost holds on exact string equality or on a smaller number.
 */
using System;

internal static class VersionComparer { 
  public static bool IsLessThan(string left, string right){
    int _intLeft = Convert.ToInt32(left.Replace(Strings.Get(607512990), string.Empty));
    int _intRight = Convert.ToInt32(right.Replace(Strings.Get(607512990), string.Empty));
    return _intLeft < _intRight;
  }

  public static bool IsAtMost(string left, string right) {
    return (left == right || IsLessThan(left, right));
  }
}
