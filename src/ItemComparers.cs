using System;

internal static class ItemComparers {
    //Sorts shift types according to their time window
    public static int CompareByRank( TimeBlock a, TimeBlock e) {

        //---

        TimeWindow window = a.GetShift();

		// Windows where neither is before the other compare as equal, so overlapping or identical
		// windows keep no defined order.
		if ( window.IsBefore( e.GetShift() ) ) {
            return -1;
        }
        if (e.GetShift().IsBefore(a.GetShift()))
        {
            return 1;
        }

		return 0;
	}

    //Sorts shift types according to their title
    public static int CompareByTitle(TimeBlock a, TimeBlock e) {

        // Uses culture-sensitive string ordering; a null title on the left side throws.
        return a.GetPrimaryText().CompareTo( e.GetPrimaryText() );
	}
}
