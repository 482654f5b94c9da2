/*
 * Represents adding one report filter to a document as a step that can be done and undone. The
 * constructor builds the filter from its arguments and a display name. OnBegin adds that filter to
 * the document and sets isActive, and OnEnd removes the same filter instance and clears isActive.
 */
using System;

internal sealed class AddShiftCommand : ProcessorBase
{
    private Document2 document;
    private ReportFilter shiftData;

    public AddShiftCommand(string code, string title, string desc, ColoredSlot slot, int num, bool optionA, bool optionB, decimal? num2, decimal? num3, string str3, string str4, string str5, byte[] bytes, string str7, DateTime? last, Document2 element)
    {
        // The filter constructor takes the arguments in a different order from this constructor.
        // optionB and the two decimals come before optionA, slot and num, so match these by
        // position and not by the order in the signature above.
        SetShiftData(new ReportFilter(code, title, desc, optionB, num2, num3, optionA, slot, num, str3, str4, str5, bytes));
        GetShiftData().SetNote(str7);
        GetShiftData().SetJoinDate(last);
        document = element;
        var args = new string[1];
        args[0] = desc;
        // The step's name comes from a resource template with desc as its only argument.
        name = FormatText(ResourceStrings.GetText(2000336447), args);
    }

    public ReportFilter GetShiftData()
    {
        return shiftData;
    }

    private void SetShiftData(ReportFilter a)
    {
        shiftData = a;
    }

    protected override int OnBegin()
    {
        document.AddFilter(GetShiftData());
        isActive = true;
        return 0;
    }

    protected override int OnEnd()
    {
        // OnEnd removes the same object that OnBegin added, so shiftData must not be replaced
        // between the two calls.
        document.RemoveFilter(GetShiftData());
        isActive = false;
        return 0;
    }
}
