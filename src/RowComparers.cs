using System;
using System.Collections.Generic;

/// <summary>
/// Comparers for roster members.
/// </summary>
internal static class RowComparers
{
    /// <summary>
    /// Creates a comparer that orders members by their times on a booking.
    /// </summary>
    /// <param name="panel">The booking to compare on.</param>
    /// <returns>The comparer.</returns>
    public static IComparer<WorkspaceSession> CreateComparer(Booking2 panel)
    {
        return new LayoutComparer(panel);
    }

    /// <summary>
    /// Compares by name.
    /// </summary>
    /// <param name="x">The first member.</param>
    /// <param name="y">The second member.</param>
    /// <returns></returns>
    public static int CompareByName(WorkspaceSession x, WorkspaceSession y)
    {
        // string.CompareTo uses the current culture. A null name on x throws
        // NullReferenceException.
        return x.GetOwnerName().CompareTo(y.GetOwnerName());
    }

    /// <summary>
    /// Compares by layout level.
    /// </summary>
    /// <param name="x">The first member.</param>
    /// <param name="y">The second member.</param>
    /// <returns></returns>
    public static int CompareByLevel(WorkspaceSession x, WorkspaceSession y)
    {
        // This sorts ascending by GetLevel() alone, and equal levels return 0 so no tie-break is
        // applied.
        if (x.GetOwnerLayout().GetLevel() < y.GetOwnerLayout().GetLevel())
        {
            return -1;
        }

        if (x.GetOwnerLayout().GetLevel() > y.GetOwnerLayout().GetLevel())
        {
            return 1;
        }

        return 0;

    }

    /// <summary>
    /// Compares by page size, largest first, and then by name.
    /// </summary>
    /// <param name="x">The first member.</param>
    /// <param name="y">The second member.</param>
    /// <returns></returns>
    public static int CompareByRank(WorkspaceSession x, WorkspaceSession y)
    {
        // The sign is reversed so larger page sizes sort first. For example, sizes 5 and 3 put the
        // 5 first. Equal sizes fall back to the name.
        if (x.GetOwner().GetPageSize() < y.GetOwner().GetPageSize())
        {
            return 1;
        }

        if (x.GetOwner().GetPageSize() > y.GetOwner().GetPageSize())
        {
            return -1;
        }

        return x.GetOwnerName().CompareTo(y.GetOwnerName());

    }

    private sealed class LayoutComparer : IComparer<WorkspaceSession>
    {
        private Booking2 booking;
        public LayoutComparer(Booking2 alpha)
        {
            booking = alpha;
        }

        int IComparer<WorkspaceSession>.Compare(WorkspaceSession x, WorkspaceSession y)
        {
            // Both windows are looked up again for this booking on every comparison.
            TimeWindow tblockX = x.GetOwnerRoot().GetSlot(booking);
            TimeWindow tblockY = y.GetOwnerRoot().GetSlot(booking);

            // Equal windows fall back to rank and then name.
            if (tblockX == tblockY)
            {
                return RowComparers.CompareByRank(x, y);
            }

            if (tblockX.IsBefore(tblockY))
            {
                return -1;
            }

            // Any unequal window that is not before the other sorts after it.
            return 1;
        }
    }
}
