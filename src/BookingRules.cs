/// <summary>
/// Checks whether a StaffRoster can be put on a TrackedItem and builds time ranges for that,
/// comparing the item's Style() range with the TimeRange that the contract's eye returns for a day
/// record. CanAssign accepts a full fit at once and otherwise applies the optional ConstraintSet
/// limits. ExtendRange and FitsWindow work from the same window.
/// </summary>
internal static class BookingRules
{
    public static bool CanAssign(StaffRoster technician, TrackedItem nonService, ConstraintSet constraints)
    {
        if (!technician.GetContract().eyg(nonService))
        {
            return false;
        }
        if (technician.GetEmployee().gjd(nonService.Style()))
        {
            return false;
        }
        TimeRange p = technician.GetContract().eye(nonService.Source());
        TimeRange n = nonService.Style();
        if (n.IsWithin(p))
        {
            return true;
        }
        // With ctn set, p may start at most ctv() minutes after n does: n 08:00–16:00 with ctv 30
        // needs p to start by 08:30.
        if (constraints.ctn() && !p.StartsOnOrBefore(n.ShiftStart(constraints.ctv())))
        {
            return false;
        }
        if (constraints.ctp() && !p.EndsOnOrAfter(n.ShiftEnd(constraints.ctx())))
        {
            return false;
        }
        if (!constraints.ctr() && !constraints.ctt())
        {
            return true;
        }
        // The slot is the overlap of p and n, and ranges that do not intersect give negative
        // hours.
        System.DateTime startTime = (p.StartsBefore(n) ? n.GetStart() : p.GetStart());
        System.DateTime endTime = (p.EndsAfter(n) ? n.GetEnd() : p.GetEnd());
        TimeRange slot = new TimeRange(startTime, endTime);
        float slotHours = slot.DurationHours();
        if (constraints.ctr() && slotHours < constraints.cub() / 60.0)
        {
            return false;
        }
        // ctz() acts as a percentage of n's length, so 8 hours with ctz 75 need 6 hours of
        // overlap.
        if (constraints.ctt() && n.DurationHours() * constraints.ctz() / 100.0f > slotHours)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// With window 09:00–17:00, item 08:00–12:00 and 60 minutes, the result is 09:00–10:00; with
    /// 240 minutes it is 09:00–13:00, cut back to 12:00.
    /// </summary>
    public static TimeRange ExtendRange(StaffRoster technician, TrackedItem nonService, int minSlotLength)
    {
        TimeRange t = technician.GetContract().eye(nonService.Source());
        TimeRange p = new TimeRange(t.GetStart(), t.GetEnd());
        p.SetStart((nonService.Style().GetStart() < t.GetStart() ? t.GetStart() : nonService.Style().GetStart()));
        p.SetEnd(p.GetStart().AddMinutes(minSlotLength));
        // An item on one calendar day that runs past the window instead ends the slot at the
        // window's end.
        if ((nonService.Style().EndsAfter(t) && !nonService.Style().HasValue()))
        {
            p.SetEnd(t.GetEnd());
        }
        else if (p.EndsAfter(nonService.Style()))
        {
            p.SetEnd(nonService.Style().GetEnd());
        }

        return p;
    }

    public static bool FitsWindow(StaffRoster technician, TimeRange givenTime, TrackedItem nonService)
    {
        if (!givenTime.HasValue())
        {
            if (givenTime.IsOnDayOf(nonService.Source()))
            {
                return givenTime.IsWithin(technician.GetContract().eye(nonService.Source()));
            }
            else
            {
                // Outside the item's day, the next day record's window applies, but only when its
                // group has a matching bookmark for the employee.
                DayRecord homeLocation = nonService.Source().GetNextDay();
                if ((homeLocation == null || !homeLocation.GetGroup().HasMatchingBookmark(technician.GetEmployee())))
                {
                    return true;
                }
                else
                {
                    return givenTime.IsWithin(technician.GetContract().eye(homeLocation));
                }
            }
        }
        else
        {
            // A range crossing midnight is cut at 23:59, and only that part is checked.
            TimeRange g2 = givenTime;
            g2.SetEnd(DateTimeExtensions.WithHourAndMinute(g2.GetStart(), 23, 59));
            return g2.IsWithin(technician.GetContract().eye(nonService.Source()));
        }
    }

    /// <summary>
    /// Throws ArgumentException when baseTime does not lie within the booking window.
    /// </summary>
    public static void EnsureWithin(TimeRange baseTime, TrackedItem requestType)
    {
        if (!baseTime.IsWithin(requestType.Style()))
        {
            throw new System.ArgumentException(string.Format(Strings.atg(607483631), baseTime.FormatFull(), requestType.Style().FormatFull()));
        }
    }
}
