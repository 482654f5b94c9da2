/*
 * Provides a tabbed editor where each list shows one kind of configuration object and lets the
 * user delete entries after confirming what the deletion affects. The constructor sets up each
 * list's columns and source type. InitializeComponent wires _StudentList_Import as the shared
 * loader and _HasPFTBox_Selected as the shared deletion handler for all six record lists. On load,
 * the loader picks the configuration collection by source type and builds one row per item. On
 * deletion, the handler runs checks for the entry's type, then either marks the event dirty and
 * attaches nothing, or attaches a task object built from the entry and the configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

#pragma warning disable
[Mapping(DiagnosticLevel.Error, "WIZ0002")]
internal sealed partial class ConfigurationForm : ValidatedUserControl {
    public ConfigurationForm() {
        InitializeComponent();
        // The OK button becomes the window's cancel button, and the cancel and help buttons are
        // hidden, so OK is the only one of the three left visible.
        GetWindow().CancelButton = GetOkButton();
        AutoSize = false;
        GetCancelButton().Visible = GetHelpButton().Visible = false;
        GetWindow().HelpButton = false;
        GetWindow().SetFixedSize(true);

        // Column counts follow the subitems the loader builds for each source type: four for
        // TimeBlock (name, id, row, shift range), three for ColoredSlot, PriorityItem and
        // ListEntry, and two for LabelStyle and Account. Headers given no Width keep the
        // ColumnHeader default.
        _ActivityList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 123 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 77 },
            new ColumnHeader { Text = FormatMessage("PFTTakenColumn", new string[0]), Width = 77 },
            new ColumnHeader { Text = FormatMessage("CohortColumn", new string[0]), Width = 89 }
        }, typeof(TimeBlock), FormatMessage("StudentImportTabTitle", new string[0]), GetToolTip2());
        _StationList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 177 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 68 },
            new ColumnHeader { Text = FormatMessage("IsDefenseColumn", new string[0]), Width = 69 }
        }, typeof(ColoredSlot), FormatMessage("GroupImportTabTitle", new string[0]), GetToolTip2());
        _ZeroList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 185 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 75 },
            new ColumnHeader { Text = FormatMessage("PFTTakenColumn", new string[0]) }
        }, typeof(PriorityItem), FormatMessage("InstructorImportTabTitle", new string[0]), GetToolTip2());
        _CasList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 205 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 75 },
            new ColumnHeader { Text = FormatMessage("OwnerColumn", new string[0]) }
        }, typeof(ListEntry), FormatMessage("CasEventImportTabTitle", new string[0]), GetToolTip2());
        _InstructorList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 220 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 75 }
        }, typeof(LabelStyle), FormatMessage("ZeroImportTabTitle", new string[0]), GetToolTip2());
        // The page list is filled straight from the configuration rather than through the shared
        // loader, and its pages are written back in OnWindowClosing.
        _TeamList.LoadPages(GetConfiguration());
        _StudentList.ConfigureColumns(new[] {
            new ColumnHeader { Text = FormatMessage("NameColumn", new string[0]), Width = 225 },
            new ColumnHeader { Text = FormatMessage("IdColumn", new string[0]), Width = 75 }
        }, typeof(Account), FormatMessage("StationSetImportTabTitle", new string[0]), GetToolTip2());
        // Whenever the activity list reports a change, the instructor list is reloaded.
        _ActivityList.AddChangedHandler((sender, e) => _InstructorList.ReloadItems());

        // disable certain tabs
        if(AppState.GetIsActive()) {
            // While AppState reports active, only the activity and station tabs stay visible. The
            // other five pages are removed, but their lists remain configured.
            _TabControl.TabPages.Remove(_ZeroTab);
            _TabControl.TabPages.Remove(_CasTab);
            _TabControl.TabPages.Remove(_InstructorTab);
            _TabControl.TabPages.Remove(_GroupTab);
            _TabControl.TabPages.Remove(_StudentTab);
        }
    }

    /// <summary>
    /// Saves the page list's edits when the window closes. Nothing else is stored here, and the
    /// closing is never cancelled.
    /// </summary>
    protected override void OnWindowClosing(FormClosingEventArgs e) {
        _TeamList.SavePages();
    }

    /// <summary>
    /// Builds the rows for whichever record list asks. Each list passes its own source type, and
    /// the method hands the finished rows back through e.SetItems.
    /// </summary>
    private void _StudentList_Import(object sender, ListItemsEventArgs e) {
        List<TextPair> items = new List<TextPair>();
        List<ListViewItem> rows = new List<ListViewItem>();
        // A source type matching none of these branches leaves items empty, so the list receives
        // an empty row set.
        if(e.GetSourceType() == typeof(TimeBlock)) {
            // Only time blocks are sorted, by primary text. The other collections keep the
            // configuration's order.
            items.AddRange(GetConfiguration().GetTimeBlocks().OrderBy(b => b.GetPrimaryText()));
        } else if(e.GetSourceType() == typeof(ColoredSlot)) {
            items.AddRange(GetConfiguration().GetSlots());
        } else if(e.GetSourceType() == typeof(PriorityItem)) {
            items.AddRange(GetConfiguration().GetPriorityItems());
        } else if(e.GetSourceType() == typeof(ListEntry)) {
            items.AddRange(GetConfiguration().GetListEntries());
        } else if(e.GetSourceType() == typeof(LabelStyle)) {
            items.AddRange(GetConfiguration().GetLabelStyles());
        } else if(e.GetSourceType() == typeof(Account)) {
            items.AddRange(GetConfiguration().GetAccounts());
        }

        foreach(TextPair item in items) {
            List<string> subitems = new List<string>();
            // Every row starts with primary and secondary text. Later subitems depend on the
            // item's runtime type, and LabelStyle and Account rows stop at these two.
            subitems.AddRange(new[] { item.GetPrimaryText(), item.GetSecondaryText() });
            if(item is TimeBlock) {
                subitems.Add((item as TimeBlock).GetRow().ToString());
                subitems.Add((item as TimeBlock).GetShift().FormatRange());
            } else if(item is ColoredSlot) {
                subitems.Add((item as ColoredSlot).GetWeight().ToString());
            } else if(item is PriorityItem) {
                subitems.Add((item as PriorityItem).GetPriority().ToString());
            } else if(item is ListEntry) {
                // The active flag is shown as one of two message texts rather than as true or
                // false.
                subitems.Add((item as ListEntry).IsActive() ? MessageTexts.MessageTextFive : MessageTexts.MessageTextSix);
            }
            ListViewItem lvi = new ListViewItem(subitems.ToArray());
            // The row keeps its source object in Tag, so later code can reach the item from the
            // selected row.
            lvi.Tag = item;
            rows.Add(lvi);
        }
        e.SetItems(rows);
    }

    /// <summary>
    /// Decides whether the deleted entry may go, by its type. Setting the event dirty records a
    /// refusal. Each later step runs only while the event is not dirty, so a cancel ends the
    /// sequence and SetBinding is never reached.
    /// </summary>
    private void _HasPFTBox_Selected(object sender, ViewStateEventArgs e) {
        if(e.GetHost() is TimeBlock) {
            TimeBlock selected = (e.GetHost() as TimeBlock);
            // The references come as a DataTable. The picker is shown only when at least one row
            // exists, and cancelling it stops the deletion.
            DataTable references = ServiceLocator.GetService().Resolve<ReportBase>().GetReferences(selected, GetConfiguration());
            if(references.Rows.Count > 0) {
                using(ContactPickerForm picker = new ContactPickerForm(selected, references)) {
                    if(picker.ShowWindowDialog() == DialogResult.Cancel) {
                        e.SetDirty(true);
                    }
                }
            }
            // A time block listed in any slot's blocked or allowed items needs an explicit Yes to
            // go on. Any other answer cancels.
            if(!e.IsDirty()) {
                if(GetConfiguration().GetSlots().Any(slot => slot.GetBlockedItems().Contains(selected) || slot.GetAllowedItems().Contains(selected))
                    && MessageDialogs.ConfirmWarning("ImportTimeBlockConflict", new string[0]) != DialogResult.Yes) {
                    e.SetDirty(true);
                }
            }
            if(!e.IsDirty()) {
                // Runs only when the picker was skipped or accepted and the slot check passed or
                // was confirmed.
                e.SetBinding(new RemoveRowsTask(selected, GetConfiguration()));
            }
        } else if(e.GetHost() is ColoredSlot) {
            ColoredSlot selected = (e.GetHost() as ColoredSlot);
            ColoredSlot replacement = null;
            // The configuration's default slot can never be removed. The user gets a warning, and
            // no further checks run.
            if(selected == GetConfiguration().GetDefaultSlot()) {
                MessageDialogs.ShowWarningFormatted("ImportGroupConflict", new string[0]);
                e.SetDirty(true);
            } else {
                // Time blocks whose conflicts or items include this slot need an explicit Yes to
                // go on.
                if(GetConfiguration().GetTimeBlocks().Any(block => block.GetConflicts().Contains(selected) || block.GetItems().Contains(selected))
                    && MessageDialogs.ConfirmWarning("ImportDefenseGroupConflict", new string[0]) != DialogResult.Yes) {
                    e.SetDirty(true);
                }
                if(!e.IsDirty()) {
                    // replacement stays null unless some report filter's kind is this slot. In
                    // that case the user must choose one in the picker, and cancelling it stops
                    // the deletion.
                    if(GetConfiguration().GetReportFilters().Any(filter => filter.GetKind() == selected)) {
                        using(ContactPickerForm picker = new ContactPickerForm(selected)) {
                            if(picker.ShowWindowDialog() == DialogResult.Cancel) {
                                e.SetDirty(true);
                            } else {
                                replacement = picker.GetSelectedAccount();
                            }
                        }
                    }
                }
            }
            if(!e.IsDirty()) {
                e.SetBinding(new ReferenceRemovalTask(selected, replacement, GetConfiguration()));
            }
        } else if(e.GetHost() is PriorityItem) {
            // The remaining four types have no data checks. A single OK/Cancel prompt decides, and
            // only OK attaches the task.
            if(MessageDialogs.ShowWithButtons("ImportInstructorConflict", MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK) {
                PriorityItem selected = (e.GetHost() as PriorityItem);
                e.SetBinding(new SyncJob(selected, GetConfiguration()));
            } else {
                e.SetDirty(true);
            }
        } else if(e.GetHost() is ListEntry) {
            if(MessageDialogs.ShowWithButtons("ImportCasEventConflict", MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK) {
                ListEntry selected = (e.GetHost() as ListEntry);
                e.SetBinding(new AddRowTask(selected, GetConfiguration()));
            } else {
                e.SetDirty(true);
            }
        } else if(e.GetHost() is LabelStyle) {
            if(MessageDialogs.ShowWithButtons("ImportPftEventConflict", MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK) {
                LabelStyle selected = (e.GetHost() as LabelStyle);
                e.SetBinding(new DetachHandlerTask(selected, GetConfiguration()));
            } else {
                e.SetDirty(true);
            }
        } else if(e.GetHost() is Account) {
            if(MessageDialogs.ShowWithButtons("ImportStationsConflict", MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK) {
                Account selected = (e.GetHost() as Account);
                e.SetBinding(new FilteredAssignmentCommand(selected, GetConfiguration()));
            } else {
                e.SetDirty(true);
            }
        }
    }
}
