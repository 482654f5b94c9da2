/// <summary>
/// Column with a fixed title whose maximum value computes to zero, caches that zero and returns it,
/// and whose caption is empty.
/// </summary>
internal sealed class DefaultUnsignedOption : ColumnBase
{
    public DefaultUnsignedOption()
    {
        title = Strings.Get(607481890);
    }

    public override uint ComputeMaximumValue()
    {
        cachedValue = 0U;
        return cachedValue.Value;
    }

    public override string Caption()
    {
        return string.Empty;
    }
}
