/*
 * Edits one Booking2 entity in a WinForms panel. RefreshView copies the entity's title, period,
 * notes, lock flag, color and style into the controls, then rebuilds the entry list and the
 * summary labels. TrySave validates the inputs and passes a ChangeRequest to a caller-supplied
 * ItemSource. SetCurrentEntity and SetSession must be called and BindControls run before
 * RefreshView or any handler, because most members reach the entity and the document through them.
 * Changes to the entity's entries (edit, remove, assign, add from a container menu) are executed
 * as command objects through the session's GetPendingRemovals(), followed by MarkModified and
 * RefreshView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class EntryEditorForm : TextFormatPanel
{
    /// <summary>
    /// Off-screen image sized to pnlCalendar at construction. SetState draws into it and
    /// pnlCalendar_Paint copies it to the panel. It keeps that first size and is disposed in
    /// Dispose.
    /// </summary>
    private Bitmap calendarBitmap;
    /// <summary>
    /// The lock display uses index 0 when the entity is locked and index 1 when it is not, so the
    /// order of the two Add calls in the constructor matters.
    /// </summary>
    private ImageList imLWLArrowUD;
    private IContainer components;
    private Label label1;
    private Panel pnlCalendar;
    private Label calendarLabel;
    private Label label2;
    private Label lblStSchPlus;
    private Label label3;
    private ComboBox cbbCategories;
    private Button btnEditCategories;
    private Label label4;
    private PictureBox picLock;
    private Button btnEdit;
    private Label lblStSchWin;
    private Label label5;
    private Label label6;
    private Label txtAdversarySiteName;
    private CheckBox chkIsFinal;
    private OwnerDrawListView listViewRecord;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader3;
    private Button btnDelete;
    private Button btnConvert;
    private DateRangeSelector dtsScheduled;
    private Label label7;
    private ListBox lstCalCorrelations;
    private Label lblGames;
    private Label label8;
    private Label lblTeam;
    private Label label9;
    private Label label10;
    private Label lblAwaitingGames;
    private TextBox txtAdversarySiteID;
    private Label lblAvgRating;
    private Label label11;
    private Label label12;
    private Label label13;
    private Button btnAdd;
    private ContextMenuStrip cmsStatics;
    private TextBox txtAdversaryIP;
    private Label label14;
    private ColumnHeader columnHeader2;
    private Booking2 game;
    private ShiftPropertiesForm session;
    /// <summary>
    /// Set only by RefreshView around its Checked assignment. control_Changed and the chkIsFinal
    /// handler read it so that reloading the checkbox is not recorded as a user edit.
    /// </summary>
    private bool updatingLock;

    public EntryEditorForm()
    {
        this.InitializeComponent();
        HiddenLayout.Place(this, 290, 564);
        this.txtAdversarySiteID.MaxLength = 20;
        this.imLWLArrowUD = new ImageList();
        this.imLWLArrowUD.Images.Add(ImageResources.ResourceBitmap01());
        this.imLWLArrowUD.Images.Add(ImageResources.ResourceBitmap52());
        this.calendarBitmap = new Bitmap(this.pnlCalendar.Width, this.pnlCalendar.Height);
        // Overrides the 0 set in InitializeComponent. ValidateControl reports 15 in its message,
        // so the two values must change together.
        this.dtsScheduled.SetMinSpanMinutes(15);
        this.dtsScheduled.AddRangeChanged(new EventHandler(this.dtsScheduled_RangeChanged));
    }

    private Document2 GetDocument()
    {
        // Goes through the session, so it throws NullReferenceException if SetSession has not been
        // called.
        return this.GetSession().GetRosterData().GetDocument();
    }

    public Booking2 GetCurrentEntity()
    {
        return this.game;
    }

    public void SetCurrentEntity(Booking2 value)
    {
        this.game = value;
    }

    public ShiftPropertiesForm GetSession()
    {
        return this.session;
    }

    public void SetSession(ShiftPropertiesForm value)
    {
        this.session = value;
    }

    /// <summary>
    /// Registers the site text box in the caller's control list and adds tooltips to the caller's
    /// map. Because Dictionary.Add throws on a duplicate key, this must run once per instance; a
    /// second call would also attach the checkbox handler twice.
    /// </summary>
    public void BindControls(Dictionary<Control, string> infobulles, List<Control> controls)
    {
        controls.Add(this.txtAdversarySiteID);
        // Runs alongside control_Changed, which InitializeComponent also attaches to
        // CheckedChanged. Outside a reload it executes a RevertableAction with the new checked
        // state. In both cases it then sets the buttons and lock image from IsLocked.
        this.chkIsFinal.CheckedChanged += new EventHandler((sender, e) =>
        {
            if (!this.updatingLock)
            {
                RevertableAction action = new RevertableAction(this.GetCurrentEntity(), this.chkIsFinal.Checked);
                this.GetSession().GetPendingRemovals().Execute(action);
            }
            // Reads IsLocked after the action has run, so the buttons follow the entity's actual
            // state rather than the checkbox.
            bool enabled = !this.GetCurrentEntity().IsLocked();
            this.btnEdit.Enabled = this.btnDelete.Enabled = enabled;
            this.btnAdd.Enabled = this.btnConvert.Enabled = enabled;
            this.picLock.Image = this.imLWLArrowUD.Images[this.GetCurrentEntity().IsLocked() ? 0 : 1];
        });
        if (this.GetDocument().GetSettings().IsDateOnly())
        {
            this.dtsScheduled.SetSelectionMode(PickerMode.Date);
        }
        else
        {
            this.dtsScheduled.SetSelectionMode(PickerMode.DateTime);
        }
        infobulles.Add(this.txtAdversarySiteID, ResourceStrings.GetString(2000309257));
        infobulles.Add(this.btnEditCategories, ResourceStrings.GetString(2000309400));
        infobulles.Add(this.cbbCategories, ResourceStrings.GetString(2000309386));
        this.pnlCalendar.Paint += new PaintEventHandler(pnlCalendar_Paint);
        // With no containers the add menu would be empty, so Add starts disabled.
        this.btnAdd.Enabled = this.GetDocument().GetContainers().Length > 0;
        // Clearing first keeps the menu from accumulating items.
        this.cmsStatics.Items.Clear();
        foreach (ItemContainer site in this.GetDocument().GetContainers())
        {
            ToolStripMenuItem tsi = new ToolStripMenuItem(site.GetTitle());
            // The container rides in Tag so tsi_OnClick can recover it.
            tsi.Tag = site;
            tsi.Click += new EventHandler(tsi_OnClick);
            this.cmsStatics.Items.Add(tsi);
        }
    }

    /// <summary>
    /// Returns false and changes nothing if ControlValidation rejects the site text or the range.
    /// It also returns false if the new range would not contain an existing entry's window.
    /// Example: an entry at 10:00–12:00 with a new range of 11:00–18:00 fails IsWithin, so a
    /// warning is shown and the save is refused.
    /// </summary>
    public bool TrySave(ItemSource a)
    {
        if (!ControlValidation.ValidateControls(this.GetSession(), new Control[] { this.txtAdversarySiteID, this.dtsScheduled }))
            return false;
        TimeWindow dtsTo = this.dtsScheduled.GetRange();
        if (dtsTo != this.GetCurrentEntity().GetPeriod())
        {
            // Stays true only if every entry's window lies inside dtsTo. The loop checks all
            // entries, but one failure is enough to reject the save.
            bool found = true;
            foreach (WorkspaceSession entry in this.GetCurrentEntity().GetEntries())
            {
                if (!entry.GetOwnerRoot().GetTimeWindow(this.GetCurrentEntity()).IsWithin(dtsTo))
                {
                    found = false;
                }
            }
            if (found == false)
            {
                MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000309428), new string[0]);
                return false;
            }
        }
        // Compared before Execute, so it reflects the title as it stood before the request.
        bool isChanges = this.txtAdversarySiteID.Text.Trim() != this.GetCurrentEntity().GetTitle();
        // The color comes from the label's BackColor, which txtAdversarySiteName_Click sets. The
        // category comes from the combo box.
        ChangeRequest newGameObj = new ChangeRequest(this.GetCurrentEntity(), this.txtAdversarySiteID.Text.Trim(), dtsTo, this.chkIsFinal.Checked, this.txtAdversarySiteName.BackColor, ComboHelper.GetSelected<LabelStyle>(this.cbbCategories), this.txtAdversaryIP.Text.Trim());
        a.Execute(newGameObj);
        if (newGameObj.HasChanges())
        {
            MessageDialogs.ShowInformationFormatted(ResourceStrings.GetString(2000309257), new string[0]);
        }
        if (newGameObj.HasFollowUp())
        {
            MessageDialogs.ShowInformationFormatted(ResourceStrings.GetString(2000309307), new string[] { this.GetCurrentEntity().GetSchedule().GetParent().GetName(), this.GetCurrentEntity().GetSchedule().GetParent().GetOwnerGroup().GetName() });
        }
        if (isChanges == true)
        {
            this.GetSession().MarkPending(ChangeKind.Item, ButtonState.TitleChanged);
        }
        // EntryChanged is marked on every successful save; TitleChanged only when the trimmed text
        // differed.
        this.GetSession().MarkPending(ChangeKind.Item, ButtonState.EntryChanged);
        // These stay disabled until listViewRecord_SelectedIndexChanged enables them again.
        this.btnDelete.Enabled = false;
        this.btnEdit.Enabled = false;
        this.btnAdd.Enabled = this.btnConvert.Enabled = !this.GetCurrentEntity().IsLocked();
        return true;
    }

    public void RefreshView()
    {
        this.GetSession().ApplyValidation();
        this.txtAdversarySiteID.Text = this.GetCurrentEntity().GetTitle();
        this.dtsScheduled.SetRange(this.GetCurrentEntity().GetPeriod());
        this.dtsScheduled.SetSelectedDate(this.GetCurrentEntity().GetSchedule().GetStartDate());
        this.txtAdversaryIP.Text = this.GetCurrentEntity().GetNotes();
        // Assigning Checked raises CheckedChanged when the value differs. While updatingLock is set,
        // the handlers only update the display and run no lock action or modified mark.
        this.updatingLock = true;
        this.chkIsFinal.Checked = this.GetCurrentEntity().IsLocked();
        this.updatingLock = false;
        this.picLock.Image = this.imLWLArrowUD.Images[this.GetCurrentEntity().IsLocked() ? 0 : 1];
        this.txtAdversarySiteName.BackColor = this.GetCurrentEntity().GetColor();
        this.lblStSchWin.Text = this.GetCurrentEntity().GetStyle().GetPrimaryText();

        // The placeholder text is replaced by the formatted count only when GetExtraCount is
        // positive.
        string tsStSchPlusDay = MessageTexts.MessageTextEight;
        if (this.GetCurrentEntity().GetStyle().GetExtraCount() > 0)
        {
            tsStSchPlusDay = this.FormatLabel(ResourceStrings.GetString(2000309285), new string[] { this.GetCurrentEntity().GetStyle().GetExtraCount().ToString() });
        }
        this.lblStSchPlus.Text = tsStSchPlusDay;

        // gameRating sums each entry owner's GetPageSize to produce the average. x counts entries
        // whose layout level is at least the document's default slot level.
        double gameRating = 0;
        int x = 0;
        this.listViewRecord.BeginUpdate();
        this.listViewRecord.Items.Clear();
        foreach (WorkspaceSession entry in this.GetCurrentEntity().GetEntries())
        {
            string[] columns = new string[3];
            columns[0] = entry.GetOwnerName();
            columns[1] = entry.GetOwnerLayout().GetSecondaryText();
            columns[2] = entry.GetOwnerRoot().GetTimeWindow(this.GetCurrentEntity()).FormatRange();
            ListViewItem lvi = new ListViewItem(columns);
            lvi.Tag = entry;
            this.listViewRecord.Items.Add(lvi);
            gameRating += entry.GetOwner().GetPageSize();
            if (entry.GetOwnerLayout().GetLevel() >= this.GetDocument().GetDefaultSlot().GetLevel())
            {
                x++;
            }
        }
        this.listViewRecord.EndUpdate();
        this.lblAvgRating.Text = MessageTexts.MessageTextEight;
        // Guards against dividing by zero. Example: page sizes 3, 4 and 4 give 11 / 3 ≈ 3.667,
        // which is shown as 3.7.
        if (this.GetCurrentEntity().GetEntries().Count != 0)
        {
            this.lblAvgRating.Text = Math.Round(gameRating / this.GetCurrentEntity().GetEntries().Count, 1).ToString();
        }
        this.lblAwaitingGames.Text = x.ToString();
        this.lblTeam.Text = this.GetCurrentEntity().GetSchedule().GetDisplayName();
        this.lblGames.Text = this.GetCurrentEntity().GetEntries().Count.ToString();
        // Sums, over all entries, the window's duration hours minus the style's target hours.
        // Example: entries of 9 h and 7 h against a target of 8 give +1 − 1 = 0.
        float calculateStatsSeasonWin = 0;
        if (this.GetCurrentEntity().GetEntries().Count > 0)
        {
            foreach (WorkspaceSession entry in this.GetCurrentEntity().GetEntries())
            {
                calculateStatsSeasonWin += entry.GetOwnerRoot().GetTimeWindow(this.GetCurrentEntity()).GetDurationHours() - this.GetCurrentEntity().GetStyle().GetTargetHours();
            }
            // These locals shadow the label1 and label2 fields. Here label1 is lblGames and label2
            // is its count text, so the result reads count, then separator, then the formatted
            // difference.
            Label label1 = this.lblGames;
            string label2 = label1.Text;
            string tsRatioScore = ResourceStrings.GetString(2000336555);
            {
                string[] score1 = new string[1] { ScheduleHelpers.FormatTime(calculateStatsSeasonWin) };
                label1.Text = label2 + tsRatioScore + this.FormatLabel(ResourceStrings.GetString(2000309335), score1);
            }
        }
        this.UpdateCategories();
        // Items.Clear removed any selection, so Edit and Delete start disabled.
        this.btnEdit.Enabled = false;
        this.btnDelete.Enabled = false;
        // Convert needs at least one session in the owner group and an unlocked entity.
        this.btnConvert.Enabled = this.GetCurrentEntity().GetSchedule().GetOwnerGroup().GetSessions().Length > 0 && !this.GetCurrentEntity().IsLocked();
        // The combo box is filled only on the first refresh; later refreshes just select the
        // entity's owner. New styles appear only through the refill in btnEditCategories_Click.
        if (this.cbbCategories.Items.Count == 0)
        {
            ComboHelper.FillItems<LabelStyle>(this.cbbCategories, this.GetDocument().GetLabelStyles(), this.GetCurrentEntity().GetOwner(), true);
        }
        else
        {
            ComboHelper.SelectItem<LabelStyle>(this.cbbCategories, this.GetCurrentEntity().GetOwner());
        }
        this.SetState();
    }

    /// <summary>
    /// An empty message means the control is valid, and controls not matched here always pass. The
    /// site text fails when it is empty after trimming, or when another booking in the same
    /// schedule already has that title.
    /// </summary>
    public bool ValidateControl(Control control, out string message)
    {
        message = string.Empty;
        if (control == this.txtAdversarySiteID)
        {
            string siteId = this.txtAdversarySiteID.Text.Trim();
            if (siteId == string.Empty)
            {
                message = LocalizedText.GetText(ResourceStrings.GetString(2000309400), new string[0]);
            }
            else
            {
                // The loop does not stop at the first match; a later duplicate just writes the
                // same message again.
                foreach (Booking2 other in this.GetCurrentEntity().GetSchedule().GetBookings())
                {
                    if (other != this.GetCurrentEntity() && other.GetTitle() == siteId)
                    {
                        string amtInOne = ResourceStrings.GetString(2000309386);
                        string[] siteCount = new string[1] { this.GetCurrentEntity().GetSchedule().GetDisplayName() };
                        message = LocalizedText.GetText(amtInOne, siteCount);
                    }
                }
            }
        }
        else if (control == this.dtsScheduled && !this.dtsScheduled.IsSpanValid())
        {
            string amtInOne = ResourceStrings.GetString(2000309313);
            string[] siteCount = new string[1] { 15.ToString() };
            message = LocalizedText.GetText(amtInOne, siteCount);
        }
        return message == string.Empty;
    }

    /// <summary>
    /// A range change marks both Modified and RangeChanged.
    /// </summary>
    private void dtsScheduled_RangeChanged(object sender, EventArgs e)
    {
        this.MarkModified();
        this.GetSession().MarkPending(ChangeKind.Layout, ButtonState.RangeChanged);
    }

    /// <summary>
    /// Shared by the combo box, the checkbox and both text boxes.
    /// </summary>
    private void control_Changed(object sender, EventArgs e)
    {
        if (this.updatingLock)
            return;
        this.MarkModified();
    }

    /// <summary>
    /// Builds options for the current entity through the ReportBase resolved from ServiceLocator.
    /// It formats the ratio into calendarLabel and draws the histogram into calendarBitmap with the
    /// accent color. Invalidate then triggers pnlCalendar_Paint to show it.
    /// </summary>
    private void SetState()
    {
        ScheduleOptions options = ServiceLocator.GetService().Resolve<ReportBase>().BuildOptions(this.GetCurrentEntity());
        this.calendarLabel.Text = string.Format(ResourceStrings.GetString(2000309363), options.GetRatio());
        ImageUtils.DrawHistogram(options, this.calendarBitmap, this.GetDocument().GetAppearance().GetAccentColor());
        this.pnlCalendar.Invalidate();
    }

    /// <summary>
    /// Acts on the first selected entry only.
    /// </summary>
    private void btnEdit_Click(object sender, EventArgs e)
    {
        if (this.listViewRecord.SelectedItems.Count == 0)
            return;
        WorkspaceSession sender1 = this.listViewRecord.SelectedItems[0].Tag as WorkspaceSession;
        if (sender1 == null)
            return;
        // When the range has been edited, this saves first so the dialog sees the new period. If
        // that save fails, the edit is abandoned.
        if (this.dtsScheduled.GetRange() != this.GetCurrentEntity().GetPeriod() && !this.TrySave(this.GetSession().GetPendingRemovals()))
            return;
        if (!ShiftWarningChecks.CanAssignShift(sender1, this.GetCurrentEntity()))
            return;
        TimeWindow window = sender1.GetOwnerRoot().GetTimeWindow(this.GetCurrentEntity());
        // The edit dialog starts from the entry's current window for this entity.
        ScheduleEditForm gameEdit = new ScheduleEditForm(this.GetCurrentEntity(), sender1, window, this.GetCurrentEntity(), true);
        try
        {
            DialogResult dialogResult = gameEdit.ShowWindowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // Only an OK result produces a TimeRangeEditCommand.
                TimeWindow range = gameEdit.GetRange();
                TimeRangeEditCommand execute = new TimeRangeEditCommand(sender1, this.GetCurrentEntity(), range);
                this.GetSession().GetPendingRemovals().Execute(execute);
                this.MarkModified();
                this.RefreshView();
            }
        }
        finally
        {
            gameEdit.Dispose();
        }
    }

    private void listViewRecord_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        // PerformClick raises Click only when the button can be selected, so the lock and
        // selection rules that enable btnEdit also govern the double-click.
        this.btnEdit.PerformClick();
    }

    private void listViewRecord_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            this.btnDelete.PerformClick();
        }
    }

    private void pnlCalendar_Paint(object sender, PaintEventArgs e)
    {
        // Paints only the cached bitmap; new content comes from SetState.
        e.Graphics.DrawImage(this.calendarBitmap, 0, 0);
    }

    /// <summary>
    /// Each selected entry that is neither locked nor fixed for this entity gets its own command;
    /// the others set blocked. Example: three selected entries, one of them locked, give two
    /// commands, one warning and a single refresh.
    /// </summary>
    private void btnDelete_Click(object sender, EventArgs e)
    {
        if (this.listViewRecord.SelectedItems.Count == 0)
            return;
        bool removed = false;
        bool blocked = false;
        foreach (ListViewItem lvi in this.listViewRecord.SelectedItems)
        {
            WorkspaceSession entry = lvi.Tag as WorkspaceSession;
            if (entry != null)
            {
                if (entry.IsLocked() || entry.GetOwnerRoot().IsFixed(this.GetCurrentEntity()))
                {
                    blocked = true;
                }
                else
                {
                    AddPayCommand command = new AddPayCommand(this.GetCurrentEntity(), entry);
                    this.GetSession().GetPendingRemovals().Execute(command);
                    removed = true;
                }
            }
        }
        if (blocked)
        {
            MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000309347), new string[0]);
        }
        if (removed)
        {
            this.MarkModified();
            this.RefreshView();
        }
    }

    /// <summary>
    /// Uses the same save-first guard as btnEdit_Click. A null slot from BuildFromSelection leaves
    /// everything unchanged.
    /// </summary>
    private void btnConvert_Click(object sender, EventArgs e)
    {
        if (this.dtsScheduled.GetRange() != this.GetCurrentEntity().GetPeriod() && !this.TrySave(this.GetSession().GetPendingRemovals()))
            return;
        BookingSlot slot = AssignmentRules.BuildFromSelection(this.GetCurrentEntity());
        if (slot != null)
        {
            this.MarkModified();
            AssignmentCommand command = new AssignmentCommand(this.GetCurrentEntity(), null, slot.GetBooking(), slot.GetWindow());
            this.GetSession().GetPendingRemovals().Execute(command);
            this.RefreshView();
        }
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        // Opens the container menu built in BindControls at the cursor's screen position.
        this.cmsStatics.Show(Cursor.Position.X, Cursor.Position.Y);
    }

    private void btnEditCategories_Click(object sender, EventArgs e)
    {
        ContactEditForm contactEdit = new ContactEditForm();
        try
        {
            if (contactEdit.ShowWindowDialog() == DialogResult.OK)
            {
                // The refill is bracketed by SetIsNavigating and keeps the previously selected
                // style.
                this.GetSession().SetIsNavigating(true);
                LabelStyle selected = ComboHelper.GetSelected<LabelStyle>(this.cbbCategories);
                ComboHelper.FillItems<LabelStyle>(this.cbbCategories, this.GetDocument().GetLabelStyles(), selected, true);
                this.GetSession().SetIsNavigating(false);
            }
        }
        finally
        {
            contactEdit.Dispose();
        }
    }

    private void txtAdversarySiteName_Click(object sender, EventArgs e)
    {
        ColorDialog colorDialog = new ColorDialog();
        try
        {
            // Custom colors are loaded from SettingsManager and written back only when the dialog
            // returns OK.
            colorDialog.CustomColors = SettingsManager.GetCustomColours();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                SettingsManager.SetCustomColours(colorDialog.CustomColors);
                this.MarkModified();
                // The chosen color is kept only in BackColor until TrySave reads it.
                this.txtAdversarySiteName.BackColor = colorDialog.Color;
            }
        }
        finally
        {
            colorDialog.Dispose();
        }
    }

    private void listViewRecord_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Edit and Delete require a selection and an unlocked entity.
        this.btnEdit.Enabled = this.btnDelete.Enabled = this.listViewRecord.SelectedIndices.Count > 0 && !this.GetCurrentEntity().IsLocked();
    }

    private void lstCalCorrelations_DrawItem(object sender, DrawItemEventArgs e)
    {
        e.DrawBackground();
        // A negative index occurs when the list has no items; only the background is drawn.
        if (e.Index < 0)
            return;
        Brush brush = Brushes.Black;
        // Green when the text contains the separator followed by the satisfied text that
        // UpdateCategories appends, red otherwise. Changing the text format there breaks this
        // test.
        if (this.lstCalCorrelations.Items[e.Index].ToString().Contains(ResourceStrings.GetString(2000305254) + MessageTexts.MessageTextSeven))
        {
            brush = Brushes.Green;
        }
        else
        {
            brush = Brushes.Red;
        }
        e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
        e.DrawFocusRectangle();
    }

    /// <summary>
    /// Each roster item is evaluated before its caption and state are read. The item text is
    /// caption + separator + status, which lstCalCorrelations_DrawItem relies on for coloring.
    /// </summary>
    private void UpdateCategories()
    {
        this.lstCalCorrelations.BeginUpdate();
        this.lstCalCorrelations.Items.Clear();
        foreach (ComponentBase division in MainForm.GetInstance().GetRosterItems(this.GetCurrentEntity()))
        {
            division.Evaluate();
            string str = division.GetCaption();
            string tsToken = ResourceStrings.GetString(2000305254);
            string corrCat;
            if (division.IsSatisfied())
            {
                corrCat = MessageTexts.MessageTextSeven;
            }
            else
            {
                corrCat = division.GetStatusText();
            }
            string serialized = str + tsToken + corrCat;
            this.lstCalCorrelations.Items.Add(serialized);
        }
        this.lstCalCorrelations.EndUpdate();
        this.dtsScheduled.RefreshModeOptions();
    }

    private void MarkModified()
    {
        this.GetSession().MarkPending(ChangeKind.Layout, ButtonState.Modified);
    }

    private void tsi_OnClick(object sender, EventArgs e)
    {
        // Tag was set to the container in BindControls.
        ItemContainer container = (ItemContainer)((ToolStripMenuItem)sender).Tag;
        int count = 0;
        foreach (ReportFilter target in container.GetEntries())
        {
            // The owner group's sessions are fetched on every pass.
            WorkspaceSession[] sessions = this.GetCurrentEntity().GetSchedule().GetOwnerGroup().GetSessions();
            WorkspaceSession entry = sessions.FirstOrDefault(s => s.GetOwner() == target);
            TimeWindow window;
            bool confirmed;
            // The && order means the prompt appears only for a matching session that is not yet
            // assigned and has no restrictions (a result of 0). It also supplies the window for
            // the command.
            if (entry != null && !this.GetCurrentEntity().ContainsEntry(entry) && (int)AssignmentRules.EvaluateRestrictions(this.GetCurrentEntity(), entry, null) == 0 && AssignmentRules.PromptForAssignment(entry, this.GetCurrentEntity(), null, out window, out confirmed))
            {
                AssignmentCommand command = new AssignmentCommand(this.GetCurrentEntity(), null, entry, window);
                this.GetSession().GetPendingRemovals().Execute(command);
                count++;
            }
        }
        // A single refresh follows however many assignments succeeded.
        if (count > 0)
        {
            this.MarkModified();
            this.RefreshView();
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components is created at the start of InitializeComponent, so the bitmap is released on
        // any disposing call.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
            this.calendarBitmap.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the minimum span to 0 and the selection mode to None; the constructor and BindControls
    /// replace both. Control names and resources are looked up by id through ResourceStrings.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EntryEditorForm));
        this.label1 = new Label();
        this.pnlCalendar = new Panel();
        this.calendarLabel = new Label();
        this.label2 = new Label();
        this.lblStSchPlus = new Label();
        this.label3 = new Label();
        this.cbbCategories = new ComboBox();
        this.label4 = new Label();
        this.lblStSchWin = new Label();
        this.label5 = new Label();
        this.label6 = new Label();
        this.txtAdversarySiteName = new Label();
        this.chkIsFinal = new CheckBox();
        this.listViewRecord = new OwnerDrawListView();
        this.columnHeader1 = new ColumnHeader();
        this.columnHeader2 = new ColumnHeader();
        this.columnHeader3 = new ColumnHeader();
        this.dtsScheduled = new DateRangeSelector();
        this.label7 = new Label();
        this.lstCalCorrelations = new ListBox();
        this.lblGames = new Label();
        this.label8 = new Label();
        this.lblTeam = new Label();
        this.label9 = new Label();
        this.label10 = new Label();
        this.lblAwaitingGames = new Label();
        this.txtAdversarySiteID = new TextBox();
        this.lblAvgRating = new Label();
        this.label11 = new Label();
        this.label12 = new Label();
        this.label13 = new Label();
        this.btnAdd = new Button();
        this.btnEditCategories = new Button();
        this.picLock = new PictureBox();
        this.btnEdit = new Button();
        this.btnDelete = new Button();
        this.btnConvert = new Button();
        this.cmsStatics = new ContextMenuStrip(this.components);
        this.txtAdversaryIP = new TextBox();
        this.label14 = new Label();
        ((ISupportInitialize)this.picLock).BeginInit();
        this.SuspendLayout();
        resources.ApplyResources(this.label1, ResourceStrings.GetString(2000314790));
        this.label1.Name = ResourceStrings.GetString(2000314790);
        resources.ApplyResources(this.pnlCalendar, ResourceStrings.GetString(2000309357));
        this.pnlCalendar.Name = ResourceStrings.GetString(2000309357);
        resources.ApplyResources(this.calendarLabel, ResourceStrings.GetString(2000309123));
        this.calendarLabel.Name = ResourceStrings.GetString(2000309123);
        resources.ApplyResources(this.label2, ResourceStrings.GetString(2000318535));
        this.label2.Name = ResourceStrings.GetString(2000318535);
        resources.ApplyResources(this.lblStSchPlus, ResourceStrings.GetString(2000309169));
        this.lblStSchPlus.BackColor = Color.Transparent;
        this.lblStSchPlus.Name = ResourceStrings.GetString(2000309169);
        resources.ApplyResources(this.label3, ResourceStrings.GetString(2000318697));
        this.label3.BackColor = Color.Transparent;
        this.label3.Name = ResourceStrings.GetString(2000318697);
        this.cbbCategories.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbbCategories.FormattingEnabled = true;
        resources.ApplyResources(this.cbbCategories, ResourceStrings.GetString(2000309152));
        this.cbbCategories.Name = ResourceStrings.GetString(2000309152);
        this.cbbCategories.SelectedIndexChanged += new EventHandler(this.control_Changed);
        resources.ApplyResources(this.label4, ResourceStrings.GetString(2000318561));
        this.label4.BackColor = Color.Transparent;
        this.label4.Name = ResourceStrings.GetString(2000318561);
        resources.ApplyResources(this.lblStSchWin, ResourceStrings.GetString(2000309206));
        this.lblStSchWin.BackColor = Color.Transparent;
        this.lblStSchWin.Name = ResourceStrings.GetString(2000309206);
        resources.ApplyResources(this.label5, ResourceStrings.GetString(2000322411));
        this.label5.BackColor = Color.Transparent;
        this.label5.Name = ResourceStrings.GetString(2000322411);
        resources.ApplyResources(this.label6, ResourceStrings.GetString(2000322068));
        this.label6.BackColor = Color.Transparent;
        this.label6.Name = ResourceStrings.GetString(2000322068);
        this.txtAdversarySiteName.BackColor = Color.Transparent;
        this.txtAdversarySiteName.BorderStyle = BorderStyle.FixedSingle;
        resources.ApplyResources(this.txtAdversarySiteName, ResourceStrings.GetString(2000309193));
        this.txtAdversarySiteName.Name = ResourceStrings.GetString(2000309193);
        this.txtAdversarySiteName.Click += new EventHandler(this.txtAdversarySiteName_Click);
        resources.ApplyResources(this.chkIsFinal, ResourceStrings.GetString(2000317775));
        this.chkIsFinal.Name = ResourceStrings.GetString(2000317775);
        this.chkIsFinal.UseVisualStyleBackColor = true;
        this.chkIsFinal.CheckedChanged += new EventHandler(this.control_Changed);
        this.listViewRecord.SetAutoSizeSuppressed(false);
        this.listViewRecord.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });
        this.listViewRecord.SetDrawFlags(ColumnSizing.FillLastColumn);
        this.listViewRecord.FullRowSelect = true;
        this.listViewRecord.SetImageList(null);
        this.listViewRecord.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        resources.ApplyResources(this.listViewRecord, ResourceStrings.GetString(2000292379));
        this.listViewRecord.Name = ResourceStrings.GetString(2000292379);
        this.listViewRecord.OwnerDraw = true;
        this.listViewRecord.UseCompatibleStateImageBehavior = false;
        this.listViewRecord.View = View.Details;
        this.listViewRecord.SelectedIndexChanged += new EventHandler(this.listViewRecord_SelectedIndexChanged);
        this.listViewRecord.KeyDown += new KeyEventHandler(this.listViewRecord_KeyDown);
        this.listViewRecord.MouseDoubleClick += new MouseEventHandler(this.listViewRecord_MouseDoubleClick);
        resources.ApplyResources(this.columnHeader1, ResourceStrings.GetString(2000291937));
        resources.ApplyResources(this.columnHeader2, ResourceStrings.GetString(2000320393));
        resources.ApplyResources(this.columnHeader3, ResourceStrings.GetString(2000320405));
        this.dtsScheduled.SetEditable(true);
        this.dtsScheduled.SetSelectionMode(PickerMode.None);
        resources.ApplyResources(this.dtsScheduled, ResourceStrings.GetString(2000309218));
        this.dtsScheduled.SetMinSpanMinutes(0);
        this.dtsScheduled.Name = ResourceStrings.GetString(2000309218);
        this.dtsScheduled.SetSelectedDate(new DateTime(0L));
        resources.ApplyResources(this.label7, ResourceStrings.GetString(2000322430));
        this.label7.ForeColor = Color.RoyalBlue;
        this.label7.Name = ResourceStrings.GetString(2000322430);
        this.lstCalCorrelations.DrawMode = DrawMode.OwnerDrawFixed;
        resources.ApplyResources(this.lstCalCorrelations, ResourceStrings.GetString(2000317724));
        this.lstCalCorrelations.FormattingEnabled = true;
        this.lstCalCorrelations.Name = ResourceStrings.GetString(2000317724);
        this.lstCalCorrelations.DrawItem += new DrawItemEventHandler(this.lstCalCorrelations_DrawItem);
        resources.ApplyResources(this.lblGames, ResourceStrings.GetString(2000309015));
        this.lblGames.Name = ResourceStrings.GetString(2000309015);
        resources.ApplyResources(this.label8, ResourceStrings.GetString(2000322499));
        this.label8.Name = ResourceStrings.GetString(2000322499);
        resources.ApplyResources(this.lblTeam, ResourceStrings.GetString(2000312251));
        this.lblTeam.Name = ResourceStrings.GetString(2000312251);
        resources.ApplyResources(this.label9, ResourceStrings.GetString(2000322553));
        this.label9.Name = ResourceStrings.GetString(2000322553);
        resources.ApplyResources(this.label10, ResourceStrings.GetString(2000322495));
        this.label10.Name = ResourceStrings.GetString(2000322495);
        resources.ApplyResources(this.lblAwaitingGames, ResourceStrings.GetString(2000309000));
        this.lblAwaitingGames.Name = ResourceStrings.GetString(2000309000);
        resources.ApplyResources(this.txtAdversarySiteID, ResourceStrings.GetString(2000307298));
        this.txtAdversarySiteID.Name = ResourceStrings.GetString(2000307298);
        this.txtAdversarySiteID.TextChanged += new EventHandler(this.control_Changed);
        resources.ApplyResources(this.lblAvgRating, ResourceStrings.GetString(2000309024));
        this.lblAvgRating.Name = ResourceStrings.GetString(2000309024);
        resources.ApplyResources(this.label11, ResourceStrings.GetString(2000292410));
        this.label11.Name = ResourceStrings.GetString(2000292410);
        resources.ApplyResources(this.label12, ResourceStrings.GetString(2000322508));
        this.label12.ForeColor = Color.RoyalBlue;
        this.label12.Name = ResourceStrings.GetString(2000322508);
        resources.ApplyResources(this.label13, ResourceStrings.GetString(2000292361));
        this.label13.Name = ResourceStrings.GetString(2000292361);
        this.btnAdd.ForeColor = SystemColors.ControlText;
        this.btnAdd.Image = ImageResources.ResourceBitmap44();
        resources.ApplyResources(this.btnAdd, ResourceStrings.GetString(2000309082));
        this.btnAdd.Name = ResourceStrings.GetString(2000309082);
        this.btnAdd.UseVisualStyleBackColor = false;
        this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
        this.btnEditCategories.ForeColor = SystemColors.ControlText;
        this.btnEditCategories.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.btnEditCategories, ResourceStrings.GetString(2000309068));
        this.btnEditCategories.Name = ResourceStrings.GetString(2000309068);
        this.btnEditCategories.UseVisualStyleBackColor = false;
        this.btnEditCategories.Click += new EventHandler(this.btnEditCategories_Click);
        resources.ApplyResources(this.picLock, ResourceStrings.GetString(2000317791));
        this.picLock.Name = ResourceStrings.GetString(2000317791);
        this.picLock.TabStop = false;
        this.btnEdit.ForeColor = SystemColors.ControlText;
        this.btnEdit.Image = ImageResources.ResourceBitmap60();
        resources.ApplyResources(this.btnEdit, ResourceStrings.GetString(2000309089));
        this.btnEdit.Name = ResourceStrings.GetString(2000309089);
        this.btnEdit.UseVisualStyleBackColor = false;
        this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
        this.btnDelete.ForeColor = SystemColors.ControlText;
        this.btnDelete.Image = ImageResources.ResourceBitmap31();
        resources.ApplyResources(this.btnDelete, ResourceStrings.GetString(2000308881));
        this.btnDelete.Name = ResourceStrings.GetString(2000308881);
        this.btnDelete.UseVisualStyleBackColor = false;
        this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
        this.btnConvert.ForeColor = SystemColors.ControlText;
        this.btnConvert.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.btnConvert, ResourceStrings.GetString(2000320045));
        this.btnConvert.Name = ResourceStrings.GetString(2000320045);
        this.btnConvert.UseVisualStyleBackColor = false;
        this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
        this.cmsStatics.Name = ResourceStrings.GetString(2000308865);
        resources.ApplyResources(this.cmsStatics, ResourceStrings.GetString(2000308865));
        this.txtAdversaryIP.AcceptsReturn = true;
        resources.ApplyResources(this.txtAdversaryIP, ResourceStrings.GetString(2000314687));
        this.txtAdversaryIP.Name = ResourceStrings.GetString(2000314687);
        this.txtAdversaryIP.TextChanged += new EventHandler(this.control_Changed);
        resources.ApplyResources(this.label14, ResourceStrings.GetString(2000321921));
        this.label14.BackColor = Color.Transparent;
        this.label14.Name = ResourceStrings.GetString(2000321921);
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.label14);
        this.Controls.Add(this.txtAdversaryIP);
        this.Controls.Add(this.btnAdd);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.pnlCalendar);
        this.Controls.Add(this.calendarLabel);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.lblStSchPlus);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.cbbCategories);
        this.Controls.Add(this.btnEditCategories);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.picLock);
        this.Controls.Add(this.btnEdit);
        this.Controls.Add(this.lblStSchWin);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.txtAdversarySiteName);
        this.Controls.Add(this.chkIsFinal);
        this.Controls.Add(this.listViewRecord);
        this.Controls.Add(this.btnDelete);
        this.Controls.Add(this.btnConvert);
        this.Controls.Add(this.dtsScheduled);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.lstCalCorrelations);
        this.Controls.Add(this.lblGames);
        this.Controls.Add(this.label8);
        this.Controls.Add(this.lblTeam);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.label10);
        this.Controls.Add(this.lblAwaitingGames);
        this.Controls.Add(this.txtAdversarySiteID);
        this.Controls.Add(this.lblAvgRating);
        this.Controls.Add(this.label11);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.label13);
        this.Name = ResourceStrings.GetString(2000308923);
        ((ISupportInitialize)this.picLock).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
