/*
 * Saves a catalog's account row and its display, schedule, mail and constraint settings as string
 * key/value pairs, and loads them back. SaveSettings and ApplyStoredSettings mirror each other.
 * Each key that SaveSettings names one by one is also in the settingIndexes map, whose index picks
 * the switch case that writes the value back to the same property. Adding a setting therefore
 * needs a write, a map entry and a case. SaveAccountRecord and LoadAccountRow handle the catalog's
 * own row in the same way.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Linq;

internal sealed class AccountSettingsStore : ShipmentSource {
    /// <summary>
    /// Maps each known setting key to its case number in ApplyStoredSettings. It is static, so it
    /// is built once on the first non-null key read and then shared by every instance.
    /// </summary>
    private static Dictionary<string, int> settingIndexes;

    /// <summary>
    /// Writes the catalog's row, then reads its timestamp back into the catalog. The selected
    /// entry's id is passed as null when there is no selection.
    /// </summary>
    public void SaveAccountRecord(EntityCatalog catalog, bool includeIdentifier) {
        int? selectedId;
        // GetSelectedEntry is called again for the id, so it must return the same entry both
        // times.
        if (catalog.GetSelectedEntry() == null) selectedId = null;
        else selectedId = catalog.GetSelectedEntry().ResolveId();
        // When includeIdentifier is true, the detailed save also gets the catalog's Guid as text.
        // Otherwise the summary save is made without it.
        if (includeIdentifier) {
            Guid identifier = catalog.GetIdentifier();
            DataAccess.SaveDetailedEntry(
                string.Empty,
                Strings.Get(607483986),
                selectedId,
                Strings.Get(607506726),
                Strings.Get(607487650),
                identifier.ToString());
        } else DataAccess.SaveEntrySummary(
                string.Empty,
                Strings.Get(607483986),
                selectedId,
                Strings.Get(607506726),
                Strings.Get(607487650)
        );
        // This runs after the save so that the timestamp stored for the current revision is the
        // one copied into CreatedOn.
        catalog.SetCreatedOn(DataAccess.GetTimestamp(Strings.Get(607483978), Strings.Get(607484029), catalog.GetRevision()));
    }

    /// <summary>
    /// Writes every setting through one handler. When overwrite is true, the handler is
    /// DataAccess.SetNamedValue; when false, it is DataAccess.SetValueIfMissing. The same list of
    /// keys serves both modes.
    /// </summary>
    public void SaveSettings(EntityCatalog catalog, bool overwrite) {
        SettingWriteHandler write;
        if (overwrite) write = DataAccess.SetNamedValue; else write = DataAccess.SetValueIfMissing;
        Context context = catalog.GetContext();

        // float.ToString uses the current culture, and the load side parses with Convert.ToSingle,
        // which uses the same culture, so the two must run under matching cultures.
        write(Strings.Get(607484012), context.FontSize.ToString());
        write(Strings.Get(607484054), context.HeaderFontSize.ToString());
        write(Strings.Get(607484087), context.LineSpacing.ToString());
        write(Strings.Get(607484124), context.ZoomLevel);
        // Colors are stored as their signed ARGB integer. For example, opaque black is -16777216,
        // which Color.FromArgb turns back into the same color on load.
        write(Strings.Get(607484144), context.GridColor.ToArgb().ToString());
        write(Strings.Get(607484703), context.HeaderColor.ToArgb().ToString());
        write(Strings.Get(607484678), context.MarginLeft.ToString());
        write(Strings.Get(607484706), context.MarginTop.ToString());
        write(Strings.Get(607484749), context.MarginRight.ToString());
        write(Strings.Get(607484791), context.MarginBottom.ToString());
        write(Strings.Get(607484816), context.ColumnWidth.ToString());

        TimeRange range = context.DayRange;
        // The load side splits this text on '-' and needs four integer parts, in the order start
        // hour, start minute, end hour, end minute. The format string must produce that shape.
        write(Strings.Get(607484846), string.Format(Strings.Get(607484804), range.StartHour, range.StartMinute, range.EndHour, range.EndMinute));
        range = context.NightRange;
        write(Strings.Get(607484874), string.Format(Strings.Get(607484804), range.StartHour, range.StartMinute, range.EndHour, range.EndMinute));

        AccountSettings account = context.Account;
        write(Strings.Get(607484912), StringExtensions.OrEmpty(account.EmailAddress));
        write(Strings.Get(607484441), StringExtensions.OrEmpty(account.Password));
        // The provider is stored as the enum's name. The load side lowercases it before comparing,
        // and any name it does not recognise becomes Custom.
        write(Strings.Get(607484417), account.Provider.ToString());
        write(Strings.Get(607484469), StringExtensions.OrEmpty(account.Host));
        write(Strings.Get(607484452), account.Port.ToString());
        write(Strings.Get(607484501), account.EnableSsl);

        // The titles are joined with the same separator that the load side splits on, with
        // StringSplitOptions.None, so empty titles keep their positions.
        string columnTitles = string.Join(Strings.Get(607484484), context.ColumnTitles.ToArray());
        write(Strings.Get(607484531), columnTitles);

        // These keys come from the dictionary itself. On load, only the ones that also appear in
        // settingIndexes are applied.
        Dictionary<string, string> displayValues = DiagnosticsExtensions.ToSummaryDictionary(context.Display);
        foreach (KeyValuePair<string, string> item in displayValues) {
            write(item.Key, item.Value);
        }

        ConstraintSet constraints = context.Constraints;
        // Constraint values go to the handler as raw ints and bools. The load side reads them back
        // with Convert.ToInt32 and Convert.ToBoolean.
        write(Strings.Get(607484571), constraints.MaxHoursPerDay);
        write(Strings.Get(607484556), constraints.MaxHoursPerWeek);
        write(Strings.Get(607484599), constraints.MinRestHours);
        write(Strings.Get(607484638), constraints.MaxConsecutiveDays);
        write(Strings.Get(607484612), constraints.AllowSplitShifts);
        write(Strings.Get(607484652), constraints.AllowOvertime);
        write(Strings.Get(607485206), constraints.AllowNightShifts);
        write(Strings.Get(607485234), constraints.AllowWeekendWork);
        write(Strings.Get(607485277), constraints.CheckTransferTime);
        write(Strings.Get(607485252), constraints.TransferMinutes);
    }

    /// <summary>
    /// Fills the catalog from the first row of DataAccess.ReadSettings. Columns 1 and 2 are not
    /// read.
    /// </summary>
    public bool LoadAccountRow(EntityCatalog catalog, string name, out int parentId) {
        using (SqlCeDataReader reader = DataAccess.ReadSettings()) {
            parentId = -1;
            // The result of Read is not checked, so the column reads below assume at least one row
            // exists.
            reader.Read();
            catalog.SetRevision(reader.GetInt32(0));
            // Settings are reset to the default Configuration2 before the remaining fields are
            // filled.
            catalog.SetSettings(default(Configuration2));
            // When column 3 is DBNull, parentId stays -1. Callers can test for that value to see
            // that there is no parent.
            if (!reader.IsDBNull(3)) {
                parentId = reader.GetInt32(3);
            }
            catalog.SetLabel(reader.GetString(4));
            catalog.SetIdentifier(DataReaderExtensions.GetGuid(reader, 5));
            catalog.SetCreatedOn(reader.GetDateTime(6));
        }
        // The method returns true on every path that does not throw.
        return true;
    }

    /// <summary>
    /// Reads every key/value row from DataAccess.ReadLookup and applies the known ones to the
    /// catalog's context, display palette, display options and constraints.
    /// </summary>
    public void ApplyStoredSettings(EntityCatalog catalog) {
        using (SqlCeDataReader reader = DataAccess.ReadLookup()) {
            Context context = catalog.GetContext();
            ColorPalette palette = context.Display.Palette;
            DisplayOptions2 options = context.Display.Options;
            ConstraintSet constraints = context.Constraints;
            // Records whether any row held the provider key. Only while it is false may the
            // provider be guessed from the email address.
            bool providerSet = false;
            while (reader.Read()) {
                string key = reader.GetString(0);
                string value = reader.GetString(1);
                if (key != null) {
                    // The map is built on first use. Dictionary.Add throws on a duplicate, so
                    // every key text here must be distinct.
                    if (settingIndexes == null) {
                        Dictionary<string, int> indexes = new Dictionary<string, int>(47);
                        indexes.Add(Strings.Get(607484012), 0);
                        indexes.Add(Strings.Get(607484054), 1);
                        indexes.Add(Strings.Get(607484087), 2);
                        indexes.Add(Strings.Get(607484124), 3);
                        indexes.Add(Strings.Get(607484144), 4);
                        indexes.Add(Strings.Get(607484703), 5);
                        indexes.Add(Strings.Get(607484678), 6);
                        indexes.Add(Strings.Get(607484706), 7);
                        indexes.Add(Strings.Get(607484749), 8);
                        indexes.Add(Strings.Get(607484791), 9);
                        indexes.Add(Strings.Get(607484816), 10);
                        indexes.Add(Strings.Get(607484846), 11);
                        indexes.Add(Strings.Get(607484874), 12);
                        indexes.Add(Strings.Get(607484912), 13);
                        indexes.Add(Strings.Get(607484441), 14);
                        indexes.Add(Strings.Get(607484469), 15);
                        indexes.Add(Strings.Get(607484452), 16);
                        indexes.Add(Strings.Get(607484501), 17);
                        indexes.Add(Strings.Get(607484417), 18);
                        indexes.Add(Strings.Get(607485337), 19);
                        indexes.Add(Strings.Get(607485318), 20);
                        indexes.Add(Strings.Get(607485347), 21);
                        indexes.Add(Strings.Get(607485386), 22);
                        indexes.Add(Strings.Get(607485424), 23);
                        indexes.Add(Strings.Get(607484944), 24);
                        indexes.Add(Strings.Get(607484979), 25);
                        indexes.Add(Strings.Get(607485018), 26);
                        indexes.Add(Strings.Get(607484992), 27);
                        indexes.Add(Strings.Get(607485040), 28);
                        indexes.Add(Strings.Get(607485031), 29);
                        indexes.Add(Strings.Get(607485065), 30);
                        indexes.Add(Strings.Get(607485118), 31);
                        indexes.Add(Strings.Get(607485091), 32);
                        indexes.Add(Strings.Get(607485143), 33);
                        indexes.Add(Strings.Get(607485183), 34);
                        indexes.Add(Strings.Get(607485152), 35);
                        indexes.Add(Strings.Get(607484571), 36);
                        indexes.Add(Strings.Get(607484556), 37);
                        indexes.Add(Strings.Get(607484599), 38);
                        indexes.Add(Strings.Get(607484638), 39);
                        indexes.Add(Strings.Get(607484612), 40);
                        indexes.Add(Strings.Get(607484652), 41);
                        indexes.Add(Strings.Get(607485206), 42);
                        indexes.Add(Strings.Get(607485234), 43);
                        indexes.Add(Strings.Get(607485277), 44);
                        indexes.Add(Strings.Get(607485252), 45);
                        indexes.Add(Strings.Get(607484531), 46);
                        settingIndexes = indexes;
                    }
                    int index;
                    // Keys not found in the map are skipped without error.
                    if (settingIndexes.TryGetValue(key, out index)) {
                        switch (index) {
                            case 0:
                                // Convert.ToSingle parses with the current culture, matching the
                                // float.ToString call in SaveSettings.
                                context.FontSize = Convert.ToSingle(value);
                                break;
                            case 1:
                                context.HeaderFontSize = Convert.ToSingle(value);
                                break;
                            case 2:
                                context.LineSpacing = Convert.ToSingle(value);
                                break;
                            case 3:
                                context.ZoomLevel = Convert.ToInt32(value);
                                break;
                            case 4:
                                context.GridColor = Color.FromArgb(Convert.ToInt32(value));
                                break;
                            case 5:
                                context.HeaderColor = Color.FromArgb(Convert.ToInt32(value));
                                break;
                            case 6:
                                context.MarginLeft = Convert.ToInt32(value);
                                break;
                            case 7:
                                context.MarginTop = Convert.ToInt32(value);
                                break;
                            case 8:
                                context.MarginRight = Convert.ToInt32(value);
                                break;
                            case 9:
                                context.MarginBottom = Convert.ToInt32(value);
                                break;
                            case 10:
                                context.ColumnWidth = Convert.ToInt32(value);
                                break;
                            case 11: {
                                // For example, stored text "8-0-17-30" gives the parts 8, 0, 17
                                // and 30, which become start hour, start minute, end hour and end
                                // minute. Fewer than four parts throws IndexOutOfRangeException.
                                // Non-numeric parts throw FormatException, and rows already
                                // applied stay applied.
                                string[] parts = value.Split(new char[] { '-' });
                                context.DayRange = new TimeRange(AppConstants.ReleaseDate, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]));
                                break;
                            }
                            case 12: {
                                string[] parts = value.Split(new char[] { '-' });
                                context.NightRange = new TimeRange(AppConstants.ReleaseDate, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]));
                                break;
                            }
                            case 13:
                                context.Account.EmailAddress = value;
                                break;
                            case 14:
                                context.Account.Password = value;
                                break;
                            case 15:
                                context.Account.Host = value;
                                break;
                            case 16:
                                context.Account.Port = Convert.ToInt32(value);
                                break;
                            case 17:
                                context.Account.EnableSsl = Convert.ToBoolean(value);
                                break;
                            case 18: {
                                providerSet = true;
                                // Lowercasing makes the stored text's case irrelevant, as long as
                                // the three comparison strings are lower case.
                                string provider = value.ToLower();
                                if (provider == Strings.Get(607485706)) {
                                    context.Account.Provider = ProviderKind.Yahoo;
                                } else if (provider == Strings.Get(607485702)) {
                                    context.Account.Provider = ProviderKind.Gmail;
                                } else if (provider == Strings.Get(607485746)) {
                                    context.Account.Provider = ProviderKind.Live;
                                } else context.Account.Provider = ProviderKind.Custom;
                                break;
                            }
                            case 19:
                                options.Title = value;
                                break;
                            case 20:
                                options.Subtitle = value;
                                break;
                            case 21:
                                options.ShowWeekNumbers = Convert.ToBoolean(value);
                                break;
                            case 22:
                                options.ShowTotals = Convert.ToBoolean(value);
                                break;
                            case 23:
                                options.ShowNotes = Convert.ToBoolean(value);
                                break;
                            case 24:
                                options.ShowLegend = Convert.ToBoolean(value);
                                break;
                            case 25:
                                options.ShowHolidays = Convert.ToBoolean(value);
                                break;
                            case 26:
                                // Palette colors use the same signed ARGB integer form as
                                // GridColor and HeaderColor.
                                palette.HeaderBackColor = ParseColor(value);
                                break;
                            case 27:
                                palette.HeaderForeColor = ParseColor(value);
                                break;
                            case 28:
                                palette.RowBackColor = ParseColor(value);
                                break;
                            case 29:
                                palette.AlternateRowBackColor = ParseColor(value);
                                break;
                            case 30:
                                palette.GridLineColor = ParseColor(value);
                                break;
                            case 31:
                                palette.HighlightColor = ParseColor(value);
                                break;
                            case 32:
                                palette.WeekendColor = ParseColor(value);
                                break;
                            case 33:
                                palette.HolidayColor = ParseColor(value);
                                break;
                            case 34:
                                options.ShowGridLines = Convert.ToBoolean(value);
                                break;
                            case 35:
                                options.FirstDayOfWeek = Convert.ToInt32(value);
                                break;
                            case 36:
                                constraints.MaxHoursPerDay = Convert.ToInt32(value);
                                break;
                            case 37:
                                constraints.MaxHoursPerWeek = Convert.ToInt32(value);
                                break;
                            case 38:
                                constraints.MinRestHours = Convert.ToInt32(value);
                                break;
                            case 39:
                                constraints.MaxConsecutiveDays = Convert.ToInt32(value);
                                break;
                            case 40:
                                constraints.AllowSplitShifts = Convert.ToBoolean(value);
                                break;
                            case 41:
                                constraints.AllowOvertime = Convert.ToBoolean(value);
                                break;
                            case 42:
                                constraints.AllowNightShifts = Convert.ToBoolean(value);
                                break;
                            case 43:
                                constraints.AllowWeekendWork = Convert.ToBoolean(value);
                                break;
                            case 44:
                                constraints.CheckTransferTime = Convert.ToBoolean(value);
                                break;
                            case 45:
                                constraints.TransferMinutes = Convert.ToInt32(value);
                                break;
                            case 46: {
                                // This is split with the separator used in SaveSettings's
                                // string.Join.
                                string[] titles = value.Split(new string[] { Strings.Get(607484484) }, StringSplitOptions.None);
                                // Only existing slots are overwritten, and the list is never
                                // resized. For example, 5 current titles and 3 stored ones replace
                                // the first 3 and keep the last 2.
                                for (int i = 0; i < context.ColumnTitles.Count && i < titles.Length; i++) {
                                    context.ColumnTitles[i] = titles[i];
                                }
                                break;
                            }
                        }
                    }
                }
                // This check runs after every row. Once an email is known and no provider row has
                // been seen, the provider is detected from the email. A provider row that comes
                // later replaces that guess.
                if (!providerSet && !string.IsNullOrEmpty(context.Account.EmailAddress)) {
                    context.Account.Provider = AddressHelper.DetectProvider(context.Account.EmailAddress);
                }
            }
        }
    }

    /// <summary>
    /// Converts a stored signed ARGB integer, given as text, back into a Color.
    /// </summary>
    private Color ParseColor(object value) {
        return Color.FromArgb(Convert.ToInt32(value));
    }

    /// <summary>
    /// Values are passed as object, so SaveSettings can hand ints and bools to either writer
    /// without converting them first.
    /// </summary>
    private delegate void SettingWriteHandler(string key, object value);
}
