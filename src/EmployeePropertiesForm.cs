/*
 * A WinForms control that edits one employee at a time across six tab pages, with a sorted
 * employee list beside them for switching. Pages load lazily: LoadTab fills a page the first time
 * it is selected and records it in hasGrid, and switching employees clears hasGrid and reloads
 * only the current page. Child editors report edits through NotifyChanged, which collects
 * ChangeKind bits (what must be saved) and ChangeFlags bits (what must be refreshed), and ignores
 * reports while changesUnderway is set. TrySave saves the selected page into one of two ChangeLogs
 * and then refreshes the pages already loaded; it runs on tab deselect, on employee switch and on
 * closing with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

internal sealed class EmployeePropertiesForm :ValidatingUserControl, IRecordController, IRosterView
{
   /// <summary>
   /// Employee the pages currently show; it is replaced only by the list's selection handler.
   /// </summary>
   private StaffRoster selEmployee;
   /// <summary>
   /// List index that is put back when a switch to another employee is refused or cancelled.
   /// </summary>
   private int prevEmpLbIdx;
   /// <summary>
   /// Log of committed changes, handed to the global CommandHistory on a confirmed switch or on
   /// close when it is not empty.
   /// </summary>
   private ChangeLog undoMgr;
   /// <summary>
   /// Log of changes saved on tab deselect without committing; they are undone on Cancel or on a No
   /// answer, and moved into undoMgr when TrySave commits.
   /// </summary>
   private ChangeLog ongoingEmpDelAction;
   private ListEditor<StaffRoster> entriesEditor;
   private RosterScheduleControl rosterSchedule;
   /// <summary>
   /// ChangeFlags bits that choose which loaded pages TrySave refreshes; they are cleared after
   /// each refresh pass and on an employee switch.
   /// </summary>
   private ChangeFlags changeDeltas;
   /// <summary>
   /// ChangeKind bits that choose which page's save runs and whether switching employees asks
   /// first; zero means nothing is waiting to be saved.
   /// </summary>
   private ChangeKind changeTypes;
   private System.ComponentModel.IContainer components;
   private System.Windows.Forms.TabControl tabCtrl;
   private System.Windows.Forms.TabPage cc_leavesPg;
   private System.Windows.Forms.TabPage profilePg;
   private System.Windows.Forms.ListBox employeeLb;
   private System.Windows.Forms.ContextMenuStrip empLbCtxMenu;
   private System.Windows.Forms.ToolStripMenuItem removeTsmi;
   private System.Windows.Forms.ToolStripMenuItem empEdiTsmi;
   private System.Windows.Forms.ToolStripMenuItem viewPropertiesTsmi;
   private RecordEditorPanel profileSheet;
   private System.Windows.Forms.TabPage attributesPg;
   private ScheduleView scheduleView;
   private System.Windows.Forms.TabPage payrollPg;
   private System.Windows.Forms.Panel lw_cl_addr_box;
   private System.Windows.Forms.Label addresstxt;
   private System.Windows.Forms.PictureBox pictureBox1;
   private System.Windows.Forms.TabPage sl_leavesPg;
   private ResultsGridControl sl_sheetPg;
   private System.Windows.Forms.SplitContainer empLbPnl;
   private System.Windows.Forms.TabPage miscellaneousPg;
   private SelectionPanel miscellaneousSheet;
   /// <summary>
   /// While true, NotifyChanged drops reports, so loading or refreshing a page does not count as an
   /// edit.
   /// </summary>
   private bool changesUnderway;
   private Folder cmdEngine;
   /// <summary>
   /// Pages already loaded for the current employee; a page can appear twice, which is harmless
   /// because it is only tested with Contains.
   /// </summary>
   private List<TabPage> hasGrid = new List<TabPage> ();

   public EmployeePropertiesForm (StaffRoster employee, ItemAction2 initialTab, Folder folder) {
      InitializeComponent ();
      this.GetHostForm ().FormBorderStyle = FormBorderStyle.Sizable;
      this.GetHostForm ().AutoSize = false;
      this.GetHostForm ().SetResizable (true);
      this.SetPadding (default (Padding));
      this.SetOwner (folder);
      this.Dock = DockStyle.Fill;
      // Size and splitter width come from user settings, which OnHostClosing writes back, so the
      // layout persists between openings.
      this.GetHostForm ().Size = SOLMERENRoster.Properties.Settings.Default.EmpPropertiesFormSize;
      this.empLbPnl.SplitterDistance = SOLMERENRoster.Properties.Settings.Default.EmpPropertiesEmpLbPnlWidth;

      this.scheduleView = new ScheduleView ();
      this.entriesEditor = new ListEditor<StaffRoster> ();
      this.rosterSchedule = new RosterScheduleControl ();
      this.attributesPg.Controls.Add (this.scheduleView);
      this.cc_leavesPg.Controls.Add (this.entriesEditor);
      this.payrollPg.Controls.Add (this.rosterSchedule);
      this.scheduleView.Dock = DockStyle.Fill;
      this.entriesEditor.Dock = DockStyle.Fill;
      this.rosterSchedule.Dock = DockStyle.Fill;

      // The employee must be set before the editors are wired, because they receive this control
      // as their controller and read the employee through it.
      this.selEmployee = employee;
      this.scheduleView.SetModel (this);
      this.profileSheet.SetController (this);
      this.profileSheet.AddTooltips (this.GetHelpStrings ());
      this.entriesEditor.SetSubject (this.selEmployee);
      this.entriesEditor.SetController (this);
      this.rosterSchedule.RegisterHelpTexts (this.GetHelpStrings ());
      this.rosterSchedule.SetPresenter (this);
      this.rosterSchedule.BindEvents ();
      this.sl_sheetPg.SetController (this);
      this.sl_sheetPg.RegisterLocalizedControls (this.GetHelpStrings ());
      this.miscellaneousSheet.SetHost (this);
      this.miscellaneousSheet.AddControlText (this.GetHelpStrings ());

      UpdateTitle ();
      // Busy is raised so that filling the first page is not recorded as an edit.
      SetBusy (true);

      // Only four of the six pages can be chosen as the starting page here.
      TabPage initialPage = null;
      switch (initialTab) {
      case ItemAction2.Schedule:
         initialPage = this.attributesPg;
         break;
      case ItemAction2.Entries:
         initialPage = this.cc_leavesPg;
         break;
      case ItemAction2.Details:
         initialPage = this.profilePg;
         break;
      case ItemAction2.Results:
         initialPage = this.sl_leavesPg;
         break;
      }
      // The page is loaded before the Selecting handler is attached at the end, so setting
      // SelectedTab does not load it a second time.
      LoadTab (initialPage);
      this.tabCtrl.SelectedTab = initialPage;

      // Only changeTypes is reset here; changeDeltas stays as it is.
      ClearPendingChanges ();
      FillEmployeeList ();
      CreateChangeLogs ();
      SetBusy (false);

      this.tabCtrl.Selecting += this.tabCtrl_Selecting;

      // The entry is matched by reference; if none matches, nothing is selected and prevEmpLbIdx
      // stays 0.
      for (int i = 0; i < this.employeeLb.Items.Count; i++) {
         if ((this.employeeLb.Items [i] as ComboItem<StaffRoster>).GetItem () == this.selEmployee) {
            this.employeeLb.SelectedIndex = i;
            this.prevEmpLbIdx = i;
            break;
         }
      }
      // Both handlers are attached after the initial selection, so setting SelectedIndex above
      // does not run the switch logic.
      this.employeeLb.SelectedIndexChanged += this.employeeLb_SelectedIndexChanged;
      this.tabCtrl.Deselecting += this.tabCtrl_Deselecting;
   }

   /// <summary>
   /// True if any of the given bits are recorded, e.g. Shifts | Entries matches when either one
   /// alone is set.
   /// </summary>
   private bool HasChangeFlags (ChangeFlags flags) {
      return ((int)this.changeDeltas & (int)flags) > 0;
   }

   private bool HasChangeKind (ChangeKind kind) {
      return ((int)this.changeTypes & (int)kind) > 0;
   }

   public bool IsBusy => this.changesUnderway;

   public void SetBusy (bool busy) {
      this.changesUnderway = busy;
   }

   /// <summary>
   /// Returns whichever pending log is current; TrySave and CreateChangeLogs replace the instance,
   /// so a reference held across those calls points at a retired log.
   /// </summary>
   public ConsolidatedCommand DeletionQueue => this.ongoingEmpDelAction;

   public ToolTip ToolTip => this.GetToolTipComponent ();

   public Folder Owner => this.cmdEngine;

   private void SetOwner (Folder value) {
      this.cmdEngine = value;
   }

   public CatalogItem2 Schedule => this.selEmployee.GetEmployee ();

   public StaffRoster CurrentEmployee () {
      return this.selEmployee;
   }

   public EntityCatalog Catalog => this.GetSession ();

   /// <summary>
   /// Bits accumulate by OR until a save or switch clears them; a call with only delta bits
   /// schedules a refresh but does not enable the button.
   /// </summary>
   public void NotifyChanged (ChangeKind mods, ChangeFlags delta) {
      if (!IsBusy) {
         this.changeTypes |= mods;
         this.changeDeltas |= delta;
         if (mods != 0) {
            this.GetHelpButton ().Enabled = true;
         }
      }
   }

   /// <summary>
   /// Both logs are replaced, dropping what they held, so any undoMgr history must be sent to
   /// CommandHistory before this runs; the undo log's title carries the employee's name.
   /// </summary>
   private void CreateChangeLogs () {
      this.undoMgr = new ChangeLog (Strings.Get (607446206) + this.selEmployee.GetEmployeeName ());
      this.ongoingEmpDelAction = new ChangeLog (Strings.Get (607449015));
   }

   /// <summary>
   /// Clears only the change kinds and disables the button; callers that also need the refresh
   /// flags reset do that themselves.
   /// </summary>
   private void ClearPendingChanges () {
      this.changeTypes = 0;
      this.GetHelpButton ().Enabled = false;
   }

   private void UpdateTitle () {
      string empName = this.selEmployee.GetEmployeeName ();
      this.SetHostText (Strings.Get (607446183) + empName);
   }

   /// <summary>
   /// Rebuilds the list from the owner's bookmarks sorted by name, each wrapped with its name as
   /// the shown text; BeginUpdate and EndUpdate hold off repainting until all items are added.
   /// </summary>
   private void FillEmployeeList () {
      this.employeeLb.BeginUpdate ();
      this.employeeLb.Items.Clear ();
      List<StaffRoster> employees = new List<StaffRoster> (this.Owner.Bookmarks ());
      employees.Sort (new Comparison<StaffRoster> (EntryComparers.CompareByName));
      this.employeeLb.Items.AddRange (employees.Select ((StaffRoster item) => {
         var treeNode = new ComboItem<StaffRoster> ();
         treeNode.SetItem (item);
         treeNode.Description = item.GetEmployeeName ();
         return treeNode;
      }).ToArray ());
      this.employeeLb.EndUpdate ();
   }

   private void employeeLb_SelectedIndexChanged (object sender, EventArgs e) {
      ComboItem<StaffRoster> newEmpToSel = this.employeeLb.SelectedItem as ComboItem<StaffRoster>;
      // A null selection, such as after the list is cleared, and reselecting the current employee
      // are both ignored.
      if (newEmpToSel == null || newEmpToSel.GetItem () == null || newEmpToSel.GetItem () == this.selEmployee) {
         return;
      }
      // The user is asked only when change kinds are recorded; refresh flags alone switch without
      // a prompt.
      if (this.changeTypes != 0) {
         var res = MessageDialogs.ShowQuestion (Strings.Get (607513708), MessageBoxButtons.YesNoCancel, new string [0]);
         if (res == DialogResult.Cancel) {
            // block switching
            this.employeeLb.SelectedIndexChanged -= this.employeeLb_SelectedIndexChanged;
            this.employeeLb.SelectedIndex = this.prevEmpLbIdx;
            this.employeeLb.SelectedIndexChanged += this.employeeLb_SelectedIndexChanged;
            return;
         }
         else if (res == DialogResult.Yes) {
            // Saving commits here, so pending changes join undoMgr, and the log is then sent to
            // the global history before CreateChangeLogs below replaces it.
            if (!TrySave (true, false)) {
               // block switching
               this.employeeLb.SelectedIndexChanged -= this.employeeLb_SelectedIndexChanged;
               this.employeeLb.SelectedIndex = this.prevEmpLbIdx;
               this.employeeLb.SelectedIndexChanged += this.employeeLb_SelectedIndexChanged;
               return;
            }
            if (this.undoMgr.Count () > 0) {
               CommandHistory.GetInstance ().RecordCommand (this.undoMgr);
            }
         }
         else if (res == DialogResult.No) {
            // Changes already applied on earlier tab switches are rolled back before the new
            // employee is loaded.
            if (this.ongoingEmpDelAction.Count () > 0) {
               this.ongoingEmpDelAction.Undo ();
            }
            // don't save - revert to db state
            ClearPendingChanges ();
         }
      }

      // load the value in newEmpToSel
      this.changesUnderway = true;
      this.selEmployee = newEmpToSel.GetItem ();
      this.prevEmpLbIdx = this.employeeLb.SelectedIndex;
      this.entriesEditor.SetSubject (this.selEmployee);

      // Forgetting the loaded pages makes every other page reload for the new employee when it is
      // next selected; only the current page is loaded now.
      this.hasGrid.Clear ();
      LoadTab (this.tabCtrl.SelectedTab);
      this.changesUnderway = false;

      UpdateTitle ();
      CreateChangeLogs ();
      // clear all potential operations remaining
      // since we have just switched to another employee
      this.changeDeltas = 0;
      ClearPendingChanges ();
   }

   protected override void OnHostClosing (FormClosingEventArgs e) {
      base.OnHostClosing (e);

      // OK commits and skips the reload because the form is closing; a failed save keeps the form
      // open.
      if (this.GetDialogResult () == DialogResult.OK) {
         if (!TrySave (true, true)) {
            e.Cancel = true;
         }
      }
      else if (this.GetDialogResult () == DialogResult.Cancel) {
         // Cancel rolls back only the uncommitted log; changes already committed into undoMgr stay
         // applied.
         this.ongoingEmpDelAction.Undo ();
      }

      // Recorded history goes to the global CommandHistory once closing goes ahead, even when
      // Cancel was chosen.
      if (!e.Cancel && this.undoMgr.Count () > 0) {
         CommandHistory.GetInstance ().RecordCommand (this.undoMgr);
      }

      // save form's size and splitter distance when closing
      SOLMERENRoster.Properties.Settings.Default.EmpPropertiesFormSize = this.GetHostForm ().Size;
      SOLMERENRoster.Properties.Settings.Default.EmpPropertiesEmpLbPnlWidth = this.empLbPnl.SplitterDistance;
   }

   protected override void OnInitialized () {
      base.OnInitialized ();

      // With no change kinds recorded, SaveCurrentTab reaches its final line and returns true, so
      // the button starts disabled; it is enabled only if saving the current page fails.
      this.GetHelpButton ().Enabled = !this.TrySave (true, false);
   }

   /// <summary>
   /// With commitChanges, the pending changes move into undoMgr and the current page saves there,
   /// and on success the change kinds are cleared; without it, the page saves into the pending log
   /// and the change kinds stay, so switching still prompts. Example: a tab deselect runs
   /// TrySave(false, false), which logs changes as pending; closing with OK then runs TrySave(true,
   /// true), which moves them into undoMgr, saves the page there and skips the refresh pass.
   /// </summary>
   private bool TrySave (bool commitChanges = true, bool skipReloadIfSaved = false) {
      if (commitChanges && this.ongoingEmpDelAction.Count () > 0) {
         foreach (Change change in this.ongoingEmpDelAction.GetChanges ()) {
            this.undoMgr.Add (change);
         }
         // A fresh pending log is needed because its old changes now live in undoMgr and must not
         // be undone by a later Cancel.
         this.ongoingEmpDelAction = new ChangeLog (Strings.Get (607449015));
      }

      bool retVal = SaveCurrentTab (commitChanges ? this.undoMgr : this.ongoingEmpDelAction);

      this.changesUnderway = true;

      // The refresh pass runs unless the caller asked to skip it and the save succeeded; a failed
      // save always refreshes.
      if (!skipReloadIfSaved || !retVal) {
         // Only pages already loaded are refreshed; the others load fresh when they are next
         // selected.
         if (HasChangeFlags (ChangeFlags.Shifts | ChangeFlags.Entries) && this.hasGrid.Contains (this.profilePg)) {
            this.profileSheet.LoadFromRecord ();
         }
         if (HasChangeFlags (ChangeFlags.Shifts) && this.hasGrid.Contains (this.attributesPg)) {
            this.scheduleView.Refresh ();
         }
         if (HasChangeFlags (ChangeFlags.Categories) && this.hasGrid.Contains (this.cc_leavesPg)) {
            this.entriesEditor.SetDisplayOptions (Registry.GetTypeInfoMap ().Values.Where (o => o.IsEnabled ()).ToList ());
         }
         if (HasChangeFlags (ChangeFlags.Entries) && this.hasGrid.Contains (this.cc_leavesPg)) {
            UpdateAddressWarning ();
         }
         if (HasChangeFlags (ChangeFlags.Roster) && this.hasGrid.Contains (this.payrollPg)) {
            this.rosterSchedule.ReloadEntries ();
         }
         if (HasChangeFlags (ChangeFlags.Totals | ChangeFlags.Results) && this.hasGrid.Contains (this.sl_leavesPg)) {
            this.sl_sheetPg.RequestRefresh ();
         }
         // A name change re-sorts and relabels the list and the title.
         if (HasChangeFlags (ChangeFlags.Name)) {
            FillEmployeeList ();
            UpdateTitle ();
         }
         // Refresh flags are cleared only when the pass ran, so with a successful skipped reload
         // they carry over to the next save.
         this.changeDeltas = 0;
      }

      this.changesUnderway = false;

      if (retVal) {
         if (commitChanges) {
            this.changeTypes = 0;
         }
      }
      return retVal;
   }

   /// <summary>
   /// Only the selected page is saved, and only when its change kind is recorded; in every other
   /// case the result is true. The payroll page writes nothing to the log and reports
   /// AllowsEditing. Example: the miscellaneous page with Selection recorded returns the result of
   /// ApplyChanges, and with no Selection recorded it returns true.
   /// </summary>
   private bool SaveCurrentTab (ChangeLog log) {
      TabPage selTab = this.tabCtrl.SelectedTab;
      if (selTab == this.profilePg && HasChangeKind (ChangeKind.Details)) {
         return this.profileSheet.TrySave (log);
      }
      if (selTab == this.cc_leavesPg && HasChangeKind (ChangeKind.Entries)) {
         return this.entriesEditor.TrySave (log);
      }
      if (selTab == this.attributesPg && HasChangeKind (ChangeKind.Schedule)) {
         return this.scheduleView.TryCommitSelection (log);
      }
      if (selTab == this.payrollPg && HasChangeKind (ChangeKind.Roster)) {
         return this.rosterSchedule.AllowsEditing ();
      }
      return selTab != this.miscellaneousPg || !HasChangeKind (ChangeKind.Selection) || this.miscellaneousSheet.ApplyChanges (log);
   }

   /// <summary>
   /// A page is loaded only on its first selection for the current employee, with busy raised so
   /// that loading does not record edits.
   /// </summary>
   private void tabCtrl_Selecting (object sender, TabControlCancelEventArgs e) {
      if (!this.hasGrid.Contains (e.TabPage)) {
         this.changesUnderway = true;

         LoadTab (e.TabPage);

         this.changesUnderway = false;
      }
   }

   /// <summary>
   /// Deselecting fires before the next page's Selecting, so the current page saves without
   /// committing before another page loads; a failed save keeps the user on the page.
   /// </summary>
   private void tabCtrl_Deselecting (object sender, TabControlCancelEventArgs e) {
      if (!this.TrySave (false, false)) {
         e.Cancel = true;
      }
   }

   /// <summary>
   /// Any page not listed throws, so a new tab needs its own branch here; the page is marked as
   /// loaded only after its load succeeds.
   /// </summary>
   private void LoadTab (TabPage newTabPage) {
      if (newTabPage == this.attributesPg) {
         this.scheduleView.Refresh ();
      }
      else if (newTabPage == this.cc_leavesPg) {
         this.UpdateAddressWarning ();

         this.entriesEditor.SetDisplayOptions (Registry.GetTypeInfoMap ().Values.Where (o => o.IsEnabled ()).ToList ());
      }
      else if (newTabPage == this.profilePg) {
         this.profileSheet.LoadFromRecord ();
      }
      else if (newTabPage == this.payrollPg) {
         this.rosterSchedule.ReloadEntries ();
      }
      else if (newTabPage == this.sl_leavesPg) {
         this.sl_sheetPg.RequestRefresh ();
      }
      else if (newTabPage == this.miscellaneousPg) {
         this.miscellaneousSheet.RefreshRows ();
      }
      else {
         throw new ArgumentException ($"Unexpected new TabPage: {newTabPage.Name}");
      }

      this.hasGrid.Add (newTabPage);
   }

   /// <summary>
   /// The warning panel is shown only while the owner is not loaded and at least one of its records
   /// falls within the current employee's range; the page is then invalidated with its children so
   /// the change repaints.
   /// </summary>
   private void UpdateAddressWarning () {
      if (!this.Owner.IsLoaded ()) {
         if (this.Owner.Records ().Any (this.IsRecordInRange)) {
            this.lw_cl_addr_box.Visible = true;
         }
         else {
            this.lw_cl_addr_box.Visible = false;
         }
      }
      else {
         // hide lw_cl_addr_box
         this.lw_cl_addr_box.Visible = false;
      }
      this.cc_leavesPg.Invalidate (true);
   }

   private bool IsRecordInRange (DayRecord item) {
      DateTime date = item.GetDate ();
      // The range spans the whole day of the record, e.g. a record at 14:30 gives 00:00 to 23:59
      // of that day.
      return this.selEmployee.GetEmployee ().IsDateWithinRange (new TimeRange (date.Date, DateTimeExtensions.WithHourAndMinute (item.GetDate (), 23, 59)));
   }

   protected override void Dispose (bool disposing) {
      // Components are disposed only on an explicit dispose, not from a finalizer.
      if (disposing && ((components != null))) {
         components.Dispose ();
      }
      base.Dispose (disposing);
   }

   /// <summary>
   /// Builds the static layout: the employee list in the splitter's left panel and the tab control
   /// in its right panel. The schedule, entries and payroll editors are added to their pages later
   /// in the constructor, and the editors created here get a null controller until the constructor
   /// wires them.
   /// </summary>
   private void InitializeComponent () {
      this.components = new System.ComponentModel.Container ();
      this.tabCtrl = new System.Windows.Forms.TabControl ();
      this.attributesPg = new System.Windows.Forms.TabPage ();
      this.cc_leavesPg = new System.Windows.Forms.TabPage ();
      this.lw_cl_addr_box = new System.Windows.Forms.Panel ();
      this.addresstxt = new System.Windows.Forms.Label ();
      this.pictureBox1 = new System.Windows.Forms.PictureBox ();
      this.sl_leavesPg = new System.Windows.Forms.TabPage ();
      this.sl_sheetPg = new ResultsGridControl ();
      this.profilePg = new System.Windows.Forms.TabPage ();
      this.profileSheet = new RecordEditorPanel ();
      this.payrollPg = new System.Windows.Forms.TabPage ();
      this.miscellaneousPg = new System.Windows.Forms.TabPage ();
      this.miscellaneousSheet = new SelectionPanel ();
      this.empLbCtxMenu = new System.Windows.Forms.ContextMenuStrip (this.components);
      this.viewPropertiesTsmi = new System.Windows.Forms.ToolStripMenuItem ();
      this.empEdiTsmi = new System.Windows.Forms.ToolStripMenuItem ();
      this.removeTsmi = new System.Windows.Forms.ToolStripMenuItem ();
      this.employeeLb = new System.Windows.Forms.ListBox ();
      this.empLbPnl = new System.Windows.Forms.SplitContainer ();
      this.tabCtrl.SuspendLayout ();
      this.cc_leavesPg.SuspendLayout ();
      this.lw_cl_addr_box.SuspendLayout ();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit ();
      this.sl_leavesPg.SuspendLayout ();
      this.profilePg.SuspendLayout ();
      this.miscellaneousPg.SuspendLayout ();
      this.empLbCtxMenu.SuspendLayout ();
      this.empLbPnl.Panel1.SuspendLayout ();
      this.empLbPnl.Panel2.SuspendLayout ();
      this.empLbPnl.SuspendLayout ();
      this.SuspendLayout ();
      // 
      // tabCtrl
      // 
      this.tabCtrl.Controls.Add (this.attributesPg);
      this.tabCtrl.Controls.Add (this.cc_leavesPg);
      this.tabCtrl.Controls.Add (this.sl_leavesPg);
      this.tabCtrl.Controls.Add (this.profilePg);
      this.tabCtrl.Controls.Add (this.payrollPg);
      this.tabCtrl.Controls.Add (this.miscellaneousPg);
      this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabCtrl.Location = new System.Drawing.Point (0, 0);
      this.tabCtrl.Name = "tabCtrl";
      this.tabCtrl.SelectedIndex = 0;
      this.tabCtrl.Size = new System.Drawing.Size (866, 541);
      this.tabCtrl.TabIndex = 3;
      // 
      // attributesPg
      // 
      this.attributesPg.Location = new System.Drawing.Point (4, 22);
      this.attributesPg.Name = "attributesPg";
      this.attributesPg.Padding = new System.Windows.Forms.Padding (3);
      this.attributesPg.Size = new System.Drawing.Size (858, 515);
      this.attributesPg.TabIndex = 0;
      this.attributesPg.Text = "Attributes";
      this.attributesPg.UseVisualStyleBackColor = true;
      // 
      // cc_leavesPg
      // 
      this.cc_leavesPg.AutoScroll = true;
      this.cc_leavesPg.Controls.Add (this.lw_cl_addr_box);
      this.cc_leavesPg.Location = new System.Drawing.Point (4, 22);
      this.cc_leavesPg.Name = "cc_leavesPg";
      this.cc_leavesPg.Padding = new System.Windows.Forms.Padding (3);
      this.cc_leavesPg.Size = new System.Drawing.Size (858, 515);
      this.cc_leavesPg.TabIndex = 2;
      this.cc_leavesPg.Text = "CC Leaves";
      this.cc_leavesPg.UseVisualStyleBackColor = true;
      // 
      // lw_cl_addr_box
      // 
      this.lw_cl_addr_box.Controls.Add (this.addresstxt);
      this.lw_cl_addr_box.Controls.Add (this.pictureBox1);
      this.lw_cl_addr_box.Location = new System.Drawing.Point (3, 3);
      this.lw_cl_addr_box.Name = "lw_cl_addr_box";
      this.lw_cl_addr_box.Size = new System.Drawing.Size (582, 39);
      this.lw_cl_addr_box.TabIndex = 0;
      // 
      // addresstxt
      // 
      this.addresstxt.AutoSize = true;
      this.addresstxt.Location = new System.Drawing.Point (29, 12);
      this.addresstxt.Name = "addresstxt";
      this.addresstxt.Size = new System.Drawing.Size (524, 13);
      this.addresstxt.TabIndex = 2;
      this.addresstxt.Text = "Employee has uncommitted data entries at home address, uncommitted data will be d" +
 "isplat   \r\n         at location address.";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = Resources2.LoadBitmap37 ();
      this.pictureBox1.Location = new System.Drawing.Point (7, 8);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size (20, 20);
      this.pictureBox1.TabIndex = 1;
      this.pictureBox1.TabStop = false;
      // 
      // sl_leavesPg
      // 
      this.sl_leavesPg.Controls.Add (this.sl_sheetPg);
      this.sl_leavesPg.Location = new System.Drawing.Point (4, 22);
      this.sl_leavesPg.Name = "sl_leavesPg";
      this.sl_leavesPg.Padding = new System.Windows.Forms.Padding (3);
      this.sl_leavesPg.Size = new System.Drawing.Size (858, 515);
      this.sl_leavesPg.TabIndex = 5;
      this.sl_leavesPg.Text = "SL Leaves";
      this.sl_leavesPg.UseVisualStyleBackColor = true;
      // 
      // sl_sheetPg
      // 
      this.sl_sheetPg.AutoScroll = true;
      this.sl_sheetPg.BackColor = System.Drawing.Color.Transparent;
      this.sl_sheetPg.Dock = System.Windows.Forms.DockStyle.Fill;
      this.sl_sheetPg.Location = new System.Drawing.Point (3, 3);
      this.sl_sheetPg.Name = "sl_sheetPg";
      this.sl_sheetPg.SetController (null);
      this.sl_sheetPg.Size = new System.Drawing.Size (852, 509);
      this.sl_sheetPg.TabIndex = 0;
      // 
      // profilePg
      // 
      this.profilePg.Controls.Add (this.profileSheet);
      this.profilePg.Location = new System.Drawing.Point (4, 22);
      this.profilePg.Name = "profilePg";
      this.profilePg.Padding = new System.Windows.Forms.Padding (3);
      this.profilePg.Size = new System.Drawing.Size (858, 515);
      this.profilePg.TabIndex = 3;
      this.profilePg.Text = "Profile";
      this.profilePg.UseVisualStyleBackColor = true;
      // 
      // profileSheet
      // 
      this.profileSheet.AutoScroll = true;
      this.profileSheet.BackColor = System.Drawing.Color.Transparent;
      this.profileSheet.Dock = System.Windows.Forms.DockStyle.Fill;
      this.profileSheet.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.profileSheet.Location = new System.Drawing.Point (3, 3);
      this.profileSheet.Name = "profileSheet";
      this.profileSheet.SetController (null);
      this.profileSheet.Size = new System.Drawing.Size (852, 509);
      this.profileSheet.TabIndex = 0;
      // 
      // payrollPg
      // 
      this.payrollPg.Location = new System.Drawing.Point (4, 22);
      this.payrollPg.Name = "payrollPg";
      this.payrollPg.Padding = new System.Windows.Forms.Padding (3);
      this.payrollPg.Size = new System.Drawing.Size (858, 515);
      this.payrollPg.TabIndex = 4;
      this.payrollPg.Text = "Payroll";
      this.payrollPg.UseVisualStyleBackColor = true;
      // 
      // miscellaneousPg
      // 
      this.miscellaneousPg.Controls.Add (this.miscellaneousSheet);
      this.miscellaneousPg.Location = new System.Drawing.Point (4, 22);
      this.miscellaneousPg.Name = "miscellaneousPg";
      this.miscellaneousPg.Padding = new System.Windows.Forms.Padding (3);
      this.miscellaneousPg.Size = new System.Drawing.Size (858, 515);
      this.miscellaneousPg.TabIndex = 6;
      this.miscellaneousPg.Text = "Miscellaneous";
      this.miscellaneousPg.UseVisualStyleBackColor = true;
      // 
      // miscellaneousSheet
      // 
      this.miscellaneousSheet.Dock = System.Windows.Forms.DockStyle.Fill;
      this.miscellaneousSheet.Location = new System.Drawing.Point (3, 3);
      this.miscellaneousSheet.Name = "miscellaneousSheet";
      this.miscellaneousSheet.SetHost (null);
      this.miscellaneousSheet.Size = new System.Drawing.Size (852, 509);
      this.miscellaneousSheet.TabIndex = 0;
      // 
      // empLbCtxMenu
      // 
      this.empLbCtxMenu.Items.AddRange (new System.Windows.Forms.ToolStripItem [] {
         this.viewPropertiesTsmi,
         this.empEdiTsmi,
         this.removeTsmi});
      this.empLbCtxMenu.Name = "empLbCtxMenu";
      this.empLbCtxMenu.Size = new System.Drawing.Size (186, 70);
      // 
      // viewPropertiesTsmi
      // 
      this.viewPropertiesTsmi.Name = "viewPropertiesTsmi";
      this.viewPropertiesTsmi.Size = new System.Drawing.Size (185, 22);
      this.viewPropertiesTsmi.Text = "&View Properties...";
      // 
      // empEdiTsmi
      // 
      this.empEdiTsmi.Name = "empEdiTsmi";
      this.empEdiTsmi.Size = new System.Drawing.Size (185, 22);
      this.empEdiTsmi.Text = "&Edit Employee...";
      // 
      // removeTsmi
      // 
      this.removeTsmi.Name = "removeTsmi";
      this.removeTsmi.Size = new System.Drawing.Size (185, 22);
      this.removeTsmi.Text = "&Remove from Roster";
      // 
      // employeeLb
      // 
      this.employeeLb.Dock = System.Windows.Forms.DockStyle.Fill;
      this.employeeLb.FormattingEnabled = true;
      this.employeeLb.Location = new System.Drawing.Point (0, 0);
      this.employeeLb.Name = "employeeLb";
      this.employeeLb.Size = new System.Drawing.Size (175, 541);
      this.employeeLb.TabIndex = 0;
      // 
      // empLbPnl
      // 
      this.empLbPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.empLbPnl.Location = new System.Drawing.Point (0, 0);
      this.empLbPnl.Name = "empLbPnl";
      // 
      // empLbPnl.Panel1
      // 
      this.empLbPnl.Panel1.Controls.Add (this.employeeLb);
      // 
      // empLbPnl.Panel2
      // 
      this.empLbPnl.Panel2.Controls.Add (this.tabCtrl);
      this.empLbPnl.Size = new System.Drawing.Size (1045, 541);
      // The constructor overrides this distance with the saved user setting.
      this.empLbPnl.SplitterDistance = 175;
      this.empLbPnl.TabIndex = 1;
      // 
      // EmployeeProperties
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = false;
      this.Controls.Add (this.empLbPnl);
      this.Name = "EmployeeProperties";
      this.Padding = new System.Windows.Forms.Padding (0, 0, 15, 0);
      this.Size = new System.Drawing.Size (1060, 541);
      this.tabCtrl.ResumeLayout (false);
      this.cc_leavesPg.ResumeLayout (false);
      this.lw_cl_addr_box.ResumeLayout (false);
      this.lw_cl_addr_box.PerformLayout ();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit ();
      this.sl_leavesPg.ResumeLayout (false);
      this.profilePg.ResumeLayout (false);
      this.miscellaneousPg.ResumeLayout (false);
      this.empLbCtxMenu.ResumeLayout (false);
      this.empLbPnl.Panel1.ResumeLayout (false);
      this.empLbPnl.Panel2.ResumeLayout (false);
      this.empLbPnl.ResumeLayout (false);
      this.ResumeLayout (false);

   }
}
