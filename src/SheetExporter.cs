using System;
using System.Linq;

/// <summary>
/// Sets up the columns and rows of a sheet.
/// </summary>
internal static class SheetExporter
{

    /// <summary>
    /// Fills the attribute set of the item with copies of the matching registered descriptors.
    /// </summary>
    /// <param name="c">The item whose attributes are filled.</param>
    /// <param name="e">The document.</param>
    public static void WriteSheetRows(DataRepository c, Document2 e)
    {
        // The attribute set is filled from the registry on every call, with one entry added per
        // matching descriptor.
        IAttributes amm = c.GetAttributes();
        amm.Clear();
        ReportOptions ctx = e.GetSettings();
        Func<ItemDescriptor, bool> callSign = null;
        // Only Booking2 and WorkspaceSession are accepted, and any other type throws. Bookings
        // take the descriptors where IsMetric() is false and members take those where it is true, so
        // the two split the registry between them.
        if(c is Booking2)
        {
            callSign = l => !l.IsMetric();
        }
        else if (c is WorkspaceSession)
        {
            callSign = l => l.IsMetric();
        }
        else
        {
            throw new ArgumentException(ResourceStrings.grv(2000338650));
        }

        foreach (ItemDescriptor lsv in TypeRegistry.GetRegistry().Values.Where(callSign))
        {
            // A clone is added, so the item gets its own state object rather than the one held by
            // the page setup.
            ElementState vrv = ctx.GetAttributes().Get(lsv.GetKey()).Clone();
            amm.Add(vrv);

        }
    }

    /// <summary>
    /// Sets up the Runsheet columns and their settings
    /// </summary>
    /// <param name="context">The options to use.</param>
    public static void WriteHeaders(ReportOptions context)
    {
        IAttributes amm = context.GetAttributes();
        amm.Clear();

        // The call order sets the order in which columns are added. The second argument is both
        // the row-style index and the priority, and the single array element must be a boxed int
        // width.
        AddColumn(amm, 2, context, new object[] { 1 });
        AddColumn(amm, 0, context, new object[] { 0 });
        AddColumn(amm, 5, context, new object[] { 2 });
        AddColumn(amm, 11, context, new object[] { 2 });
        AddColumn(amm, 4, context, new object[] { 35 });
        AddColumn(amm, 3, context, new object[] { 45 });
        AddColumn(amm, 12, context, new object[] { 0 });
        AddColumn(amm, 13, context, new object[] { 0 });
        AddColumn(amm, 14, context, new object[] { 0 });
        AddColumn(amm, 16, context, new object[] { 5 });
        AddColumn(amm, 17, context, new object[] { 5 });
        AddColumn(amm, 18, context, new object[] { 0 });
        AddColumn(amm, 19, context, new object[] { 0 });
        AddColumn(amm, 9, context, new object[] { 1 });
        AddColumn(amm, 6, context, new object[] { 7 });
        AddColumn(amm, 8, context, new object[] { 0 });
        AddColumn(amm, 10, context, new object[] { 1 });
        AddColumn(amm, 7, context, new object[] { 2 });
        AddColumn(amm, 15, context, new object[] { 0 });
    }

    /// <summary>
    /// Writes a row for each shift of the group.
    /// </summary>
    /// <param name="padKey">The member to write.</param>
    /// <param name="arg1">The group holding the shifts.</param>
    public static void WriteAllRows(WorkspaceSession padKey, RosterGroup arg1)
    {
        foreach (DayRecord ipt in arg1.GetShifts())
        {
            WriteRow(padKey, ipt);
        }
    }

    /// <summary>
    /// Widens the day's working hours to the member's times and marks the bookings outside them.
    /// </summary>
    /// <param name="shop">The member to check.</param>
    /// <param name="session">The day to use.</param>
    public static void WriteRow(WorkspaceSession shop, DayRecord session)
    {
        // The base hours come from the options of the group's host, not from the day itself.
        TimeWindow timeShop = session
                .GetGroup()
                .GetHost()
                .GetSettings()
                .GetWorkingHours();

        TimeWindow eventTimeBlock = timeShop.ForDate(session.GetDate());

        // An unset window for the member leaves the day's hours unchanged and skips the same-day
        // check.
        TimeWindow personTimeBlock = shop.GetOwnerRoot().GetSpan(session);

        if (!personTimeBlock.IsUnset())
        {
            // The window is only ever widened, never narrowed. For example, hours of 08:00-17:00
            // with a member at 07:30-18:00 become 07:30-18:00.
            if (personTimeBlock.GetStart() < eventTimeBlock.GetStart())
            {
                eventTimeBlock.SetStart(personTimeBlock.GetStart());
            }

            if (personTimeBlock.GetEnd() > eventTimeBlock.GetEnd())
            {
                eventTimeBlock.SetEnd(personTimeBlock.GetEnd());
            }

            // If widening pushes the end past midnight, for example to 00:30 on the next day, the
            // window spans two calendar days and this throws.
            if (eventTimeBlock.GetStart().Day != eventTimeBlock.GetEnd().Day)
            {
                throw new Exception(ResourceStrings.grv(2000338669) + eventTimeBlock.FormatDateRange());
            }
        }

        // The widened window is passed on before the bookings are flagged.
        shop.GetOwnerSchema().SetRule(session, eventTimeBlock);

        foreach (Booking2 pnlShop in session.GetActiveEntries())
        {
            // Every active booking gets a flag. It is true when the booking's period overlaps the
            // widened window and false when the period is disjoint from it.
            bool cna = !pnlShop.GetPeriod().IsDisjoint(eventTimeBlock);

            shop.GetOwnerSchema().SetAllowed(pnlShop, cna);
        }
    }

    /// <summary>
    /// Sets up a column for the runsheet
    /// </summary>
    /// <param name="fd">The attribute set to add the column to.</param>
    /// <param name="alpha">The column index to use.</param>
    /// <param name="beta">The options holding the column styles.</param>
    /// <param name="delta">The desired column width</param>
    private static void AddColumn(IAttributes fd, int alpha, ReportOptions beta, object[] delta)
    {
        // Every column gets a locked, hidden state with its priority and duration, including
        // fixed-width columns.
        ElementState text = new ElementState();
        text.SetIsLocked(true);
        text.SetIsHidden(true);
        text.SetPriority(alpha);
        // The column index must be a valid index into the row styles, or the lookup fails.
        text.SetDuration((int)beta.GetRowStyles()[alpha].GetProgress());

        fd.Add(text);

        //stop if this column has a fixed track width
        if (FixedWidthColumns.Indexes.Contains(alpha))
        {
            // Fixed-width columns are still added above, but they get no width parts.
            return;
        }

        // Unboxing throws InvalidCastException unless the first element is an int.
        int width = (int)delta[0];

        StateSnapshot tn = new StateSnapshot();
        // Level and weight are both set to the requested width, so a width of 0 gives a zero part.
        tn.SetLevel(width);
        tn.SetWeight(width);
        tn.SetCode(ResourceStrings.grv(2000338441));

        text.GetParts().Add(tn);

        //if we are the Notes Track, let's use the left over area, otherwise width specified
        if (alpha == 11)
        {
            // Column 11 alone gets a second part with zero level and weight, placed after the
            // fixed-width part.
            StateSnapshot nq2 = new StateSnapshot();
            nq2.SetLevel(0);
            nq2.SetWeight(0f);
            nq2.SetCode(ResourceStrings.grv(2000338491));

            text.GetParts().Add(nq2);
        }
    }
}
