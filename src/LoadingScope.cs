using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

/// <summary>
/// Dialog control for the entries of the session's catalogue; in copy mode it instead copies the
/// current folder into one new entry, with a second view listing all users.
/// </summary>
[ChoiceItem(Severity.High, "WIZ0005")]
internal sealed class LoadingScope : ValidatingUserControl, IRecordController, IRosterView
{
    #region Fields

    /// <summary>
    /// Index of the entry last selected inside <see cref="sideList"/>.
    /// </summary>
    private int selectedIndex;

    /// <summary>
    /// Last user changes in the current dialog box.
    /// </summary>
    private ChangeKind pendingChanges = (ChangeKind)0;

    /// <summary>
    /// Entities which have been potentially affected by the actions stored in <see cref="pendingChanges"/>.
    /// </summary>
    private ChangeFlags affectedEntities = (ChangeFlags)0;

    /// <summary>
    /// Actions the user makes in the current dialog box are stored here when the user
    /// applies these actions.
    /// </summary>
    private ChangeLog changeLog;

    /// <summary>
    /// Indicates whether the user copies the data of the current folder into a new entry
    /// instead of editing the entries of the list.
    /// </summary>
    private bool copyMode = false;

    /// <summary>
    /// Indicates that the selection of <see cref="sideList"/> is being changed by the code
    /// and must not be handled.
    /// </summary>
    private bool suppressSelectionEvent = false;

    /// <summary>
    /// Panel showing all users; only used in copy mode.
    /// </summary>
    private UserOverviewPanel userPanel = null;

    /// <summary>
    /// Label shown when there are no entries.
    /// </summary>
    private Label noSidesLabel = null;

    /// <summary>
    /// Holds all components.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Contains all available entries.
    /// </summary>
    private ListBox sideList;

    /// <summary>
    /// User control that contains the editor of the selected entry.
    /// </summary>
    private RecordEditorPanel editor;

    /// <summary>
    /// Top panel holds buttons and radio buttons.
    /// </summary>
    private FlowLayoutPanel topPanel;

    /// <summary>
    /// Button that opens the editor to create a new entry.
    /// </summary>
    private Button newButton;

    /// <summary>
    /// Button that deletes the selected entry after a confirmation.
    /// </summary>
    private Button deleteButton;

    /// <summary>
    /// RadioButton for dialog box mode "edit entry".
    /// </summary>
    private RadioButton sidesRadio;

    /// <summary>
    /// RadioButton for dialog box mode "look at all users".
    /// </summary>
    private RadioButton usersRadio;

    /// <summary>
    /// Middle panel showing <see cref="sideList"/> and <see cref="editor"/>.
    /// </summary>
    private FlowLayoutPanel middlePanel;

    /// <summary>
    /// Saves pending changes and opens the import dialog.
    /// </summary>
    private Button importButton;

    /// <summary>
    /// <see cref="Folder"/> object whose entries are handled, taken from the session when the dialog is created.
    /// </summary>
    private Folder host = null;

    /// <summary>
    /// Holds <c>true</c> while the widgets are loaded, else <c>false</c>.
    /// Is needed because the widgets report changes during loading.
    /// </summary>
    private bool updating = false;

    /// <summary>
    /// <see cref="CatalogItem2"/> object which represents the currently selected entry.
    /// Is <c>null</c> when editing a new entry.
    /// </summary>
    private CatalogItem2 selectedEntry = null;

    #endregion

    #region Constructors

    /// <summary>
    /// copyMode is fixed for the dialog's lifetime; it decides which widgets exist and whether the
    /// list is shown at all.
    /// </summary>
    public LoadingScope(bool copyMode)
    {
        InitializeComponent();

        this.copyMode = copyMode;

        this.SetHostText(Strings.Get(607441218));

        // The host folder is read once here; a null session leaves it null, and copy mode then
        // depends on CurrentHost() being set.
        this.SetCurrentHost(GetSession() == null ? null : GetSession().GetSelectedEntry());

        this.changeLog = new ChangeLog("dlg-user-lastin");


        this.editor.SetController(this);
        this.editor.AddTooltips(this.GetHelpStrings());

        // The handler ignores selection changes made by code, which set suppressSelectionEvent
        // around their own SelectedIndex writes.
        this.sideList.SelectedIndexChanged += delegate(object o, EventArgs e) { if (!suppressSelectionEvent) { this.ShowSelection(false); } };

        // Widgets report changes while they are filled; updating stays true until the end of the
        // constructor so NotifyChanged ignores them.
        this.SetUpdating(true);
        if (this.copyMode)
        {
            // userPanel is created only in copy mode, so every later use of it must sit behind a
            // copy-mode or usersRadio check.
            userPanel = new UserOverviewPanel(this.CurrentHost());
            userPanel.AddValidityChangedHandler(this.OnValidityChanged);
            userPanel.Visible = false;
            newButton.Visible = deleteButton.Visible = false;
            sidesRadio.Checked = true;
            sideList.Visible = false;
            middlePanel.Controls.Add(userPanel);
            // In copy mode the editor starts on a new, unselected entry, because the list is
            // hidden.
            ShowSelection(true);
            this.topPanel.Padding = new Padding(15, 0, 0, 0);
        }
        else
        {
            // Filling the list must not trigger ShowSelection before the editor has a controller
            // and the dialog is set up.
            suppressSelectionEvent = true;
            this.ReloadList();
            suppressSelectionEvent = false;
            usersRadio.Visible = sidesRadio.Visible = false;
            if (this.GetSession().GetActiveNotes().Length > 0)
            {
                // Selecting index 0 runs ShowSelection through the handler above and loads the
                // first entry by name.
                this.sideList.SelectedIndex = 0;
            }
            else
            {
                this.editor.Hide();
                ShowNoSidesLabel(true);
            }
        }

        this.deleteButton.Visible = !this.copyMode && this.GetSession().GetActiveNotes().Length > 0;
        this.importButton.Visible = !this.copyMode;

        // Clears any change flags set while the first entry was loaded, so the apply button starts
        // disabled.
        this.ResetChanges();
        if (WorkflowController.GetRunning())
        {
            topPanel.Hide();
        }

        this.SetUpdating(false);

        this.SetActiveControl(editor);
        editor.Focus();
        GetHelpStrings().Add(newButton, "dlg_newside");
        GetHelpStrings().Add(deleteButton, "dlg_copyside");
    }

    #endregion

    #region Properties

    /// <summary>
    /// <see cref="Folder"/> object whose entries are handled in this dialog box.
    /// </summary>
    public Folder CurrentHost() => host;

    /// <summary>
    /// Sets a new value to property <see cref="CurrentHost"/>.
    /// </summary>
    /// <param name="value">New value to set inside field <see cref="host"/></param>
    private void SetCurrentHost(Folder value) => host = value;

    /// <summary>
    /// Gets a value indicating whether the widgets displaying the current entry are being loaded.
    /// </summary>
    public bool IsUpdating() => updating;

    /// <summary>
    /// Sets a new value to property <see cref="IsUpdating"/>.
    /// </summary>
    /// <param name="value">New value to set inside field <see cref="updating"/></param>
    public void SetUpdating(bool value) => updating = value;

    /// <summary>
    /// <see cref="CatalogItem2"/> object which represents the currently selected entry.
    /// Is <c>null</c> when editing a new entry.
    /// </summary>
    public CatalogItem2 SelectedEntry() => selectedEntry;

    /// <summary>
    /// Sets a new value to property <see cref="SelectedEntry"/>.
    /// </summary>
    /// <param name="value">New value to set inside field <see cref="selectedEntry"/></param>
    private void SetSelectedEntry(CatalogItem2 value) => selectedEntry = value;

    /// <summary>
    /// <see cref="ToolTip"/> object of the hosting dialog.
    /// </summary>
    public System.Windows.Forms.ToolTip HelpTips() => GetToolTipComponent();

    /// <summary>
    /// <see cref="EntityCatalog"/> object of the current session.
    /// </summary>
    public EntityCatalog GetCatalog() => GetSession();

    /// <summary>
    /// Gives access to the variable <see cref="changeLog"/> for other classes. Please handle this very carefully.
    /// </summary>
    public ConsolidatedCommand ChangeLog() => changeLog;

    #endregion

    #region Functions

    /// <summary>
    /// Collects the changes reported by the editor unless the widgets are being loaded,
    /// and enables the apply button when a change was reported.
    /// </summary>
    public void NotifyChanged(ChangeKind kind, ChangeFlags flags)
    {
        // While widgets are loading, reported changes are dropped, so loading a record never marks
        // the dialog dirty.
        if (!this.IsUpdating())
        {
            this.pendingChanges = pendingChanges | kind;
            this.affectedEntities = affectedEntities | flags;

            // Flags only add up here; a zero kind merges its entity flags without enabling the
            // apply button.
            if (kind != 0)
            {
                GetHelpButton().Enabled = true;
            }
        }
    }
    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Saves anything already pending and enables the apply button only when that save fails.
        this.GetHelpButton().Enabled = !this.SaveChanges(false);
        if (this.editor.Visible)
        {
            this.editor.Focus();
        }
    }
    protected override void OnHostClosing(FormClosingEventArgs a)
    {
        base.OnHostClosing(a);
        if (this.GetDialogResult() == DialogResult.OK)
        {
            // While a workflow runs, an editor with its required fields filled may close without
            // saving.
            if (WorkflowController.GetRunning() && editor.HasRequiredFields())
            {
                a.Cancel = false;
            }
            else if (!SaveChanges(true))
            {
                // A failed save cancels closing so the user can fix the invalid input.
                a.Cancel = true;
            }
        }
        // Changes still in the log are recorded on every close, including Cancel.
        if (changeLog.CommandCount() > 0)
        {
            CommandHistory.GetInstance().RecordCommand(changeLog);
        }
    }
    /// <summary>
    /// Shows the currently selected element in the dialog box.
    /// Saves the currently selected element into a local field.
    /// </summary>
    private void ShowSelection(bool newEntry)
    {
        ComboItem<CatalogItem2> selectedItem;

        // Reselecting the same entry, or an empty item, returns at once so edits are not thrown
        // away.
        if (!newEntry)
        {
            selectedItem = sideList.SelectedItem as ComboItem<CatalogItem2>;
            if (selectedItem == null || selectedItem.GetValue() == null || selectedItem.GetValue() == this.SelectedEntry())
            {
                return;
            }
        }
        else
        {
            selectedItem = null;
        }

        // Any earlier status message belongs to the previous entry.
        this.GetHostForm().ClearMessage();

        // Check for unsaved changes.
        if (pendingChanges == ChangeKind.Modified)
        {
            // Only the exact Modified value asks the user; a mix of flags that includes Modified
            // goes on without a question.
            DialogResult result = MessageDialogs.ShowQuestion("ui_botherside", MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Cancel)
            {
                // Cancel moves the list back to the previous entry without running this method
                // again.
                if (!newEntry)
                {
                    suppressSelectionEvent = true;
                    sideList.SelectedIndex = selectedIndex;
                    suppressSelectionEvent = false;
                }
                return;
            }

            if (result == DialogResult.Yes)
            {
                // When the save fails the list returns to the old entry and the invalid edits stay
                // in the editor.
                if (!SaveChanges(false))
                {
                    if (!newEntry)
                    {
                        suppressSelectionEvent = true;
                        sideList.SelectedIndex = selectedIndex;
                        suppressSelectionEvent = false;
                    }
                    return;
                }
                if (changeLog.CommandCount() > 0)
                {
                    CommandHistory.GetInstance().RecordCommand(this.changeLog);
                }
            }
            else if (result == DialogResult.No) // User doesn't want to save, refresh
            {
                ResetChanges();
            }
        }

        // updating is set while the editor loads so loading the new record does not count as a
        // user change.
        SetUpdating(true);
        SetSelectedEntry(selectedItem?.GetValue());
        if (!newEntry)
        {
            this.selectedIndex = sideList.SelectedIndex;
        }
        editor.LoadFromRecord();          // refresh
        SetUpdating(false);

        UpdateTitle();
        // Each entry gets a fresh change log, so undo history never mixes two entries.
        ResetChangeLog();
        affectedEntities = 0;
        ResetChanges();
        // There is nothing to delete while a new entry is being edited.
        deleteButton.Visible = !(SelectedEntry() == null);
    }

    /// <summary>
    /// Replaces <see cref="changeLog"/> by a new one. When <see cref="SelectedEntry"/>
    /// is <c>null</c> the default name is used (this is a new entry),
    /// otherwise the name of the selected entry is appended.
    /// </summary>
    private void ResetChangeLog()
    {
        if (this.SelectedEntry() != null)
        {
            // The log name carries the entry's name, such as "dlg-user-lastin" followed by that
            // name.
            this.changeLog = new ChangeLog("dlg-user-lastin" + SelectedEntry().GetName());
        }
        else
        {
            this.changeLog = new ChangeLog("dlg-user-lastin");
        }
    }

    /// <summary>
    /// Resets the <see cref="ChangeKind"/> flags inside <see cref="pendingChanges"/> and grays out
    /// the <see cref="Button"/> which applies the changes.
    /// </summary>
    private void ResetChanges()
    {
        this.pendingChanges = (ChangeKind)0;
        this.GetHelpButton().Enabled = false;
    }

    /// <summary>
    /// Refills <see cref="sideList"/> with the entries sorted by name.
    /// </summary>
    private void ReloadList()
    {
        sideList.BeginUpdate();
        sideList.Items.Clear();
        // Copies the active notes into a new list so sorting does not reorder the session's array.
        var data = new List<CatalogItem2>(GetSession().GetActiveNotes());
        data.Sort(CompareByName);
        sideList.Items.AddRange(data.Select(ToComboItem).ToArray());
        sideList.EndUpdate();
    }

    private void UpdateTitle()
    {
        if (this.SelectedEntry() != null)
        {
            this.SetHostText("dlg_side" + SelectedEntry().GetName());
        }
        else if (copyMode)
        {
            this.SetHostText(string.Format("dlg_copyof", sidesRadio.Checked ? "dlg_people" : "dlg_sign", CurrentHost().IsLoaded() ? "dlg_registered" : "dlg_unregistered"));
        }
        else
        {
            this.SetHostText("dlg_newside");
        }
    }
    /// <summary>
    /// Adds/removes the <see cref="Label"/> object <see cref="noSidesLabel"/> to/from <see cref="middlePanel"/>.
    /// </summary>
    /// <param name="show">If <c>true</c>, adds the <see cref="Label"/> otherwise removes it</param>
    private void ShowNoSidesLabel(bool show)
    {
        // Hiding detaches the label from its parent and keeps it for reuse.
        if (!show)
        {
            if (this.noSidesLabel != null)
            {
                noSidesLabel.Parent = null;
            }
        }
        else
        {
            // The label is built once; the panel's minimum width of 400 keeps the 300-wide label
            // plus its 20-pixel left margin inside.
            if (this.noSidesLabel == null)
            {
                this.noSidesLabel = new AutoSizeLabel()
                {
                    Text = "ui_nosides",
                    AutoSize = false,
                    Anchor = AnchorStyles.None,
                    Location = new System.Drawing.Point(0, this.middlePanel.Height / 2),
                    Margin = new Padding(20, 3, 3, 3),
                    Width = 300
                };
                this.middlePanel.MinimumSize = new System.Drawing.Size(400, 0);
            }

            this.middlePanel.Controls.Add(noSidesLabel);
        }

    }

    /// <summary>
    /// Saves the content of <see cref="editor"/> (or of <see cref="userPanel"/> when looking at all users)
    /// into <see cref="changeLog"/>. If the content is invalid, the editor informs the user.
    /// 
    /// If <see cref="SelectedEntry"/> is <c>null</c>, the saved entry becomes the selected entry;
    /// in copy mode the data of the current folder is copied into it.
    /// </summary>
    /// <param name="closing"><c>true</c> if the dialog box is being closed;
    /// otherwise <c>false</c>.</param>
    /// <returns><c>true</c> if the changes were saved successfully, 
    /// <c>false</c> otherwise.</returns>
    private bool SaveChanges(bool closing)
    {
        // Nothing to save unless the Modified bit is set; the all-users view always saves because
        // userPanel reports no changes here.
        if ((pendingChanges & ChangeKind.Modified) != ChangeKind.Modified && !usersRadio.Checked)
        {
            return true;
        }

        bool saved;
        if (!this.copyMode || sidesRadio.Checked)
        {
            saved = editor.TrySave(this.changeLog);
        }
        else
        {
            userPanel.ApplyChanges();
            saved = true;
        }

        // A new entry exists only when none is selected and the editor, not the user view, was
        // saved.
        bool newRoster = SelectedEntry() == null && !usersRadio.Checked;

        this.SetUpdating(true);
        if (saved)
        {
            if (newRoster)
            {
                // After a successful save the editor's record becomes the selection, so later
                // saves edit it instead of creating another.
                this.SetSelectedEntry(editor.GetCurrentRecord());

                // Copy the data of the current folder into the new entry
                if (copyMode && sidesRadio.Checked)
                {
                    bool copyDetails = false;
                    // The details question is asked only when the host folder has a parent.
                    if (CurrentHost().Parent() != null)
                    {
                        copyDetails = MessageDialogs.ConfirmFormatted("ui_copydetailstoo") == DialogResult.Yes;
                    }

                    // The copy is queued in the same log as the new entry, so both are recorded
                    // and undone together.
                    var batten = new ItemTask(SelectedEntry(), CurrentHost(), copyDetails);
                    this.changeLog.AddCommand(batten);
                }
            }
        }

        // Reload the list unless the dialog box closes after a successful save.
        if (!closing || !saved)
        {
            // The list is reloaded only when an edit touched what it shows, and never in copy mode
            // where the list is hidden.
            if ((affectedEntities & ChangeFlags.SideList) == ChangeFlags.SideList && !copyMode)
            {
                ReloadList();
                UpdateTitle();
            }

            // The list has been reloaded, so we can reset this flag
            affectedEntities = (ChangeFlags)0;
        }
        this.SetUpdating(false);

        if (saved)
        {
            this.pendingChanges = 0;
            // The log is recorded before being replaced, so the saved commands become undoable.
            CommandHistory.GetInstance().RecordCommand(this.changeLog);
            ResetChangeLog();
        }

        if (saved && !closing)
        {
            this.ReopenHost();

            if (newRoster)
            {
                if (!copyMode)
                {
                    // Selecting the new item in the list loads it through the selection handler
                    // and ShowSelection.
                    ControlExtensions.SelectListItemByValue(this.sideList, this.SelectedEntry());
                }
                else
                {
                    // In copy mode the editor is reset to a blank new entry for a further copy.
                    this.ShowSelection(true);
                }

                if (copyMode)
                {
                    this.SetHostMessage("tt_copysuccess");
                }
                else
                {
                    this.SetHostMessage("tt_addsuccess");
                }
                deleteButton.Visible = this.GetSession().GetActiveNotes().Length > 0 && !this.copyMode;
            }
            else if (usersRadio.Checked)
            {
                this.SetHostMessage("tt_undosuccess");
            }
            else
            {
                this.SetHostMessage("tt_changesuccess");
            }
        }

        return saved;
    }

    /// <summary>
    /// Called when the user clicks <see cref="newButton"/>: shows the editor and starts
    /// a new entry.
    /// </summary>
    private void OnNewClick(object sender, EventArgs e)
    {
        if (!this.editor.Visible)
        {
            this.editor.Show();
            ShowNoSidesLabel(false);
        }
        // ShowSelection(true) asks about unsaved changes before the editor is cleared.
        this.ShowSelection(true);
        this.editor.Focus();
        GetHostForm().Invalidate(true);
    }

    /// <summary>
    /// Sets the <see cref="Control.Enabled"/> flag of the apply button to the value
    /// reported by <see cref="userPanel"/>.
    /// </summary>
    private void OnValidityChanged(object sender, SelectionArgs<bool> e) => GetHelpButton().Enabled = e.GetValue();

    /// <summary>
    /// Saves pending changes, then opens the import dialog and reloads the list.
    /// </summary>
    private void OnImportClick(object sender, EventArgs e)
    {
        // Import starts only after pending edits are saved; a failed save leaves the import dialog
        // closed.
        if (this.SaveChanges(false))
        {
            var um = new ImportForm();
            try
            {
                um.AddRefreshHandler(OnImportRefresh);
                um.ShowHostDialog();
            }
            finally { if (um is IDisposable d) d.Dispose(); }
            // The list is reloaded again after the dialog closes, besides the reloads
            // OnImportRefresh does while it is open.
            this.ReloadList();
        }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.sideList = new ListBox();
        this.editor = new RecordEditorPanel();
        this.topPanel = new FlowLayoutPanel();
        this.newButton = new Button();
        this.deleteButton = new Button();
        this.importButton = new Button();
        this.sidesRadio = new RadioButton();
        this.usersRadio = new RadioButton();
        this.middlePanel = new FlowLayoutPanel();
        this.topPanel.SuspendLayout();
        this.middlePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // sideList
        // 
        this.sideList.FormattingEnabled = true;
        this.sideList.Location = new System.Drawing.Point(3, 3);
        this.sideList.Name = "WOMAN";
        this.sideList.Size = new System.Drawing.Size(120, 407);
        this.sideList.TabIndex = 0;
        // 
        // editor
        // 
        this.editor.AutoScroll = true;
        this.editor.BackColor = System.Drawing.Color.Transparent;
        this.editor.Font = new System.Drawing.Font("Basis Grotesque Pro", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.editor.Location = new System.Drawing.Point(129, 3);
        this.editor.Name = "VIEWSIDE";
        this.editor.SetController(null);
        this.editor.Size = new System.Drawing.Size(638, 430);
        this.editor.TabIndex = 1;
        // 
        // topPanel
        // 
        this.topPanel.Controls.Add(this.newButton);
        this.topPanel.Controls.Add(this.deleteButton);
        this.topPanel.Controls.Add(this.importButton);
        this.topPanel.Controls.Add(this.sidesRadio);
        this.topPanel.Controls.Add(this.usersRadio);
        this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topPanel.Location = new System.Drawing.Point(5, 5);
        this.topPanel.Name = "OPTIONS2";
        this.topPanel.Size = new System.Drawing.Size(770, 33);
        this.topPanel.TabIndex = 2;
        // 
        // newButton
        // 
        this.newButton.Image = Resources2.LoadBitmap65();
        this.newButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.newButton.Location = new System.Drawing.Point(3, 3);
        this.newButton.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
        this.newButton.Name = "ui_new";
        this.newButton.Padding = new System.Windows.Forms.Padding(2, 0, 3, 0);
        this.newButton.Size = new System.Drawing.Size(130, 25);
        this.newButton.TabIndex = 0;
        this.newButton.Text = "dlg_newside";
        this.newButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.newButton.UseVisualStyleBackColor = true;
        this.newButton.Click += this.OnNewClick;
        // 
        // deleteButton
        // 
        this.deleteButton.Image = Resources2.LoadBitmap30();
        this.deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.deleteButton.Location = new System.Drawing.Point(142, 3);
        this.deleteButton.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
        this.deleteButton.Name = "ui_copy";
        this.deleteButton.Padding = new System.Windows.Forms.Padding(2, 0, 3, 0);
        this.deleteButton.Size = new System.Drawing.Size(119, 25);
        this.deleteButton.TabIndex = 1;
        this.deleteButton.Text = "LOOK";
        this.deleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.deleteButton.UseVisualStyleBackColor = true;
        this.deleteButton.Click += delegate
        {
            if (this.SelectedEntry() != null)
            {
                if (MessageDialogs.ShowQuestion("ui_botherdel", MessageBoxButtons.OKCancel, SelectedEntry().GetName()) == DialogResult.OK)
                {
                    var l = new OwnerReleaseStep(SelectedEntry(), this.GetSession());
                    CommandHistory.GetInstance().ExecuteCommand(l);
                    this.pendingChanges = (ChangeKind)0;
                    this.affectedEntities = (ChangeFlags)0;

                    this.ReloadList();
                    this.UpdateTitle();
                    if (GetSession().GetActiveNotes().Length > 0)
                    {
                        sideList.SelectedIndex = 0;
                    }
                    else
                    {
                        this.editor.Hide();
                        this.ShowNoSidesLabel(true);
                    }
                }
            }
            deleteButton.Visible = this.GetSession().GetActiveNotes().Length > 0 && !this.copyMode;
            GetHostForm().Invalidate(true);
        };
        // 
        // importButton
        // 
        this.importButton.Image = Resources2.LoadBitmap68();
        this.importButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.importButton.Location = new System.Drawing.Point(270, 3);
        this.importButton.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
        this.importButton.Name = "ui_deleteroster";
        this.importButton.Padding = new System.Windows.Forms.Padding(2, 0, 3, 0);
        this.importButton.Size = new System.Drawing.Size(128, 25);
        this.importButton.TabIndex = 4;
        this.importButton.Text = "DELETE";
        this.importButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.importButton.UseVisualStyleBackColor = true;
        this.importButton.Click += this.OnImportClick;
        // 
        // sidesRadio
        // 
        this.sidesRadio.AutoSize = true;
        this.sidesRadio.Location = new System.Drawing.Point(407, 8);
        this.sidesRadio.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
        this.sidesRadio.Name = "ui_sides";
        this.sidesRadio.Size = new System.Drawing.Size(116, 17);
        this.sidesRadio.TabIndex = 2;
        this.sidesRadio.TabStop = true;
        this.sidesRadio.Text = "dlg_newside";
        this.sidesRadio.UseVisualStyleBackColor = true;
        this.sidesRadio.CheckedChanged += delegate
        {
            if (this.sidesRadio.Checked)
            {
                this.editor.Visible = true;
                this.editor.LoadFromRecord();
                this.userPanel.Visible = false;
                this.editor.Focus();
            }
            else if (usersRadio.Checked)
            {
                this.editor.Visible = false;
                this.userPanel.Visible = true;
            }

            this.GetHostForm().RefreshLayout();
            GetHelpButton().Enabled = false;
            this.UpdateTitle();
            GetHostForm().Invalidate(true);
        };
        // 
        // usersRadio
        // 
        this.usersRadio.AutoSize = true;
        this.usersRadio.Location = new System.Drawing.Point(529, 8);
        this.usersRadio.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
        this.usersRadio.Name = "ui_allusers";
        this.usersRadio.Size = new System.Drawing.Size(131, 17);
        this.usersRadio.TabIndex = 3;
        this.usersRadio.TabStop = true;
        this.usersRadio.Text = "ui_lookatall";
        this.usersRadio.UseVisualStyleBackColor = true;
        // 
        // middlePanel
        // 
        this.middlePanel.AutoSize = true;
        this.middlePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.middlePanel.Controls.Add(this.sideList);
        this.middlePanel.Controls.Add(this.editor);
        this.middlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.middlePanel.Location = new System.Drawing.Point(5, 38);
        this.middlePanel.Name = "TODAY";
        this.middlePanel.Size = new System.Drawing.Size(770, 436);
        this.middlePanel.TabIndex = 3;
        // 
        // LoadingScope
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.middlePanel);
        this.Controls.Add(this.topPanel);
        this.Name = "HEX";
        this.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
        this.Size = new System.Drawing.Size(775, 474);
        this.topPanel.ResumeLayout(false);
        this.topPanel.PerformLayout();
        this.middlePanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Ordinal-free string CompareTo; a null name throws while sorting.
    /// </summary>
    private static int CompareByName(CatalogItem2 a, CatalogItem2 e) => a.GetName().CompareTo(e.GetName());

    /// <summary>
    /// Wraps an entry for the list box, shown by its name.
    /// </summary>
    private static ComboItem<CatalogItem2> ToComboItem(CatalogItem2 a)
    {
        var item = new ComboItem<CatalogItem2>();
        item.SetValue(a);
        item.Description = a.GetName();
        return item;
    }
    private void OnImportRefresh(object a, EventArgs e) => this.ReloadList();
}
