/*
 * Shows one employee's schedule as a grid: one column per day record and one or more rows per
 * schedule entry, with each cell bound to the tracked item found for that entry and day. Below the
 * grid, a list shows the session's active bindings. HandleFormatChanged builds the grid and the
 * running pay totals. HandleTeamsListUpdated fills the list. The menu, double-click and lock
 * handlers queue commands on the controller's DeletionQueue and then rebuild through
 * RefreshAfterChange. SetController must be called before anything that reaches GetSession,
 * because every session, model and queue lookup goes through the stored controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

internal sealed class ResultsGridControl : UserControl, IRecordEditor {
    #region Declarations

    private IContainer components;
    private Label labTotalDiff;
    private Label labTotal;
    private DataGridView grdData;
    private Label labNoTeams;
    private ListBox lstData;
    private Label label2;
    private Label labDiff;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem miEdit;
    private ToolStripMenuItem miEditTeam;
    private ToolStripMenuItem miDelete;
    private PictureBox picLocked;
    private CheckBox chkLockWeeks;
    private ImageList imgLock;

    /// <summary>
    /// Set by the first full build in HandleFormatChanged. Nothing in this class clears it, so
    /// later calls only restyle the existing cells and recompute the totals, keeping the existing
    /// row and column layout.
    /// </summary>
    private bool isPopulating = false;

    private EmployeePropertiesForm controller;

    #endregion

    #region Constructor/Cleanup

    public ResultsGridControl() {
        InitializeComponent();

        // Image index 0 is the locked bitmap and index 1 the unlocked one; ApplyRefresh and
        // chkLockWeeks_CheckedChanged pick images by this order.
        imgLock = new ImageList();
        imgLock.Images.Add(Resources2.LoadBitmap01());
        imgLock.Images.Add(Resources2.LoadBitmap48());

        // This handler is added after the one wired in InitializeComponent, so on each toggle the
        // lock command is queued before the controller is notified.
        chkLockWeeks.CheckedChanged += delegate { 
            GetController().NotifyChange(ChangeKind.ResultsUpdated, ChangeFlags.None); 
        };
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.labTotal = new System.Windows.Forms.Label();
        this.labNoTeams = new System.Windows.Forms.Label();
        this.grdData = new System.Windows.Forms.DataGridView();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
        this.miEditTeam = new System.Windows.Forms.ToolStripMenuItem();
        this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.label2 = new System.Windows.Forms.Label();
        this.lstData = new System.Windows.Forms.ListBox();
        this.labDiff = new System.Windows.Forms.Label();
        this.labTotalDiff = new System.Windows.Forms.Label();
        this.picLocked = new System.Windows.Forms.PictureBox();
        this.chkLockWeeks = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
        this.contextMenuStrip1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.picLocked)).BeginInit();
        this.SuspendLayout();
        // 
        // labTotal
        // 
        this.labTotal.AutoSize = true;
        this.labTotal.Location = new System.Drawing.Point(481, 16);
        this.labTotal.Name = "labTotal";
        this.labTotal.Size = new System.Drawing.Size(0, 13);
        this.labTotal.TabIndex = 36;
        // 
        // labNoTeams
        // 
        this.labNoTeams.AutoSize = true;
        this.labNoTeams.Location = new System.Drawing.Point(318, 16);
        this.labNoTeams.Name = "labNoTeams";
        this.labNoTeams.Size = new System.Drawing.Size(146, 13);
        this.labNoTeams.TabIndex = 35;
        this.labNoTeams.Text = "0 teams in selected range";
        // 
        // grdData
        // 
        this.grdData.AllowDrop = true;
        this.grdData.AllowUserToAddRows = false;
        this.grdData.AllowUserToDeleteRows = false;
        this.grdData.AllowUserToResizeColumns = false;
        this.grdData.AllowUserToResizeRows = false;
        this.grdData.BackgroundColor = System.Drawing.Color.White;
        this.grdData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grdData.ContextMenuStrip = this.contextMenuStrip1;
        this.grdData.Location = new System.Drawing.Point(47, 43);
        this.grdData.Name = "grdData";
        this.grdData.ReadOnly = true;
        this.grdData.RowHeadersVisible = false;
        this.grdData.Size = new System.Drawing.Size(803, 323);
        this.grdData.TabIndex = 34;
        this.grdData.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(delegate(object sender, DataGridViewCellMouseEventArgs e) {
            if (grdData.SelectedCells.Count == 1 && grdData.SelectedCells[0] is DataCell) {
                DataCell clickedCell = grdData.SelectedCells[0] as DataCell;
                if (clickedCell.IsPlaceholder()) {
                    return;
                }
                if (clickedCell.GetItem() != null && !clickedCell.IsForeign()) {
                    if (clickedCell.GetItem().ContainsChild(GetSession())) {
                        miEditTeam_Click(null, null);
                        return;
                    }
                    miEdit_Click(null, null);
                }
            }
        });
        this.grdData.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(delegate(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0) {
                int minRow = 10000;
                int maxRow = -1;
                int minColumn = 10000;
                int maxColumn = -1;
                if (grdData.SelectedCells.Count > 0) {
                    foreach (DataGridViewCell selectedCell in grdData.SelectedCells) {
                        if (selectedCell.ColumnIndex < minColumn) {
                            minColumn = selectedCell.ColumnIndex;
                        }
                        if (selectedCell.ColumnIndex > maxColumn) {
                            maxColumn = selectedCell.ColumnIndex;
                        }
                        if (selectedCell.RowIndex < minRow) {
                            minRow = selectedCell.RowIndex;
                        }
                        if (selectedCell.RowIndex > maxRow) {
                            maxRow = selectedCell.RowIndex;
                        }
                    }
                    if (e.ColumnIndex < minColumn || e.ColumnIndex > maxColumn || e.RowIndex < minRow || e.RowIndex > maxRow) {
                        grdData.ClearSelection();
                    }
                }
                if (grdData.Rows.Count > 0) {
                    grdData.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
                }
            }
        });
        this.grdData.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdData_CellPainting);
        this.grdData.SelectionChanged += new System.EventHandler(this.UpdatePayLabel_SelectedCells_Changed);
        // 
        // contextMenuStrip1
        // 
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.miEdit,
        this.miEditTeam,
        this.miDelete});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(228, 70);
        this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(delegate(object sender, CancelEventArgs e) {
            bool canDelete = false;
            foreach (object selectedCell in grdData.SelectedCells) {
                DataCell dataCell = selectedCell as DataCell;
                if (dataCell == null || (dataCell.GetItem() == null || !dataCell.GetItem().ContainsChild(GetSession())))
                    continue;
                canDelete = true;
                break;
            }
            miDelete.Enabled = canDelete;
            if (grdData.SelectedCells.Count != 1) {
                miEditTeam.Enabled = miEdit.Enabled = false;
                return;
            }
            DataCell singleCell = grdData.SelectedCells[0] as DataCell;
            bool editable = singleCell != null && singleCell.GetItem() != null && !singleCell.IsPlaceholder() && !singleCell.IsForeign();
            miEditTeam.Enabled = editable && singleCell.GetItem().ContainsChild(GetSession());
            miEdit.Enabled = editable && !singleCell.GetItem().ContainsChild(GetSession());
        });
        // 
        // miEdit
        // 
        this.miEdit.Name = "miEdit";
        this.miEdit.ShortcutKeyDisplayString = string.Empty;
        this.miEdit.ShortcutKeys = System.Windows.Forms.Keys.Insert;
        this.miEdit.Size = new System.Drawing.Size(227, 22);
        this.miEdit.Text = "Add Earning(s)";
        this.miEdit.Click += new System.EventHandler(this.miEdit_Click);
        // 
        // miEditTeam
        // 
        this.miEditTeam.Name = "miEditTeam";
        this.miEditTeam.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
        this.miEditTeam.Size = new System.Drawing.Size(227, 22);
        this.miEditTeam.Text = "Edit More &Details";
        this.miEditTeam.Click += new System.EventHandler(this.miEditTeam_Click);
        // 
        // miDelete
        // 
        this.miDelete.Name = "miDelete";
        this.miDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
        this.miDelete.Size = new System.Drawing.Size(227, 22);
        this.miDelete.Text = "Remove This Earning";
        this.miDelete.Click += new System.EventHandler(delegate(object sender, EventArgs e) {
            bool removedAny = false;
            foreach (DataGridViewCell selectedCell in grdData.SelectedCells) {
                if (!(selectedCell is DataCell))
                    continue;
                DataCell dataCell = selectedCell as DataCell;
                TrackedItem item = dataCell.GetItem();
                if (item != null && item.ContainsChild(GetSession()) && !dataCell.IsForeign()) {
                    if (dataCell.IsLinked()) {
                        if (GetSession().GetConflicts().GetRange(item).IsOnDayOf(item.Source())) {
                            continue;
                        }
                    }
                    if (!item.IsSelected()) {
                        removedAny = true;
                        ChangeRequest request = new ChangeRequest(item, GetSession());
                        GetController().DeletionQueue().Enqueue(request);
                    }
                    else MessageDialogs.ShowFormattedWarning(Strings.Get(607511575), new string[0]);
                }
            }
            if (removedAny) {
                RefreshAfterChange(false);
            }
        });
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.ForeColor = System.Drawing.Color.RoyalBlue;
        this.label2.Location = new System.Drawing.Point(44, 381);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(70, 13);
        this.label2.TabIndex = 33;
        this.label2.Text = "Intersections";
        // 
        // lstData
        // 
        this.lstData.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        this.lstData.Enabled = false;
        this.lstData.FormattingEnabled = true;
        this.lstData.Location = new System.Drawing.Point(47, 397);
        this.lstData.Name = "lstData";
        this.lstData.Size = new System.Drawing.Size(803, 121);
        this.lstData.TabIndex = 32;
        this.lstData.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstData_DrawItem);
        // 
        // labDiff
        // 
        this.labDiff.AutoSize = true;
        this.labDiff.Location = new System.Drawing.Point(163, 16);
        this.labDiff.Name = "labDiff";
        this.labDiff.Size = new System.Drawing.Size(35, 13);
        this.labDiff.TabIndex = 30;
        this.labDiff.Text = "label1";
        // 
        // labTotalDiff
        // 
        this.labTotalDiff.AutoSize = true;
        this.labTotalDiff.Location = new System.Drawing.Point(44, 16);
        this.labTotalDiff.Name = "labTotalDiff";
        this.labTotalDiff.Size = new System.Drawing.Size(113, 13);
        this.labTotalDiff.TabIndex = 31;
        this.labTotalDiff.Text = "Total pay discrepancy:";
        // 
        // picLocked
        // 
        this.picLocked.Location = new System.Drawing.Point(829, 15);
        this.picLocked.Name = "picLocked";
        this.picLocked.Size = new System.Drawing.Size(16, 16);
        this.picLocked.TabIndex = 39;
        this.picLocked.TabStop = false;
        // 
        // chkLockWeeks
        // 
        this.chkLockWeeks.AutoSize = true;
        this.chkLockWeeks.Location = new System.Drawing.Point(761, 15);
        this.chkLockWeeks.Name = "chkLockWeeks";
        this.chkLockWeeks.Size = new System.Drawing.Size(62, 17);
        this.chkLockWeeks.TabIndex = 38;
        this.chkLockWeeks.Text = "Locked";
        this.chkLockWeeks.UseVisualStyleBackColor = true;
        this.chkLockWeeks.CheckedChanged += new System.EventHandler(this.chkLockWeeks_CheckedChanged);
        // 
        // Intersections
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.picLocked);
        this.Controls.Add(this.chkLockWeeks);
        this.Controls.Add(this.grdData);
        this.Controls.Add(this.labNoTeams);
        this.Controls.Add(this.labDiff);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.lstData);
        this.Controls.Add(this.labTotal);
        this.Controls.Add(this.labTotalDiff);
        this.Name = "Intersections";
        this.Size = new System.Drawing.Size(865, 521);
        ((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
        this.contextMenuStrip1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.picLocked)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    #region IRecordEditor Members
    /// <summary>
    /// Returns null until SetController runs, and every other accessor here dereferences it.
    /// </summary>
    public EmployeePropertiesForm GetController() {
        return controller;
    }

    public void SetController(EmployeePropertiesForm value) {
         controller = value;
    }

    public StaffRoster GetSession() {
        return GetController().CurrentEmployee();
    }

    public Folder GetReportModel() {
        return GetController().Owner();
    }

    public void RequestRefresh() {
        ApplyRefresh(ChangeFlags.FullUpdate | ChangeFlags.TeamsListUpdated);
    }

    /// <summary>
    /// Flags are tested independently, so both sections can run. The lock checkbox and image are
    /// synced on every call, whatever the flags are.
    /// </summary>
    public void ApplyRefresh(ChangeFlags updateReason) {
        if ((updateReason & ChangeFlags.TeamsListUpdated) > 0) {
            HandleTeamsListUpdated();
        }
        if ((updateReason & ChangeFlags.FullUpdate) > 0) {
            HandleFormatChanged();
            grdData.ClearSelection();
        }
        // Assigning Checked raises CheckedChanged only when the value actually changes, which runs
        // both lock handlers.
        this.chkLockWeeks.Checked = GetSession().GetIsLocked();
        this.picLocked.Image = imgLock.Images[GetSession().GetIsLocked() ? 0 : 1];
    }

    public bool TryValidate(Control ownerControl, out string claimedControl) {
        claimedControl = string.Empty;
        return claimedControl == string.Empty;
    }

    public void ShowMessage(string message) {
        MessageDialogs.ShowWarningMessage(message);
    }

    public void ClearState() {}

    #endregion

    #region Misc
    /// <summary>
    /// Lists only active bindings and refreshes each one before reading it. A resolved binding gets
    /// the Strings.Get(607465697) suffix, and lstData_DrawItem relies on that suffix to colour the
    /// line green.
    /// </summary>
    private void HandleTeamsListUpdated() {
        lstData.BeginUpdate();
        lstData.Items.Clear();
        List<Binding> fmtDifferences = MainForm.GetInstance().FilterRosterItems(GetSession());
        foreach (Binding fmtDiff in fmtDifferences) {
            if (!fmtDiff.IsActive()) {
                continue;
            }
            fmtDiff.Refresh();
            string fmtMessage = fmtDiff.GetDescription();
            if (fmtDiff.IsResolved()) {
                fmtMessage += Strings.Get(607465697);
            }
            else fmtMessage = fmtMessage + " (" + fmtDiff.GetDetail();
            lstData.Items.Add(fmtMessage);
        }
        lstData.EndUpdate();
    }

    /// <summary>
    /// The full build creates one first column of entry names and then one column per day record,
    /// in Records() order. CalculatePayTotalAndFormatDiffs depends on that order when it maps
    /// column c to Records()[c - 1].
    /// </summary>
    private void HandleFormatChanged() {
        float totalPay = 0;
        int defaultColumn, c;
        bool hasOpenTimes;
        int rowNum, counter;
        DataGridViewCell cell;
        DataCell tmpShift;
        Predicate<TrackedItem>
            findFmtDiff;
        ColumnSet storedData = new ColumnSet();
        if (isPopulating) {
            CalculatePayTotalAndFormatDiffs(out totalPay);
            labDiff.Text = string.Format(Strings.Get(607466262), totalPay);
            UpdatePayLabel_SelectedCells_Changed(null, null);
            return;
        }
        isPopulating = true;
        totalPay = 0;
        defaultColumn = 1;
        grdData.Columns.Clear();
        grdData.Rows.Clear();
        storedData.Columns = new List<ScheduleEntry>(GetReportModel().Navigator().GetScheduleEntries());
        grdData.Columns.Add(Strings.Get(607484168), Strings.Get(607466289));
        grdData.Columns[0].Width = 130;
        counter = 0;
        findFmtDiff = null;
        ColumnMatcher fmtFormatter = new ColumnMatcher();
        fmtFormatter.Columns = storedData;
        fmtFormatter.ColumnIndex = 0;
        // An entry gets two rows when any day has a pending entry with that theme, and one row
        // otherwise. For example, three entries where only the second has a pending match give
        // rows 1 + 2 + 1 = 4.
        while (fmtFormatter.ColumnIndex < storedData.Columns.Count) {
            hasOpenTimes = false;
            foreach(DayRecord row in GetReportModel().Records()) {
                List<TrackedItem> nks = row.GetPendingEntries();
                if (findFmtDiff == null) {
                    // The predicate is built once but reads fmtFormatter.ColumnIndex on each call,
                    // so it always tests the entry currently being laid out.
                    findFmtDiff = new Predicate<TrackedItem>(fmtFormatter.Matches);
                }
                if (nks.Find(findFmtDiff) != null) {
                    hasOpenTimes = true;
                    break;
                }
            }
            for(rowNum = hasOpenTimes ? 2 : 1, c = 0; c < rowNum; c++) {
                grdData.Rows.Add();
                cell = grdData.Rows[counter].Cells[0];
                // In a two-row pair, the first row is the group lead: its label gets the
                // Strings.Get(607479145) suffix and its tag is flagged. Paired rows are 20 high
                // and single rows 40.
                if (c == 0 && rowNum == 2) {
                    cell.Value = storedData.Columns[fmtFormatter.ColumnIndex].GetName() + Strings.Get(607479145);
                }
                else cell.Value = storedData.Columns[fmtFormatter.ColumnIndex].GetName();
                cell.Style.BackColor = storedData.Columns[fmtFormatter.ColumnIndex].GetHighlightColor();
                cell.Style.ForeColor = Color.Black;
                grdData.Rows[counter].Height = hasOpenTimes ? 20 : 40;
                CellTag cellTag = new CellTag();
                cellTag.SetDimension(storedData.Columns[fmtFormatter.ColumnIndex]);
                cellTag.SetGroupLead(rowNum == 2 && c == 0);
                cell.Tag = cellTag;
                counter++;
            }
            fmtFormatter.ColumnIndex++;
        }
        grdData.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
        foreach(DayRecord row in GetReportModel().Records()) {
            DateFormat dateFormat = row.GetGroup().IsLoaded() ? DateFormat.MidnightDST : DateFormat.Midnight;
            string raDate = DateTimeExtensions.ToFormattedDate(row.GetDate(), dateFormat);
            ReportColumn dayColumn = new ReportColumn();
            dayColumn.Name = row.GetDisplayDate();
            dayColumn.HeaderText = raDate;
            grdData.Columns.Add(dayColumn);
            grdData.Columns[defaultColumn].Width = 95;
            grdData.Columns[defaultColumn].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grdData.Columns[defaultColumn].SortMode = DataGridViewColumnSortMode.NotSortable;
            for(c = 0; c < grdData.Rows.Count; c++) {
                Func<TrackedItem, bool> shiftOnRowMatchesFormat = null;
                Func<TrackedItem, bool> shiftOnRowHasSameFormat = null;
                CellMatcher storedData2 = new CellMatcher();
                storedData2.Columns = storedData;
                storedData2.Cell = (CellTag) grdData.Rows[c].Cells[0].Tag;
                // The cast expects the ReportColumn added above to supply DataCell cells.
                tmpShift = (DataCell) grdData.Rows[c].Cells[defaultColumn];
                // Group-lead rows take the first pending entry with the row's theme and are marked
                // linked. Such a cell is foreign when that item's source belongs to a different
                // group than the day. Other rows search the day's regular entries.
                if (storedData2.Cell.IsGroupLead()) {
                    tmpShift.SetItem(row.GetPendingEntries().FirstOrDefault(shiftOnRowHasSameFormat ?? (shiftOnRowHasSameFormat = new Func<TrackedItem, bool>(storedData2.MatchesLinkedDimension))));
                    tmpShift.SetLinked(true);
                    tmpShift.SetForeign((tmpShift.GetItem() != null) && (tmpShift.GetItem().Source().GetGroup() != row.GetGroup()));
                }
                else tmpShift.SetItem(row.GetEntries().FirstOrDefault(shiftOnRowMatchesFormat ?? (shiftOnRowMatchesFormat = new Func<TrackedItem, bool>(storedData2.MatchesDimension))));
                if (tmpShift.GetItem() != null) tmpShift.ApplyStyle(GetSession().GetEmployee().ResolveStyle(tmpShift.GetItem().Style()));
                tmpShift.SetDay(row);
                tmpShift.SetOwner(this);
                tmpShift.UpdateDisplay();
            }
            // The day's total is summed into totalPay after the cells are filled, and the label
            // shows the sum over all days.
            totalPay += GetSession().GetConflicts().GetDayTotal(row);
            defaultColumn++;
        }
        labDiff.Text = DisplayFormatter.Format(totalPay) + Strings.Get(607466272);
        UpdatePayLabel_SelectedCells_Changed(null, null);
    }

    /// <summary>
    /// Restyles and redraws every day cell in place, skipping column 0, and re-sums the per-day
    /// totals without adding or removing rows or columns.
    /// </summary>
    private void CalculatePayTotalAndFormatDiffs(out float totalPay) {
        totalPay = 0F;
        for(int c = 1; c < grdData.ColumnCount; c++) {
            for(int r = 0; r < grdData.RowCount; r++) {
                DataCell shift = (DataCell) grdData.Rows[r].Cells[c];
                if (shift.GetItem() != null) {
                    shift.ApplyStyle(GetSession().GetEmployee().ResolveStyle(shift.GetItem().Style()));
                }
                shift.UpdateDisplay();
            }
            totalPay += GetSession().GetConflicts().GetDayTotal(GetReportModel().Records()[c - 1]);
        }
    }

    /// <summary>
    /// Sums range hours minus theme hours over the distinct selected items that belong to the
    /// session. For example, two items with ranges of 9 h and 7 h against 8 h themes give +1 and
    /// -1, so 0. The suffix switches to its plural form when more than one item is counted, and the
    /// label is cleared when none is.
    /// </summary>
    private void UpdatePayLabel_SelectedCells_Changed(object sender, EventArgs e) {
        float payTotal = 0;
        int nks = 0;
        List<TrackedItem> countedItems = new List<TrackedItem>();
        foreach (DataGridViewCell cell in grdData.SelectedCells) {
            if (cell is DataCell) {
                TrackedItem item = ((DataCell) cell).GetItem();
                if (item != null && !countedItems.Contains(item) && item.ContainsChild(GetSession())) {
                    payTotal += GetSession().GetConflicts().GetRange(item).DurationHours() - item.Theme().GetHours();
                    countedItems.Add(item);
                    nks++;
                }
            }
        }
        if (nks == 0) {
            labTotal.Text = string.Empty;
            return;
        }
        labTotal.Text = DisplayFormatter.Format(payTotal) + Strings.Get(607466314) + (nks == 1 ? string.Empty : Strings.Get(607466355));
    }

    /// <summary>
    /// Uses only the first selected cell. The add is refused when the item is selected or the
    /// session is locked, or when no range is available.
    /// </summary>
    private void miEdit_Click(object sender, EventArgs e) {
        DataCell candidateTd = grdData.SelectedCells.Count > 0 ? grdData.SelectedCells[0] as DataCell : null;
        if (candidateTd != null && candidateTd.GetItem() != null && !candidateTd.IsPlaceholder() && !candidateTd.IsForeign()) {
            string cantAddBecauseOfThis = string.Empty;
            TimeRange eff = TimeRange.CreateEmpty();
            if (candidateTd.GetItem().IsSelected()) {
                cantAddBecauseOfThis = Strings.Get(607511575);
            }
            else if (GetSession().GetIsLocked()) {
                cantAddBecauseOfThis = Strings.Get(607511553);
            }
            else {
                eff = GetSession().GetConflicts().GetAvailableRange(candidateTd.GetItem());
                if (eff.IsEmpty()) {
                    cantAddBecauseOfThis = Strings.Get(607511603);
                }
                else {
                    // Trims the available range so it lasts no longer than the offset option. For
                    // example, 120 available minutes against an offset of 90 gives an excess of
                    // 30, so the end moves back 30 minutes.
                    int dtDiff = GetReportModel().Navigator().GetOptions().GetOffsetMinutes();
                    int deltaSecs = eff.DurationMinutes() - dtDiff;
                    if (deltaSecs > 0) {
                        eff.SetEnd(eff.GetEnd().AddMinutes(-deltaSecs));
                    }
                }
            }
            if (cantAddBecauseOfThis != string.Empty) {
                MessageDialogs.ShowFormattedWarning(cantAddBecauseOfThis, new string[0]);
                return;
            }
            // The form is disposed in finally whether the dialog is accepted or cancelled. A
            // command is queued only on OK.
            SlotEditorForm newShiftForm = new SlotEditorForm(candidateTd.GetItem(), GetSession(), eff, null, true);
            try {
                if (newShiftForm.ShowHostDialog() == DialogResult.OK) {
                    TimeRange newTimes = newShiftForm.SelectedInterval();
                    AddItemCommand newCmd = new AddItemCommand(candidateTd.GetItem(), null, GetSession(), newTimes);
                    GetController().DeletionQueue().Enqueue(newCmd);
                    RefreshAfterChange(newCmd.UpdatedWeeks());
                }
            }
            finally {
                ((IDisposable) newShiftForm).Dispose();
            }
        }
    }

    /// <summary>
    /// Same guards as miEdit_Click, plus the item must belong to the session. The dialog opens on
    /// the item's current range rather than on the available range.
    /// </summary>
    private void miEditTeam_Click(object sender, EventArgs e) {
        DataCell candidateTd = grdData.SelectedCells.Count > 0 ? grdData.SelectedCells[0] as DataCell : null;
        if (candidateTd != null && candidateTd.GetItem() != null && !candidateTd.IsPlaceholder() && !candidateTd.IsForeign() && candidateTd.GetItem().ContainsChild(GetSession())) {
            string cantEditShift = string.Empty;
            if (candidateTd.GetItem().IsSelected()) {
                cantEditShift = Strings.Get(607511575);
            }
            else if (GetSession().GetIsLocked()) {
                cantEditShift = Strings.Get(607511553);
            }
            if (cantEditShift != string.Empty) {
                MessageDialogs.ShowFormattedWarning(cantEditShift, new string[0]);
                return;
            }
            TimeRange currentTimes = GetSession().GetConflicts().GetRange(candidateTd.GetItem());
            SlotEditorForm newShiftForm = new SlotEditorForm(candidateTd.GetItem(), GetSession(), currentTimes, candidateTd.GetItem(), true);
            try {
                DialogResult dlgR = newShiftForm.ShowHostDialog();
                if (dlgR == DialogResult.OK) {
                    TimeRange newTimes = newShiftForm.SelectedInterval();
                    ChangeRecord newCmd = new ChangeRecord(GetSession(), candidateTd.GetItem(), newTimes);
                    GetController().DeletionQueue().Enqueue(newCmd);
                    RefreshAfterChange(newCmd.UpdatedWeeks());
                }
            }
            finally {
                ((IDisposable) newShiftForm).Dispose();
            }
        }
    }

    /// <summary>
    /// Rebuilds both the grid and the list locally before telling the controller.
    /// WeeksDisplayUpdated is added only when the queued command reports changed weeks.
    /// </summary>
    private void RefreshAfterChange(bool updatedWeeksToo) {
        ChangeFlags updtFlags = ChangeFlags.ShiftsListUpdated;
        if (updatedWeeksToo) {
            updtFlags |= ChangeFlags.WeeksDisplayUpdated;
        }
        HandleFormatChanged();
        HandleTeamsListUpdated();
        GetController().NotifyChange(ChangeKind.ResultsUpdated, updtFlags);
    }

    /// <summary>
    /// Draws only header cells (row index -1). It paints a vertical gray gradient, then the
    /// content, then a right separator and a bottom line. Handled stops the default header
    /// painting.
    /// </summary>
    private void grdData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
        if (e.RowIndex == -1) {
            Rectangle cellBounds = e.CellBounds;
            e.Graphics.FillRectangle(new LinearGradientBrush(cellBounds, Color.Gray, Color.LightGray, 90F), cellBounds);
            e.PaintContent(e.CellBounds);
            e.Handled = true;
            e.Graphics.DrawLine(Pens.DarkGray, cellBounds.Right - 1, 3, cellBounds.Right - 1, e.CellBounds.Height - 3);
            e.Graphics.DrawLine(Pens.DarkGray, 1, cellBounds.Height - 1, cellBounds.Right - 1, cellBounds.Height - 1);
        }
    }

    private void lstData_DrawItem(object sender, DrawItemEventArgs e) {
        e.DrawBackground();
        // DrawItem can fire with a negative index, for example when the list is empty, so only the
        // background is drawn.
        if (e.Index < 0) {
            return;
        }
        Brush brush = Brushes.Black;
        if (lstData.Items[e.Index].ToString().EndsWith(Strings.Get(607465697))) {
            brush = Brushes.Green;
        }
        else {
            brush = Brushes.Red;
        }
        e.Graphics.DrawString(((ListBox) sender).Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
        e.DrawFocusRectangle();
    }

    public void RegisterLocalizedControls(Dictionary<Control, string> toolTipCollection) {
        toolTipCollection.Add(lstData, Strings.Get(607508735));
        toolTipCollection.Add(chkLockWeeks, Strings.Get(607508685));
    }

    /// <summary>
    /// Skipped while the controller reports busy. The image is chosen from the session's lock state
    /// after the command is queued, not from the checkbox.
    /// </summary>
    private void chkLockWeeks_CheckedChanged(object sender, EventArgs e) {
        if (!GetController().IsBusy()) {
            ItemStateCommand chgCmd = new ItemStateCommand(GetSession(), chkLockWeeks.Checked);
            GetController().DeletionQueue().Enqueue(chgCmd);
            picLocked.Image = imgLock.Images[GetSession().GetIsLocked() ? 0 : 1];
        }
    }

    #endregion

    private sealed class ColumnSet {
        public List<ScheduleEntry> Columns;
    }

    /// <summary>
    /// Wraps the column list and a movable index so that a single Predicate instance can follow the
    /// layout loop.
    /// </summary>
    private sealed class ColumnMatcher {
        public ColumnSet Columns;
        public int ColumnIndex;

        public bool Matches(TrackedItem theShift) {
            return theShift.Theme() == Columns.Columns[ColumnIndex];
        }
    }

    /// <summary>
    /// Both methods compare the item's theme with the entry stored in the row's tag. The choice
    /// between them only separates the group-lead search from the regular search.
    /// </summary>
    private sealed class CellMatcher {
        public ColumnSet Columns;
        public CellTag Cell;

        public bool MatchesLinkedDimension(TrackedItem theShift)
        {
            return theShift.Theme() == Cell.GetDimension();
        }

        public bool MatchesDimension(TrackedItem theShift)
        {
            return theShift.Theme() == Cell.GetDimension();
        }
    }

    /// <summary>
    /// Attached to each column-0 cell. It records the row's schedule entry and whether the row
    /// leads a two-row pair, and HandleFormatChanged reads both back when filling the day cells.
    /// </summary>
    private sealed class CellTag {
        private ScheduleEntry formatMeta;
        private bool styleCell;

        public ScheduleEntry GetDimension() {
            return formatMeta;
        }

        public void SetDimension(ScheduleEntry value) {
            formatMeta = value;
        }

        public bool IsGroupLead() {
            return styleCell;
        }

        public void SetGroupLead(bool value) {
            styleCell = value;
        }
    }
}
