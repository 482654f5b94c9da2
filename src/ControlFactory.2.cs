/*
 * Builds a settings control chosen from a DisplayOptions value, and regenerates the formatted
 * messages carried by each registered DisplayOptions.
 */
using System.Windows.Forms;

internal static class ControlFactory {
   public static void RefreshValues() {
      // Each entry's three messages are rebuilt from values read off that same entry.
      foreach (DisplayOptions options in Registry.GetTypeInfoMap().Values) {
         options.xv(MessageFormatter.FormatFallbackMessage(options.xo()));
         options.xx(MessageFormatter.FormatAlternateFallbackMessage(options.xs()));
         options.xz(MessageFormatter.FormatAlternateFallbackMessage(options.xq()));
      }
   }

   public static Control CreateControl(Context context, DisplayOptions options, EntityCatalog catalog, bool readOnly) {
      // The xm value picks the control; any value other than the three tested falls through to
      // ScheduleSettingsPanel, and only the first two controls receive the catalog.
      if (options.xm() == hn.AssignContractedEmployee) {
         return new SelectionEditor(context, options, catalog, readOnly);
      } else if (options.xm() == hn.AssignLeaveReportedSick) {
         return new ItemListControl2(context, options, catalog, readOnly);
      } else if (options.xm() == hn.AssignAirportCheckIn) {
         return new CacheSettingsControl(context, options, readOnly);
      } else {
         return new ScheduleSettingsPanel(context, options, readOnly);
      }
   }
}
