using System;
using System.Collections.Generic;
using Xunit;

public class RuleTests
{
    [Flags]
    private enum Sides { None = 0, Left = 1, Right = 2, Both = 3 }

    [Fact]
    public void VersionsCompareAsNumbersWithoutTheirPrefix()
    {
        Assert.True(VersionComparer.IsNumericLess("r9", "r12"));
        Assert.False(VersionComparer.IsNumericLess("r12", "r12"));
        Assert.True(VersionComparer.IsNumericLessOrEqual("r12", "r12"));
        Assert.Throws<FormatException>(() => VersionComparer.IsNumericLess("beta", "r1"));
    }

    [Fact]
    public void FlagMatchesOnAnySharedBit()
    {
        Assert.True(Sides.Left.HasFlag<Sides>(Sides.Both));
        Assert.False(Sides.Left.HasFlag<Sides>(Sides.None));
        Assert.False(5.HasFlag<int>(1));
    }

    [Fact]
    public void StringsAndListsKeepTheirEdgeCases()
    {
        Assert.Equal("abc", "abcdef".Truncate(3));
        Assert.Null(((string)null).Truncate(3));
        Assert.Equal(0, ListHelper.FirstItemOrDefault(new List<int>()));
        Assert.Throws<ArgumentNullException>(() => ListHelper.FirstItemOrDefault<int>(null));
    }
}
