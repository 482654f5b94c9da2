/// <summary>
/// Fails when an employee works fewer shifts in the period than the first value asks for. Each
/// missing shift costs the weight; the default of 0 always passes.
/// </summary>
[Metadata("CSTD0017", "CSTW0017", "CST0007", Priority = 18)]
internal sealed class ItemScorer : MetricBase
{
    public ItemScorer(EmployeeRosterItem owner, ElementState filter) : base(owner, filter) { }

    public override uint GetVersion()
    {
        count = filter.GetFirstValue();
        size = owner.GetEntries().Count;
        isEnabled = size >= count;
        version = isEnabled ? 0u : (uint)((count - size) * filter.GetDuration());
        return version.Value;
    }

    protected override string BuildKey()
    {
        return isEnabled ? string.Empty : FormatKey(TypeRegistry.GetRegistry()[GetType()].GetHintKey(), size.ToString(), count.ToString());
    }
}
