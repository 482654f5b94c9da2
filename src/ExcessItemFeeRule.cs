/// <summary>
/// Counts the employees of a shift whose weight reaches that of the slot in the first extra, and
/// fails when there are more than the first value allows; each one over costs the weight.
/// (Version B: RankScorer; the counterpart of QueueWaitEstimator's minimum.)
/// </summary>
[Metadata("CSTD0009", "CSTW0009", "CST0005", Priority = 7)]
internal sealed class ExcessItemFeeRule : RecordEditorBase
{
    public ExcessItemFeeRule(ShiftEditor model, ElementState state) : base(model, state) { }

    public override uint GetVersion()
    {
        count = filter.GetFirstValue();
        ColoredSlot slot = filter.GetExtras()[0] as ColoredSlot;
        size = 0;
        foreach (EmployeeRosterItem item in model.GetEntries())
        {
            if (item.GetEmployee().GetOwnerLayout().GetWeight() >= slot.GetWeight())
            {
                size++;
            }
        }
        isEnabled = size <= count;
        version = isEnabled ? 0u : (uint)((size - count) * filter.GetDuration());
        return version.Value;
    }

    protected override string BuildKey()
    {
        return isEnabled ? string.Empty : FormatKey(TypeRegistry.GetRegistry()[GetType()].GetHintKey(), size.ToString(), count.ToString());
    }
}
