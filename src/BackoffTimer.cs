/*
 * Turns the shortfall between the count of EntityRegistry.fgi() and a target read from arh into a
 * delay, and reports that shortfall as a status message. CalculateDelay must run first, because
 * GetStatusMessage only reads what it stores in arg, are and arc.
 */
using System;

[Rule("CSTD0000", "CSTW0000", "CST0003", iug = 9)]
internal sealed class BackoffTimer: ActionBase2
{
    public BackoffTimer(ItemCollection items, GridModel grid) : base(items, grid)
    {
        this.arb = title;
    }

    static string title = Strings.atg(607483108);

    public override uint CalculateDelay()
    {
            int ark = this.arh.GetFirstCellWidth();
            this.arc = ark;
            this.arg = false;
            this.are = EntityRegistry.fgi().Count;
            // Example: target 4, count 1, RowHeight 10 gives 10 × (4 − 1) = 30. A count at or
            // above the target sets arg and yields 0, so the subtraction below is always positive.
            if (EntityRegistry.fgi().Count >= ark)
        {
                this.arg = true;
                this.ari = new uint?(0U);
        }
            else
        this.ari = new uint?((uint) (this.arh.RowHeight() * (ark - EntityRegistry.fgi().Count)));
            return this.ari.Value;
    }

    public override string GetStatusMessage()
    {
            if (this.arg)
        return string.Empty;
            string str1 = Strings.atg(607483654);
            int current = this.are;
            int required = this.arc;
            string str = string.Format(str1, (object)current, (object)required);
            return str;
    }
}
