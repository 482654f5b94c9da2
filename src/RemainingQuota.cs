/// <summary>
/// Fails when a shift holds fewer employees than the first value asks for. Each missing employee
/// costs the weight: 3 wanted, 1 assigned and weight 5 give 10. (Version B: BackoffTimer.)
/// </summary>
[Metadata("CSTD0000", "CSTW0000", "CST0003", Priority = 9)]
internal sealed class RemainingQuota : RecordEditorBase
{
    public RemainingQuota(ShiftEditor model, ElementState state) : base(model, state) { }

    public override uint GetVersion()
    {
        count = filter.GetFirstValue();
        size = model.GetEntries().Count;
        isEnabled = size >= count;
        version = isEnabled ? 0u : (uint)((count - size) * filter.GetDuration());
        return version.Value;
    }

    protected override string BuildKey()
    {
        return isEnabled ? string.Empty : FormatKey(TypeRegistry.GetRegistry()[GetType()].GetHintKey(), size.ToString(), count.ToString());
    }
}
