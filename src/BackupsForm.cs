/*
 * A user control that lists the line items of one day, picked from a combo box of all days in the
 * same group. Add, edit and assign actions are stored in a pending change log. SaveChanges moves
 * them into a committed log, which is recorded in CommandHistory. Closing with OK saves, and
 * closing with Cancel calls a method on the pending log. Switching days while changes are unsaved
 * asks the user to save, discard or stay.
 */
using System;
using System.Windows.Forms;

internal sealed class BackupsForm : ValidatingUserControl {
    private DayRecord _dayRecord;
    private bool _isDirty;
    /// <summary>
    /// The last accepted combo index, used to restore the selection when the user cancels a day
    /// switch.
    /// </summary>
    private int _selectedIndex;
    private ChangeLog _committedChanges;
    private ChangeLog _pendingChanges;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ComboBox cbxDays;
    private OwnerDrawListView lvStates;
    private System.Windows.Forms.ColumnHeader colOwner;
    private System.Windows.Forms.ColumnHeader colCount;
    private System.Windows.Forms.ColumnHeader colLabel;
    private System.Windows.Forms.Button btnAdd;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.Button btnAssign;

    public BackupsForm(DayRecord dayRecord) {
        InitializeComponent();

        SetHostText(Strings.atg(607448929));
        _dayRecord = dayRecord;
        // If dayRecord is not among the group's records, the first day is selected. If it is the
        // third record, selectedIndex becomes 2.
        int selectedIndex = 0;
        int i = 0;
        foreach (DayRecord record in dayRecord.GetGroup().Records()) {
            cbxDays.Items.Add(new ComboItem<DayRecord>(record, record.GetDisplayDate()));
            if (record == dayRecord)
                selectedIndex = i;
            ++i;
        }
        // Setting SelectedIndex on an empty combo would throw. Setting it fires
        // cbxDays_SelectedIndexChanged, which finds _isDirty false and resets the view without
        // prompting.
        if (cbxDays.Items.Count != 0)
            cbxDays.SelectedIndex = selectedIndex;
        _selectedIndex = selectedIndex;

        ResetState();

        CreateChangeLogs();
    }

    /// <summary>
    /// Replaces both logs with empty ones after a save or discard, so later changes start from a
    /// clean log.
    /// </summary>
    private void CreateChangeLogs() {
        _committedChanges = new ChangeLog(Strings.atg(607448980) + _dayRecord.GetDisplayDate());
        _pendingChanges = new ChangeLog(Strings.atg(607449015));
    }

    private void ResetState() {
        ClearErrors();
        RefreshUI();
        _isDirty = false;
        GetHelpButton().Enabled = false;
    }

    private void RefreshUI() {
        // The list is rebuilt from scratch. Each row's Tag holds its RecordState, which the edit
        // and assign handlers read back.
        lvStates.Items.Clear();
        ListViewItem item;
        foreach (RecordState state in _dayRecord.GetLineItems()) {
            string[] columns = new string[3];
            columns[0] = state.GetOwner().har();
            columns[1] = state.GetCount().ToString();
            columns[2] = state.GetLabel();
            item = new ListViewItem(columns);
            item.Tag = state;
            lvStates.Items.Add(item);
        }
    }

    protected override void OnHostClosing(FormClosingEventArgs e) {
        base.OnHostClosing(e);

        // Dialog results other than OK and Cancel leave both logs untouched.
        if (GetDialogResult() == DialogResult.OK) {
            SaveChanges();
        }
        else if (GetDialogResult() == DialogResult.Cancel) {
            _pendingChanges.__n695b957a99b6da1e5a505192();
        }
    }

    private void SaveChanges() {
        // Every pending change is copied into the committed log. The log reaches CommandHistory
        // only when the committed log's counter is positive.
        foreach (Change change in _pendingChanges.__n6e31b936013578993a2f70ba())
            _committedChanges.__n883fa5789d885744a928712a(change);
        if (_committedChanges.__nae09e5fb324c04149f940990() > 0) {
            CommandHistory.GetInstance().RecordCommand(_committedChanges);
        }
    }

    protected override void OnInitialized() {
        base.OnInitialized();

        // Any pending changes are saved before fresh logs are created, so nothing from before
        // initialization is lost.
        SaveChanges();
        SetHostMessage(Strings.atg(607449054));
        CreateChangeLogs();
        _isDirty = false;
        GetHelpButton().Enabled = false;
    }

    private void cbxDays_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (_isDirty) {
            DialogResult result = MessageDialogs.ShowQuestion(Strings.atg(607513708), System.Windows.Forms.MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Cancel) {
                // The handler is detached while the old index is restored, so the restore does not
                // re-enter this prompt.
                cbxDays.SelectedIndexChanged -= new System.EventHandler(cbxDays_SelectedIndexChanged);
                cbxDays.SelectedIndex = _selectedIndex;
                cbxDays.SelectedIndexChanged += new System.EventHandler(cbxDays_SelectedIndexChanged);
                return;
            }
            else if (result == DialogResult.Yes) {
                SaveChanges();
                CreateChangeLogs();
            }
            else if (result == DialogResult.No) {
                _pendingChanges.__n695b957a99b6da1e5a505192();
                CreateChangeLogs();
            }
        }
        GetHelpButton().Enabled = false;
        GetOkButton().Enabled = false;
        // The new day comes from the ComboItem. Help and OK stay disabled until MarkDirty runs
        // again.
        _dayRecord = (cbxDays.SelectedItem as ComboItem<DayRecord>).hvw();
        _isDirty = false;
        _selectedIndex = cbxDays.SelectedIndex;
        ResetState();
    }

    private void MarkDirty() {
        _isDirty = true;
        GetHelpButton().Enabled = true;
        GetOkButton().Enabled = true;
    }

    private void lvStates_DoubleClick(object sender, System.EventArgs e) {
        // PerformClick does nothing while btnEdit is disabled, and it is disabled whenever no row
        // is selected.
        btnEdit.PerformClick();
    }

    protected override void Dispose(bool disposing) {
        if( disposing )
        {
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    /// <summary>
    /// The add and edit dialogs write into _pendingChanges and report back through OnEntryAdded or
    /// OnEntryEdited. The assign button queues one AssignItemCommand per selected row, then marks
    /// the form dirty.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnEdit = new System.Windows.Forms.Button();
        this.lvStates = new OwnerDrawListView();
        this.colOwner = new System.Windows.Forms.ColumnHeader();
        this.colCount = new System.Windows.Forms.ColumnHeader();
        this.colLabel = new System.Windows.Forms.ColumnHeader();
        this.btnAssign = new System.Windows.Forms.Button();
        this.cbxDays = new System.Windows.Forms.ComboBox();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Location = new System.Drawing.Point(23, 13);
        this.label1.Name = Strings.atg(607474566);
        this.label1.Size = new System.Drawing.Size(30, 13);
        this.label1.TabIndex = 2;
        this.label1.Text = Strings.atg(607515176);
        // 
        // groupBox1
        // 
        this.groupBox1.BackColor = System.Drawing.Color.Transparent;
        this.groupBox1.Controls.Add(this.btnAdd);
        this.groupBox1.Controls.Add(this.btnEdit);
        this.groupBox1.Controls.Add(this.lvStates);
        this.groupBox1.Controls.Add(this.btnAssign);
        this.groupBox1.Location = new System.Drawing.Point(15, 37);
        this.groupBox1.Name = Strings.atg(607449078);
        this.groupBox1.Size = new System.Drawing.Size(381, 188);
        this.groupBox1.TabIndex = 24;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = Strings.atg(607479043);
        // 
        // btnAdd
        // 
        this.btnAdd.Image = Resources2.LoadBitmap05();
        this.btnAdd.Location = new System.Drawing.Point(332, 55);
        this.btnAdd.Name = Strings.atg(607449061);
        this.btnAdd.Size = new System.Drawing.Size(34, 23);
        this.btnAdd.TabIndex = 14;
        this.btnAdd.UseVisualStyleBackColor = true;
        this.btnAdd.Click += delegate(object sender, System.EventArgs e) {
            using (EditEntryDialog dialog = new EditEntryDialog(_dayRecord, _pendingChanges)) {
                dialog.AddSaved(OnEntryAdded);
                dialog.ShowHostDialog();
            }
        };
        // 
        // btnEdit
        // 
        this.btnEdit.Enabled = false;
        this.btnEdit.Image = Resources2.LoadBitmap56();
        this.btnEdit.Location = new System.Drawing.Point(333, 84);
        this.btnEdit.Name = Strings.atg(607448585);
        this.btnEdit.Size = new System.Drawing.Size(33, 23);
        this.btnEdit.TabIndex = 15;
        this.btnEdit.UseVisualStyleBackColor = true;
        this.btnEdit.Click += delegate(object sender, System.EventArgs e) {
            if (lvStates.SelectedIndices.Count > 0) {
                RecordState state = lvStates.SelectedItems[0].Tag as RecordState;
                if (state == null)
                    return;
                using (EditEntryDialog dialog = new EditEntryDialog(state, _dayRecord, _pendingChanges)) {
                    dialog.AddSaved(OnEntryEdited);
                    dialog.ShowHostDialog();
                }
            }
        };
        // 
        // lvStates
        // 
        this.lvStates.SetAutoSizeSuppressed(false);
        this.lvStates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.colOwner,
        this.colCount,
        this.colLabel});
        this.lvStates.SetDrawFlags(ListViewStyle.HorizontalLines | ListViewStyle.VerticalLines);
        this.lvStates.FullRowSelect = true;
        this.lvStates.SetSmallImages(null);
        this.lvStates.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.lvStates.Location = new System.Drawing.Point(14, 19);
        this.lvStates.Name = Strings.atg(607448636);
        this.lvStates.OwnerDraw = true;
        this.lvStates.Size = new System.Drawing.Size(312, 161);
        this.lvStates.TabIndex = 4;
        this.lvStates.UseCompatibleStateImageBehavior = false;
        this.lvStates.View = System.Windows.Forms.View.Details;
        this.lvStates.SelectedIndexChanged += delegate(object sender, System.EventArgs e) {
            btnAssign.Enabled = lvStates.SelectedIndices.Count > 0;
            btnEdit.Enabled = btnAssign.Enabled;
        };
        this.lvStates.DoubleClick += new System.EventHandler(this.lvStates_DoubleClick);
        // 
        // colOwner
        // 
        this.colOwner.Text = Strings.atg(607448611);
        this.colOwner.Width = 116;
        // 
        // colCount
        // 
        this.colCount.Text = Strings.atg(607497740);
        // 
        // colLabel
        // 
        this.colLabel.Text = Strings.atg(607448669);
        this.colLabel.Width = 129;
        // 
        // btnAssign
        // 
        this.btnAssign.Enabled = false;
        this.btnAssign.Image = Resources2.LoadBitmap30();
        this.btnAssign.Location = new System.Drawing.Point(332, 113);
        this.btnAssign.Name = Strings.atg(607448654);
        this.btnAssign.Size = new System.Drawing.Size(34, 23);
        this.btnAssign.TabIndex = 16;
        this.btnAssign.UseVisualStyleBackColor = true;
        this.btnAssign.Click += delegate(object sender, System.EventArgs e) {
            bool changed = false;
            foreach (ListViewItem item in lvStates.SelectedItems) {
                RecordState state = item.Tag as RecordState;
                if (state == null)
                    continue;
                AssignItemCommand command = new AssignItemCommand(state, _dayRecord);
                _pendingChanges.__n0e9c0f0486690cdebe168cf8(command);
                changed = true;
            }
            if (changed) {
                MarkDirty();
                RefreshUI();
            }
        };
        // 
        // cbxDays
        // 
        this.cbxDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbxDays.FormattingEnabled = true;
        this.cbxDays.Location = new System.Drawing.Point(80, 10);
        this.cbxDays.Name = Strings.atg(607452979);
        this.cbxDays.Size = new System.Drawing.Size(137, 21);
        this.cbxDays.TabIndex = 13;
        this.cbxDays.SelectedIndexChanged += new System.EventHandler(this.cbxDays_SelectedIndexChanged);
        // 
        // BackupsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.cbxDays);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.label1);
        this.Name = Strings.atg(607448690);
        this.Size = new System.Drawing.Size(399, 228);
        this.groupBox1.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// A saved dialog has changed the pending log, so the list is refreshed and the OK and help
    /// buttons are enabled.
    /// </summary>
    private void OnEntryAdded(object sender, System.EventArgs e) {
        RefreshUI();
        MarkDirty();
    }

    private void OnEntryEdited(object sender, System.EventArgs e) {
        RefreshUI();
        MarkDirty();
    }
}
