using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Holds the <see cref="DisplayOptions"/> of the known rule types, built from their
/// <see cref="RuleAttribute"/>.
/// </summary>
internal static class Registry
{
    #region Fields

    /// <summary>
    /// The real data is stored inside this <see cref="Dictionary{T,T}"/> object.
    /// </summary>
    private static Dictionary<Type, DisplayOptions> typeInfos = new Dictionary<Type, DisplayOptions>();

    #endregion
    /// <summary>
    /// Builds the map once per process; each listed type must carry at least one RuleAttribute, or
    /// First() throws and the type initializer fails.
    /// </summary>
    static Registry()
    {
        var tl = new Type[]
        {
            typeof(HeadcountLimitColumn),
            typeof(ConflictRule),
            typeof(ParentBinding),
            typeof(WeeklyAllocationRule),
            typeof(OverloadPenaltyRule),
            typeof(UnderloadRule),
            typeof(SelectedItemsCounter),
            typeof(FlagBinding)
        };

        var al = new Type[]
        {
            typeof(NameBinding),
            typeof(BackoffTimer),
            typeof(ThrottleRule),
            typeof(ColorBinding),
            typeof(RankScorer)
        };

        // A type listed twice would make Add throw an ArgumentException, so each may appear only
        // once across both arrays.
        var l = new List<Type>();
        l.AddRange(tl);
        l.AddRange(al);

        foreach (var t in l)
        {
            var a = AttributeExtensions.GetAttributes<RuleAttribute>(t).First();
            var options = new DisplayOptions();
            options.SetName(a.Name);
            options.SetDescription(a.GetDescription());
            options.SetCategory(a.GetCategory());
            options.SetHelpKey(a.GetHelpKey());
            options.SetOrder(a.Order);
            // Only types derived from RuleBase are marked as rules; the rest are registered for
            // display only.
            options.SetIsRule(typeof(RuleBase).IsAssignableFrom(t));
            typeInfos.Add(t, options);
        }
    }
    /// <summary>
    /// Display options stored in <see cref="DisplayOptions"/> format, accessed by <see cref="Type"/> key.
    /// </summary>
    public static Dictionary<Type, DisplayOptions> GetTypeInfoMap() => Registry.typeInfos;
    private static void SetTypeInfoMap(Dictionary<Type, DisplayOptions> a) => Registry.typeInfos = a;
}
