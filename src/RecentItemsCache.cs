using System.Collections.Generic;

//This class is responsible for keeping track of recently used items.
static class RecentItemsCache
{
    //Holds the recently used items
    private static List<ReportOptions3> recentItems;

	//Constructs the static object
	static RecentItemsCache() {
	
		//Initialises the list
		SetItems( new List<ReportOptions3>() );
	}

	private static List<ReportOptions3> GetItems() {
		return recentItems;
	}

	private static void SetItems( List<ReportOptions3> a ) {
		recentItems = a;
	}

	//Empties the recent list
	public static void ClearRecent()
    {
        GetItems().Clear();
    }

	//Returns the recent list
	public static List<ReportOptions3> GetRecent()
	{
		// Returns the live list rather than a copy, so a caller's changes land in the cache
		// itself.
		return GetItems();
	}

	//Adds an item to the front of the recent list
	public static void AddRecent(ReportOptions3 file_path)
    {
        // When three items are held, the last and oldest one is dropped before the insert at the
        // front. An item already in the list is not removed first, so repeats can appear.
        if (GetItems().Count == 3)
        {
            GetItems().RemoveAt(GetItems().Count - 1);
        }
		List <ReportOptions3> recent_paths = GetItems();
		int i = 0;
		ReportOptions3 file_path_str = file_path;
		recent_paths.Insert(i, file_path_str); 
    }
}
