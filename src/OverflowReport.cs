/// <summary>
/// Fails when a shift holds more employees than the first value allows. Each extra employee costs
/// the weight: 7 allowed, 9 assigned and weight 5 give 10.
/// </summary>
[Metadata("CSTD0001", "CSTW0001", "CST0006", Priority = 6)]
internal sealed class OverflowReport : RecordEditorBase
{
    public OverflowReport(ShiftEditor model, ElementState state) : base(model, state) { }

    public override uint GetVersion()
    {
        count = filter.GetFirstValue();
        size = model.GetEntries().Count;
        isEnabled = size <= count;
        version = isEnabled ? 0u : (uint)((size - count) * filter.GetDuration());
        return version.Value;
    }

    protected override string BuildKey()
    {
        return isEnabled ? string.Empty : FormatKey(TypeRegistry.GetRegistry()[GetType()].GetHintKey(), size.ToString(), count.ToString());
    }
}
