using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class RosterScheduleControl : UserControl
{
    private IContainer components;
    private RosterCalendar calRos;
    private DataGridView dgv;
    private DateRangeFilterControl rangeDrop;
    private Button btnAdd;
    private Button btnEdit;
    private Button btnDel;
    private GroupBox grpEntry;
    private TextBox txtTimes;
    private Label label3;
    private Label label2;
    private Label label4;
    private Label label5;
    private ComboBox cmbJob;
    private DateTimePicker dtpDate2;
    private DateTimePicker dtpDate1;
    private Button btnShow;
    private Panel pnlMain;
    private Button button6;
    private Label lblUnav;
    private Panel pnlNoSites;
    private Label label6;
    private Button btnNoSites;
    private Label label1;
    private Button button4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private CheckBox cbAllDay;
    private DataGridViewTextBoxColumn jobD;
    private DataGridViewTextBoxColumn timesD;
    private DataGridViewTextBoxColumn startD;
    private DataGridViewTextBoxColumn endD;
    private CheckBox cbMultiSave;
    private bool _isAdding;
    private Absence editedAbsence;
    private pk[] selectedInform;
    private Dictionary<pk, TimeRange[]> dicUn;
    private IRecordController presenter;

    public RosterScheduleControl()
    {
        this.InitializeComponent();
        // The calendar selects one date at a time. The same date limits are applied to both
        // pickers and the calendar, so an edited entry's dates must lie within them.
        this.calRos.MaxSelectionCount = 1;
        // Assignments chain right to left, so all three controls receive the same limit.
        this.dtpDate2.MinDate = (this.dtpDate1.MinDate = (this.calRos.MinDate = new DateTime(2005, 1, 1)));
        this.dtpDate2.MaxDate = (this.dtpDate1.MaxDate = (this.calRos.MaxDate = new DateTime(2030, 1, 1)));
        this.dgv.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.txtTimes.MaxLength = 100;
        this.dicUn = new Dictionary<pk, TimeRange[]>();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.btnAdd = new System.Windows.Forms.Button();
        this.btnEdit = new System.Windows.Forms.Button();
        this.btnDel = new System.Windows.Forms.Button();
        this.button6 = new System.Windows.Forms.Button();
        this.btnShow = new System.Windows.Forms.Button();
        this.dtpDate2 = new System.Windows.Forms.DateTimePicker();
        this.dgv = new System.Windows.Forms.DataGridView();
        this.jobD = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.timesD = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.startD = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.endD = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.grpEntry = new System.Windows.Forms.GroupBox();
        this.cbAllDay = new System.Windows.Forms.CheckBox();
        this.button4 = new System.Windows.Forms.Button();
        this.dtpDate1 = new System.Windows.Forms.DateTimePicker();
        this.cmbJob = new System.Windows.Forms.ComboBox();
        this.label5 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.txtTimes = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.pnlMain = new System.Windows.Forms.Panel();
        this.label1 = new System.Windows.Forms.Label();
        this.lblUnav = new System.Windows.Forms.Label();
        this.calRos = new RosterCalendar();
        this.rangeDrop = new DateRangeFilterControl();
        this.pnlNoSites = new System.Windows.Forms.Panel();
        this.btnNoSites = new System.Windows.Forms.Button();
        this.label6 = new System.Windows.Forms.Label();
        this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.cbMultiSave = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
        this.grpEntry.SuspendLayout();
        this.pnlMain.SuspendLayout();
        this.pnlNoSites.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnAdd
        // 
        this.btnAdd.Image = Resources2.LoadBitmap05();
        this.btnAdd.Location = new System.Drawing.Point(674, 94);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(34, 23);
        this.btnAdd.TabIndex = 2;
        this.btnAdd.UseVisualStyleBackColor = true;
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
        // 
        // btnEdit
        // 
        this.btnEdit.Enabled = false;
        this.btnEdit.Image = Resources2.LoadBitmap56();
        this.btnEdit.Location = new System.Drawing.Point(675, 123);
        this.btnEdit.Name = "btnEdit";
        this.btnEdit.Size = new System.Drawing.Size(33, 23);
        this.btnEdit.TabIndex = 3;
        this.btnEdit.UseVisualStyleBackColor = true;
        this.btnEdit.Click += new System.EventHandler((object sender, EventArgs e) =>
        {
            this._isAdding = false;
            if (this.dgv.SelectedRows.Count > 0)
            {
                this.editedAbsence = this.dgv.SelectedRows[0].Tag as Absence;
                this.ShowEditor(this.editedAbsence);
            }
        });
        // 
        // btnDel
        // 
        this.btnDel.Enabled = false;
        this.btnDel.Image = Resources2.LoadBitmap30();
        this.btnDel.Location = new System.Drawing.Point(674, 152);
        this.btnDel.Name = "btnDel";
        this.btnDel.Size = new System.Drawing.Size(34, 23);
        this.btnDel.TabIndex = 4;
        this.btnDel.UseVisualStyleBackColor = true;
        this.btnDel.Click += new System.EventHandler((object sender, EventArgs e) =>
        {
            if (this.dgv.SelectedRows.Count > 0)
            {
                var absence = this.dgv.SelectedRows[0].Tag as Absence;
                var command = new EntryChangeCommand(absence, this.GetCurrentItem());
                this.GetPresenter().DeletionQueue().__n0e9c0f0486690cdebe168cf8(command);
                bool affectsFolder = this.GetActivePeriod() != null && absence.ane() <= this.GetActivePeriod().LastDate() && absence.ang() >= this.GetActivePeriod().Created();
                this.NotifyChanged(affectsFolder);
                this.dgv.Rows.Remove(this.dgv.SelectedRows[0]);
                this.calRos.clg(this.GetCurrentItem().gil());
                this.calRos.Invalidate();
            }
        });
        // 
        // button6
        // 
        this.button6.Image = Resources2.LoadBitmap24();
        this.button6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.button6.Location = new System.Drawing.Point(341, 156);
        this.button6.Name = "button6";
        this.button6.Size = new System.Drawing.Size(82, 24);
        this.button6.TabIndex = 7;
        this.button6.Text = "Close";
        this.button6.UseVisualStyleBackColor = true;
        this.button6.Click += new System.EventHandler(this.button6_Click);
        // 
        // btnShow
        // 
        this.btnShow.Image = Resources2.LoadBitmap33();
        this.btnShow.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnShow.Location = new System.Drawing.Point(243, 156);
        this.btnShow.Name = "btnShow";
        this.btnShow.Size = new System.Drawing.Size(82, 24);
        this.btnShow.TabIndex = 6;
        this.btnShow.Text = "Show";
        this.btnShow.UseVisualStyleBackColor = true;
        this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
        // 
        // dtpDate2
        // 
        this.dtpDate2.CustomFormat = "";
        this.dtpDate2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtpDate2.Location = new System.Drawing.Point(63, 54);
        this.dtpDate2.Name = "dtpDate2";
        this.dtpDate2.Size = new System.Drawing.Size(161, 20);
        this.dtpDate2.TabIndex = 1;
        // 
        // dgv
        // 
        this.dgv.AllowUserToAddRows = false;
        this.dgv.AllowUserToDeleteRows = false;
        this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.jobD,
        this.timesD,
        this.startD,
        this.endD});
        this.dgv.Location = new System.Drawing.Point(20, 47);
        this.dgv.MultiSelect = false;
        this.dgv.Name = "dgv";
        this.dgv.ReadOnly = true;
        this.dgv.RowHeadersVisible = false;
        this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.dgv.Size = new System.Drawing.Size(633, 163);
        this.dgv.TabIndex = 1;
        this.dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_CellMouseDoubleClick);
        this.dgv.SelectionChanged += new System.EventHandler((object nb, EventArgs ec) =>
        {
            this.btnDel.Enabled = (this.dgv.SelectedRows.Count > 0);
            this.btnEdit.Enabled = (this.dgv.SelectedRows.Count == 1);
        });
        // 
        // jobD
        // 
        this.jobD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.jobD.HeaderText = "Date";
        this.jobD.Name = "jobD";
        this.jobD.ReadOnly = true;
        this.jobD.Width = 55;
        // 
        // timesD
        // 
        this.timesD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.timesD.HeaderText = "To";
        this.timesD.Name = "timesD";
        this.timesD.ReadOnly = true;
        this.timesD.Width = 45;
        // 
        // startD
        // 
        this.startD.HeaderText = "Position";
        this.startD.Name = "startD";
        this.startD.ReadOnly = true;
        // 
        // endD
        // 
        this.endD.HeaderText = "Reference #";
        this.endD.Name = "endD";
        this.endD.ReadOnly = true;
        // 
        // grpEntry
        // 
        this.grpEntry.Controls.Add(this.cbMultiSave);
        this.grpEntry.Controls.Add(this.cbAllDay);
        this.grpEntry.Controls.Add(this.button4);
        this.grpEntry.Controls.Add(this.button6);
        this.grpEntry.Controls.Add(this.btnShow);
        this.grpEntry.Controls.Add(this.dtpDate2);
        this.grpEntry.Controls.Add(this.dtpDate1);
        this.grpEntry.Controls.Add(this.cmbJob);
        this.grpEntry.Controls.Add(this.label5);
        this.grpEntry.Controls.Add(this.label4);
        this.grpEntry.Controls.Add(this.txtTimes);
        this.grpEntry.Controls.Add(this.label3);
        this.grpEntry.Controls.Add(this.label2);
        this.grpEntry.Location = new System.Drawing.Point(274, 228);
        this.grpEntry.Name = "eget";
        this.grpEntry.Size = new System.Drawing.Size(437, 187);
        this.grpEntry.TabIndex = 5;
        this.grpEntry.TabStop = false;
        this.grpEntry.Text = "Add";
        this.grpEntry.Visible = false;
        // 
        // cbAllDay
        // 
        this.cbAllDay.AutoSize = true;
        this.cbAllDay.Location = new System.Drawing.Point(17, 26);
        this.cbAllDay.Name = "cbAllDay";
        this.cbAllDay.Size = new System.Drawing.Size(104, 17);
        this.cbAllDay.TabIndex = 0;
        this.cbAllDay.Text = "Show Full Days";
        this.cbAllDay.UseVisualStyleBackColor = true;
        this.cbAllDay.CheckedChanged += new System.EventHandler(this.cbAllDay_CheckedChanged);
        // 
        // button4
        // 
        this.button4.Image = Resources2.LoadBitmap05();
        this.button4.Location = new System.Drawing.Point(61, 118);
        this.button4.Name = "button4";
        this.button4.Size = new System.Drawing.Size(35, 23);
        this.button4.TabIndex = 3;
        this.button4.UseVisualStyleBackColor = true;
        this.button4.Click += new System.EventHandler(this.button4_Click);
        // 
        // dtpDate1
        // 
        this.dtpDate1.CustomFormat = "";
        this.dtpDate1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dtpDate1.Location = new System.Drawing.Point(63, 87);
        this.dtpDate1.Name = "dtpDate1";
        this.dtpDate1.Size = new System.Drawing.Size(161, 20);
        this.dtpDate1.TabIndex = 2;
        // 
        // cmbJob
        // 
        this.cmbJob.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbJob.FormattingEnabled = true;
        this.cmbJob.Location = new System.Drawing.Point(102, 120);
        this.cmbJob.Name = "cmbJob";
        this.cmbJob.Size = new System.Drawing.Size(121, 21);
        this.cmbJob.TabIndex = 4;
        this.cmbJob.SelectedIndexChanged += new System.EventHandler(this.MarkChanged);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(13, 123);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(31, 13);
        this.label5.TabIndex = 5;
        this.label5.Text = "Position";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(240, 30);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(51, 13);
        this.label4.TabIndex = 3;
        this.label4.Text = "Reference #";
        // 
        // txtTimes
        // 
        this.txtTimes.AcceptsReturn = true;
        this.txtTimes.Location = new System.Drawing.Point(243, 54);
        this.txtTimes.Multiline = true;
        this.txtTimes.Name = "txtTimes";
        this.txtTimes.Size = new System.Drawing.Size(180, 87);
        this.txtTimes.TabIndex = 5;
        this.txtTimes.TextChanged += new System.EventHandler(this.MarkChanged);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(14, 94);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(20, 13);
        this.label3.TabIndex = 1;
        this.label3.Text = "To";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(14, 61);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(30, 13);
        this.label2.TabIndex = 0;
        this.label2.Text = "Date";
        // 
        // pnlMain
        // 
        this.pnlMain.AutoScroll = true;
        this.pnlMain.Controls.Add(this.label1);
        this.pnlMain.Controls.Add(this.lblUnav);
        this.pnlMain.Controls.Add(this.grpEntry);
        this.pnlMain.Controls.Add(this.btnAdd);
        this.pnlMain.Controls.Add(this.calRos);
        this.pnlMain.Controls.Add(this.dgv);
        this.pnlMain.Controls.Add(this.btnEdit);
        this.pnlMain.Controls.Add(this.rangeDrop);
        this.pnlMain.Controls.Add(this.btnDel);
        this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlMain.Location = new System.Drawing.Point(0, 42);
        this.pnlMain.Name = "p";
        this.pnlMain.Size = new System.Drawing.Size(732, 444);
        this.pnlMain.TabIndex = 17;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(217, 396);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(31, 13);
        this.label1.TabIndex = 8;
        this.label1.Text = "Blue";
        // 
        // lblUnav
        // 
        this.lblUnav.AutoSize = true;
        this.lblUnav.Location = new System.Drawing.Point(21, 396);
        this.lblUnav.Name = "lblUnav";
        this.lblUnav.Size = new System.Drawing.Size(194, 13);
        this.lblUnav.TabIndex = 7;
        this.lblUnav.Text = "Unavailable dates (bold) highlighted in ";
        // 
        // calRos
        // 
        this.calRos.clg(null);
        this.calRos.Location = new System.Drawing.Point(20, 232);
        this.calRos.Name = "calRos";
        this.calRos.TabIndex = 6;
        this.calRos.cli(null);
        this.calRos.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.calRos_DateSelected);
        // 
        // rangeDrop
        // 
        this.rangeDrop.BackColor = System.Drawing.Color.Transparent;
        this.rangeDrop.Location = new System.Drawing.Point(20, 12);
        this.rangeDrop.Name = "ll";
        this.rangeDrop.SetSelectedIndex(-1);
        this.rangeDrop.Size = new System.Drawing.Size(521, 27);
        this.rangeDrop.TabIndex = 0;
        // 
        // pnlNoSites
        // 
        this.pnlNoSites.Controls.Add(this.btnNoSites);
        this.pnlNoSites.Controls.Add(this.label6);
        this.pnlNoSites.Dock = System.Windows.Forms.DockStyle.Top;
        this.pnlNoSites.Location = new System.Drawing.Point(0, 0);
        this.pnlNoSites.Name = "pnlNoSites";
        this.pnlNoSites.Size = new System.Drawing.Size(732, 42);
        this.pnlNoSites.TabIndex = 18;
        this.pnlNoSites.Visible = false;
        // 
        // btnNoSites
        // 
        this.btnNoSites.Image = Resources2.LoadBitmap05();
        this.btnNoSites.Location = new System.Drawing.Point(450, 9);
        this.btnNoSites.Name = "btnNoSites";
        this.btnNoSites.Size = new System.Drawing.Size(35, 23);
        this.btnNoSites.TabIndex = 1;
        this.btnNoSites.UseVisualStyleBackColor = true;
        this.btnNoSites.Click += new System.EventHandler(this.button4_Click);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.BackColor = System.Drawing.Color.Transparent;
        this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label6.ForeColor = System.Drawing.Color.Orange;
        this.label6.Location = new System.Drawing.Point(17, 14);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(427, 13);
        this.label6.TabIndex = 0;
        this.label6.Text = "No positions defined. Please add positions, for the specified contractors, before" +
" trying to add unavailable dates.";
        // 
        // dataGridViewTextBoxColumn1
        // 
        this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.dataGridViewTextBoxColumn1.HeaderText = "Date";
        this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
        this.dataGridViewTextBoxColumn1.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn2
        // 
        this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.dataGridViewTextBoxColumn2.HeaderText = "To";
        this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
        this.dataGridViewTextBoxColumn2.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn3
        // 
        this.dataGridViewTextBoxColumn3.HeaderText = "Position";
        this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
        this.dataGridViewTextBoxColumn3.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn4
        // 
        this.dataGridViewTextBoxColumn4.HeaderText = "Reference #";
        this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
        this.dataGridViewTextBoxColumn4.ReadOnly = true;
        // 
        // cbMultiSave
        // 
        this.cbMultiSave.AutoSize = true;
        this.cbMultiSave.Location = new System.Drawing.Point(17, 161);
        this.cbMultiSave.Name = "cbMultiSave";
        this.cbMultiSave.Size = new System.Drawing.Size(144, 17);
        this.cbMultiSave.TabIndex = 8;
        this.cbMultiSave.Text = "Save to Multiple";
        this.cbMultiSave.UseVisualStyleBackColor = true;
        this.cbMultiSave.CheckedChanged += new System.EventHandler((object sender, EventArgs e) =>
        {
            if (this.cbMultiSave.Checked)
            {
                var array = this.GetLookupData().GetActiveNotes()
                    .OrderBy(x => x.ghq())
                    .Where(x => (object)x != (object)this.GetCurrentItem())
                    .Select(x =>
                    {
                        var item = new ComboItem<pk>();
                        item.hvx(x);
                        item.Description = x.ghq();
                        item.hvz(this.selectedInform != null && this.selectedInform.Contains(x));
                        return item;
                    })
                    .ToArray();
                using (var infrm = new SelectionDialog<pk>(array, "Save to Multiple Sites", true))
                {
                    if (infrm.ShowHostDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        this.MarkChanged(sender, e);
                        var lsr = infrm.GetCheckedValues();
                        lsr.Add(this.GetCurrentItem());
                        this.selectedInform = lsr.ToArray();
                    }
                    else
                    {
                        this.cbMultiSave.Checked = false;
                    }
                }
            }
        });
        // 
        // RosterScheduleControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.Transparent;
        this.Controls.Add(this.pnlMain);
        this.Controls.Add(this.pnlNoSites);
        this.Name = "js";
        this.Size = new System.Drawing.Size(732, 486);
        ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
        this.grpEntry.ResumeLayout(false);
        this.grpEntry.PerformLayout();
        this.pnlMain.ResumeLayout(false);
        this.pnlMain.PerformLayout();
        this.pnlNoSites.ResumeLayout(false);
        this.pnlNoSites.PerformLayout();
        this.ResumeLayout(false);

    }

    public IRecordController GetPresenter()
    {
        return this.presenter;
    }

    public void SetPresenter(IRecordController a)
    {
        this.presenter = a;
    }

    public pk GetCurrentItem()
    {
        return this.GetPresenter().Schedule();
    }

    public Folder GetActivePeriod()
    {
        return this.GetPresenter().Owner();
    }

    public EntityCatalog GetLookupData()
    {
        return this.GetPresenter().__ncba4e05f3c8a31ba2f742b99();
    }

    public void BindEvents()
    {
        this.LoadRangeOptions();
        this.rangeDrop.AddValueChanged(new System.EventHandler(this.rangeDrop_ValueChanged));
        this.dtpDate2.ValueChanged += new System.EventHandler(this.dtpDate2_ValueChanged);
        this.ApplyDateFormat(false);
        DateTimePickerHelper.Attach(this.dtpDate2, true, new System.EventHandler(this.dtpDate2_Edited));
        // Editing either picker marks the form changed and enables the save button.
        DateTimePickerHelper.Attach(this.dtpDate1, true, new System.EventHandler(this.dtpDate1_Edited));
        // Saving to several people is offered only under RestrictedPresenter.
        this.cbMultiSave.Visible = this.GetPresenter() is RestrictedPresenter;
    }

    public void ReloadEntries()
    {
        this.grpEntry.Visible = false;
        this.editedAbsence = null;
        // With no active categories the main panel is replaced by the notice panel. Otherwise the
        // position list is loaded only when it is still empty.
        if (this.GetLookupData().GetActiveCategories().Length == 0)
        {
            this.pnlMain.Visible = false;
            this.pnlNoSites.Visible = true;
        }
        else if (this.cmbJob.Items.Count == 0)
        {
            this.LoadAccounts();
        }
        this.calRos.clg(this.GetCurrentItem().gil());
        // The alert cache is cleared only for this presenter type. With other presenters the
        // cached ranges, including those for other pk values, persist across reloads.
        if (this.GetPresenter() is EmployeePropertiesForm)
        {
            this.dicUn.Clear();
        }
        this.selectedInform = null;
        this.cbMultiSave.Checked = false;
        // If the current item is already cached, this assignment stores the same array again.
        this.dicUn[this.GetCurrentItem()] = this.GetAlerts(this.GetCurrentItem());
        var boldedDates = new List<DateTime>();
        // Only the first and last date of each alert range are bolded. A range from the 2nd to the
        // 5th bolds the 2nd and the 5th, not the days between them.
        CollectionExtensions.Tap<TimeRange>(this.dicUn[this.GetCurrentItem()], range =>
        {
            boldedDates.Add(range.GetStart().Date);
            boldedDates.Add(range.GetEnd().Date);
        });
        this.calRos.BoldedDates = boldedDates.ToArray();
        this.calRos.Invalidate();
        this.FillGrid();
    }

    public bool AllowsEditing()
    {
        return true;
    }

    public void RegisterHelpTexts(System.Collections.Generic.Dictionary<System.Windows.Forms.Control, string> c)
    {
        c.Add(this.btnNoSites, "Close this window.");
        c.Add(this.button4, "Close this window.");
        c.Add(this.btnAdd, "Add a new unavailable date row");
        c.Add(this.btnDel, "Delete the selected row");
        c.Add(this.btnEdit, "Edit the selected row");
        c.Add(this.btnShow, "Add the unavailable date");
        c.Add(this.button6, "Close this window.");
        c.Add(this.dtpDate2, "Start Date");
        c.Add(this.dtpDate1, "Finish Date");
        c.Add(this.cmbJob, "Please ensure that a position is selected.");
        c.Add(this.txtTimes, "Enter a reference or note for this entry.");
        c.Add(this.cbAllDay, "Show time segments for all dates populated.");
    }

    private void ApplyDateFormat(bool showTime)
    {
        this.dtpDate2.CustomFormat = DateTimeExtensions.GetDateFormat(DateFormat.ShortDate);
        if (showTime)
        {
            if (SOLMERENRoster.Properties.Settings.Default.Use24HTime)
                this.dtpDate2.CustomFormat += " HH:mm";
            else
                this.dtpDate2.CustomFormat += " tt";
        }
        this.dtpDate1.CustomFormat = this.dtpDate2.CustomFormat;
    }

    private void LoadAccounts()
    {
        List<Account> accounts = this.GetLookupData().GetActiveCategories().ToList();
        ControlExtensions.BindComboBoxItemsWithSelector<Account>(this.cmbJob, accounts, x => x.har(), this.editedAbsence != null ? this.editedAbsence.anb() : null, false);
    }

    private void LoadRangeOptions()
    {
        var bol = new Dictionary<CategoryKey, string>();
        bol.Add(CategoryKey.Custom, "Custom");
        if (this.GetActivePeriod() != null)
        {
            bol.Add(CategoryKey.All, "All");
            bol.Add(CategoryKey.Past, "Past");
            bol.Add(CategoryKey.Present, "Present");
            bol.Add(CategoryKey.Future, "Future");
            bol.Add(CategoryKey.PresentAndFuture, "Present and Future");
        }
        this.rangeDrop.BindCategories(bol);
        if (this.GetActivePeriod() != null)
        {
            // Selects the third bound option. Without an active period only Custom exists, and the
            // filter is disabled.
            this.rangeDrop.SetSelectedIndex(2);
            return;
        }
        this.rangeDrop.Enabled = false;
        this.rangeDrop.SetSelectedIndex(0);
    }

    private void FillGrid()
    {
        List<Absence> selectedList = new List<Absence>();
        CategoryKey selectedRange = this.rangeDrop.GetSelectedKey();
        bool isCustom = false;
        bool isAllTime = false;
        bool isPastTime = false;
        bool isNow = false;
        bool isFutureTime = false;
        bool isCurFut = false;
        switch (selectedRange)
        {
            case CategoryKey.Custom:
                isCustom = true;
                break;
            case CategoryKey.All:
                isAllTime = true;
                break;
            case CategoryKey.Past:
                isPastTime = true;
                break;
            case CategoryKey.Present:
                isNow = true;
                break;
            case CategoryKey.Future:
                isFutureTime = true;
                break;
            case CategoryKey.PresentAndFuture:
                isCurFut = true;
                break;
            default:
                isCustom = true;
                break;
        }
        // Without an active period the bounds are set to MinValue and MaxValue. LoadRangeOptions
        // then leaves only Custom, which adds every row.
        var periodEnd = (this.GetActivePeriod() != null) ? this.GetActivePeriod().FirstDate() : DateTime.MinValue;
        var periodStart = (this.GetActivePeriod() != null) ? this.GetActivePeriod().LastDate() : DateTime.MaxValue;
        foreach (Absence row in this.GetCurrentItem().gil())
        {
            // Custom adds every row with no date test. The present-and-future case uses the dates
            // from rangeDrop rather than the period bounds.
            if (isCustom
                || (isNow && row.ane() >= periodStart)
                || (isFutureTime && row.ang() <= periodEnd)
                || (isAllTime && !(row.ane() > periodStart) && !(row.ang() < periodEnd))
                || (isPastTime && row.ang() >= periodEnd)
                || (isCurFut && !(row.ane() > this.rangeDrop.GetEndDate()) && !(row.ang() < this.rangeDrop.GetStartDate())))
            {
                selectedList.Add(row);
            }
        }
        this.dgv.Rows.Clear();
        if (selectedList.Count > 0)
        {
            // All rows are added in one call and then filled by index. Tag holds the Absence that
            // edit, delete and calendar selection read back.
            this.dgv.Rows.Add(selectedList.Count);
            var i = 0;
            foreach (Absence b in selectedList)
            {
                var dgvR = this.dgv.Rows[i++];
                var start = DateTimeExtensions.ToFormattedDate(b.ane(), DateFormat.ShortDate);
                var end = DateTimeExtensions.ToFormattedDate(b.ang(), DateFormat.ShortDate);
                if (b.ank())
                {
                    start += " " + DateTimeExtensions.ToTimeString(b.ane());
                    end += " " + DateTimeExtensions.ToTimeString(b.ang());
                }
                dgvR.Cells[0].Value = start;
                dgvR.Cells[1].Value = end;
                dgvR.Cells[2].Value = b.anb().har();
                dgvR.Cells[3].Value = b.ani();
                dgvR.Tag = b;
            }
        }
    }

    private void btnAdd_Click(object sender, System.EventArgs e)
    {
        this.editedAbsence = null;
        this._isAdding = true;
        this.ShowEditor(null);
    }

    private void dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        if (e.RowIndex >= 0)
        {
            var absence = this.dgv.Rows[e.RowIndex].Tag as Absence;
            if (absence != null)
            {
                this.editedAbsence = absence;
                this.ShowEditor(this.editedAbsence);
            }
        }
    }

    private void ShowEditor(Absence editCal)
    {
        if (editCal != null)
        {
            this.dtpDate2.Value = editCal.ane();
            this.dtpDate1.Value = editCal.ang();
            this.txtTimes.Text = editCal.ani();
            ControlExtensions.SelectItemByValue<Account>(this.cmbJob, editCal.anb());
            this.grpEntry.Text = "Add";
            this.btnShow.Text = "Update";
            // Update stays disabled until MarkChanged runs from an edit.
            this.btnShow.Enabled = false;
            this.cbAllDay.Checked = editCal.ank();
        }
        else
        {
            this.txtTimes.Clear();
            var today = DateTime.Today;
            this.dtpDate1.Value = today;
            this.dtpDate2.Value = today;
            // Assumes the position list holds at least one item. ReloadEntries fills it whenever
            // categories exist.
            this.cmbJob.SelectedIndex = 0;
            this.grpEntry.Text = "Edit";
            this.btnShow.Text = "Save";
            this.btnShow.Enabled = true;
            this.cbAllDay.Checked = false;
        }
        // The picker format follows the cbAllDay state just set.
        this.ApplyDateFormat(this.cbAllDay.Checked);
        this.grpEntry.Visible = true;
        this.dtpDate2.Focus();
    }

    private void btnShow_Click(object sender, EventArgs e)
    {
        if (this.ValidateEntry())
        {
            // When cbAllDay is unchecked the times become 00:00 and 23:59, so whole days are
            // covered. For example, the 3rd to the 5th is saved as 3rd 00:00 to 5th 23:59. When
            // cbAllDay is checked the picker times are kept as entered.
            DateTime sDateTime = (this.cbAllDay.Checked) ? this.dtpDate2.Value : DateTimeExtensions.WithHourAndMinute(this.dtpDate2.Value, 0, 0);
            DateTime oDateTime = (this.cbAllDay.Checked) ? this.dtpDate1.Value : DateTimeExtensions.WithHourAndMinute(this.dtpDate1.Value, 23, 59);
            // Without multi-save, any earlier selection is replaced by the current item alone.
            if (this.cbMultiSave.Checked == false)
            {
                this.selectedInform = new pk[1] { this.GetCurrentItem() };
            }
            List<pk> clashName = new List<pk>();
            List<pk> offClash = new List<pk>();
            foreach (pk key in this.selectedInform)
            {
                bool bol;
                bool boll;
                this.FindClashes(sDateTime, oDateTime, key, out bol, out boll);
                if (bol)
                    offClash.Add(key);
                if (boll)
                    clashName.Add(key);
            }
            // Answering Yes does not save the clashing targets. The loop below writes only to
            // targets that appear in neither list.
            if (offClash.Count > 0 || clashName.Count > 0)
            {
                var names = new string[]
                {
                    string.Join(", ", clashName.Select(x => x.ghq()).ToArray()),
                    string.Join(", ", offClash.Select(x => x.ghq()).ToArray())
                };
                var answer = MessageDialogs.ConfirmYesNo("Your new date clashes with dates for the following positions:\n{0}\n\nwith off/sick dates for the following positions.\n{1}\n\nBe careful your resource doesn't have more than 1 position.\nDo you still want to save this date change?", names);
                if (answer != DialogResult.Yes)
                {
                    return;
                }
            }
            foreach (pk key in this.selectedInform)
            {
                if (!clashName.Contains(key) && !offClash.Contains(key))
                {
                    var serv = new BookingEdit(ControlExtensions.GetSelectedValue<Account>(this.cmbJob), sDateTime, oDateTime, this.cbAllDay.Checked, this.txtTimes.Text, key, this.editedAbsence);
                    this.GetPresenter().DeletionQueue().__n0e9c0f0486690cdebe168cf8(serv);
                }
            }
            // The folder flag is set when the new dates fall within the active period. It is also
            // set when the entry being edited did before the change, so moving an entry out of the
            // period still reports the folder change.
            bool curRsc = false;
            if (this.GetActivePeriod() != null)
            {
                var cur = new Absence();
                // Both ends are set to 00:00 here, unlike the times that are saved above.
                cur.anf(DateTimeExtensions.WithHourAndMinute(this.dtpDate2.Value, 0, 0));
                cur.anh(DateTimeExtensions.WithHourAndMinute(this.dtpDate1.Value, 0, 0));
                if (cur.ane() <= this.GetActivePeriod().LastDate() && cur.ang() >= this.GetActivePeriod().Created())
                {
                    curRsc = true;
                }
                else if (this.editedAbsence != null && this.editedAbsence.ane() <= this.GetActivePeriod().LastDate() && this.editedAbsence.ang() >= this.GetActivePeriod().Created())
                {
                    curRsc = true;
                }
            }
            this.NotifyChanged(curRsc);
            this.calRos.clg(this.GetCurrentItem().gil());
            this.calRos.Invalidate();
            this.FillGrid();
            this.grpEntry.Visible = false;
            this._isAdding = false;
        }
    }

    private bool ValidateEntry()
    {
        // These bounds must match the ones built in btnShow_Click, so that validation and saving
        // test the same span.
        var d1_ = (this.cbAllDay.Checked) ? this.dtpDate2.Value : DateTimeExtensions.WithHourAndMinute(this.dtpDate2.Value, 0, 0);
        var d2_ = (this.cbAllDay.Checked) ? this.dtpDate1.Value : DateTimeExtensions.WithHourAndMinute(this.dtpDate1.Value, 23, 59);
        var message = string.Empty;
        if (d1_ > d2_)
        {
            message = "Start cannot be after Finish.";
        }
        else
        {
            bool needsUpdate = false;
            bool remove = false;
            bool checkClashes = true;
            if (this.cbAllDay.Checked)
            {
                var zenSt = this.dtpDate2.Value;
                // TimeSpan.Hours is only the hours part of the difference. A 30-minute span gives
                // 0 and is rejected, and a span of exactly 1:00 passes. Timed entries must also
                // start and finish on the same date.
                if (zenSt.Date != this.dtpDate1.Value.Date || (this.dtpDate1.Value - this.dtpDate2.Value).Hours < 1)
                {
                    message = "The time difference between date segments has to be at least 1 hour.";
                    checkClashes = false;
                }
            }
            if (checkClashes)
            {
                // Only the current item is checked here. Targets added through multi-save are
                // checked in btnShow_Click, where a clash asks for confirmation instead of
                // blocking the save.
                this.FindClashes(d1_, d2_, this.GetCurrentItem(), out needsUpdate, out remove);
                if (needsUpdate)
                {
                    message = "The new date overlaps with date segments scheduled for this site.";
                }
                else if (remove)
                {
                    message = "The new dates highlight off dates or sick dates for this site.";
                }
            }
        }
        if (message != string.Empty)
        {
            MessageDialogs.ShowFormattedWarning(message, new string[0]);
        }
        return (message == string.Empty);
    }

    /// <summary>
    /// Two entries clash only when they strictly overlap. One ending at 17:00 and another starting
    /// at 17:00 do not clash. The entry being edited is skipped, so saving an edit never clashes
    /// with its own old dates. The alert test is strict on both sides in the same way.
    /// </summary>
    private void FindClashes(DateTime ap, DateTime op, pk pz_e, out bool needsUpdate, out bool remove)
    {
        needsUpdate = remove = false;
        foreach (Absence cal in pz_e.gil())
        {
            if (!(cal.ane() >= op) && !(cal.ang() <= ap) && (object)cal != (object)this.editedAbsence)
            {
                needsUpdate = true;
                break;
            }
        }
        TimeRange[] bwt = this.GetAlerts(pz_e);
        remove = bwt.Any(range => ap < range.GetEnd() && op > range.GetStart());
    }

    private void NotifyChanged(bool affectsFolder)
    {
        // Only the folder flag varies. The change kind is always Absences.
        ChangeFlags flags = ChangeFlags.None;
        if (affectsFolder)
        {
            flags = ChangeFlags.AffectsFolder;
        }
        this.GetPresenter().__n017034ee1184ffda765934ba(ChangeKind.Absences, flags);
    }

    private void MarkChanged(System.Object sender, System.EventArgs e)
    {
        this.btnShow.Enabled = true;
    }

    private void button6_Click(object sender, EventArgs e)
    {
        this.editedAbsence = null;
        this.grpEntry.Visible = false;
    }

    private void calRos_DateSelected(object sender, DateRangeEventArgs e)
    {
        // Only runs while no entry is being added or edited. It selects the first listed row whose
        // span covers the clicked date.
        if (this._isAdding == false && this.editedAbsence == null)
        {
            for (int i = 0; i < this.dgv.Rows.Count; i++)
            {
                Absence cur = this.dgv.Rows[i].Tag as Absence;
                if (cur.ane() <= e.Start && cur.ang() >= e.Start)
                {
                    this.dgv.Rows[i].Selected = true;
                    return;
                }
            }
        }
    }

    private void button4_Click(object sender, System.EventArgs e)
    {
        using (EmployeeEditor infrm = new EmployeeEditor())
        {
            if (infrm.ShowHostDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The notice panel is swapped back only when the dialog was opened from it and
                // positions now exist.
                if (sender == this.btnNoSites && this.GetLookupData().GetActiveCategories().Length > 0)
                {
                    this.pnlNoSites.Visible = false;
                    this.pnlMain.Visible = true;
                }
                this.LoadAccounts();
            }
        }
    }

    private void cbAllDay_CheckedChanged(object sender, EventArgs e)
    {
        this.MarkChanged(sender, e);
        this.ApplyDateFormat(this.cbAllDay.Checked);
    }

    /// <summary>
    /// Alert ranges are fetched once for each pk and then kept in dicUn. Later calls return the
    /// stored array without asking the service again. A result whose GetIsDirty() is false throws
    /// AppException instead of being stored.
    /// </summary>
    private TimeRange[] GetAlerts(pk target)
    {
        TimeRange[] ranges;
        if (!this.dicUn.TryGetValue(target, out ranges))
        {
            ResultLog val = ServiceLocator.GetService().__n26280cea41d4f96461b6d32f<AlertSource>().__na877fc1c060d3c557e87ffeb(target, this.GetLookupData());
            if (!val.GetIsDirty())
            {
                throw new AppException(val);
            }
            ranges = (TimeRange[])val.GetPayload();
            this.dicUn[target] = ranges;
        }
        return ranges;
    }

    private void rangeDrop_ValueChanged(object sender, System.EventArgs e)
    {
        this.FillGrid();
    }

    private void dtpDate2_ValueChanged(object sender, System.EventArgs e)
    {
        this.dtpDate1.Focus();
    }

    private void dtpDate2_Edited(object sender, System.EventArgs e)
    {
        this.MarkChanged(sender, e);
    }

    private void dtpDate1_Edited(object sender, System.EventArgs e)
    {
        this.MarkChanged(sender, e);
    }
}
