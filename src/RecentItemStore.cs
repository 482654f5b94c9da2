/*
 * Keeps up to three recent items in a shared static list, newest first.
 */
using System.Collections.Generic;

internal static class RecentItemStore {
   static RecentItemStore() {
      RecentItemStore.SetItems(new List<RecentItem>());
   }

   private static List<RecentItem> GetItems() {
      return RecentItemStore.items;
   }

   private static void SetItems(List<RecentItem> list) {
      RecentItemStore.items = list;
   }

   public static void ClearItems() {
      RecentItemStore.GetItems().Clear();
   }

   public static List<RecentItem> GetItemList() {
      // Returns the live list, so changes made by callers affect the store.
      return RecentItemStore.GetItems();
   }

   public static void AddRecent(RecentItem item) {
      // Adding to a full list drops the oldest: [A, B, C] plus D gives [D, A, B]; duplicates are
      // not checked.
      if (RecentItemStore.GetItems().Count == 3) RecentItemStore.GetItems().RemoveAt(RecentItemStore.GetItems().Count - 1);
      RecentItemStore.GetItems().Insert(0, item);
   }

   private static List<RecentItem> items;
}
