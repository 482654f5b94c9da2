using System;
using System.Windows.Forms;

partial class ItemListForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Label infoLbl;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListForm));
        this.infoLbl = new System.Windows.Forms.Label();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.deptSettingsCtrl = new FilterLinkPanel();
        this.convertBtn = new CheckBoxPanel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.removeBtn = new System.Windows.Forms.Button();
        this.addBtn = new System.Windows.Forms.Button();
        this.settingsGV = new System.Windows.Forms.DataGridView();
        this.idCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.codeCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.nameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.tableLayoutPanel1.SuspendLayout();
        this.panel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.settingsGV)).BeginInit();
        this.SuspendLayout();
        // 
        // infoLbl
        // 
        resources.ApplyResources(this.infoLbl, "infoLbl");
        this.infoLbl.Name = "infoLbl";
        // 
        // tableLayoutPanel1
        // 
        resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
        this.tableLayoutPanel1.Controls.Add(this.infoLbl, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.deptSettingsCtrl, 2, 0);
        this.tableLayoutPanel1.Controls.Add(this.convertBtn, 3, 0);
        this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        // 
        // deptSettingsCtrl
        // 
        this.deptSettingsCtrl.SetSubject(null);
        resources.ApplyResources(this.deptSettingsCtrl, "deptSettingsCtrl");
        this.deptSettingsCtrl.Name = "deptSettingsCtrl";
        this.deptSettingsCtrl.AddSelectionChanged(new System.EventHandler(this.StaticDeptSelectionChanged));
        // 
        // convertBtn
        // 
        resources.ApplyResources(this.convertBtn, "convertBtn");
        this.convertBtn.Name = "convertBtn";
        this.convertBtn.AddChangedHandler(new System.EventHandler(this.StaticDeptSelectionChanged));
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.removeBtn);
        this.panel1.Controls.Add(this.addBtn);
        this.panel1.Controls.Add(this.settingsGV);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        // 
        // removeBtn
        // 
        this.removeBtn.Image = ImageResources.ResourceBitmap31();
        resources.ApplyResources(this.removeBtn, "removeBtn");
        this.removeBtn.Name = "removeBtn";
        this.removeBtn.UseVisualStyleBackColor = true;
        this.removeBtn.Click += new System.EventHandler(this.HandleDepartmentRemove);
        // 
        // addBtn
        // 
        this.addBtn.Image = ImageResources.ResourceBitmap04();
        resources.ApplyResources(this.addBtn, "addBtn");
        this.addBtn.Name = "addBtn";
        this.addBtn.UseVisualStyleBackColor = true;
        this.addBtn.Click += new System.EventHandler(this.HandleDepartmentAdd);
        // 
        // settingsGV
        // 
        this.settingsGV.AllowUserToAddRows = false;
        this.settingsGV.AllowUserToDeleteRows = false;
        this.settingsGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.settingsGV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.idCol,
        this.codeCol,
        this.nameCol});
        resources.ApplyResources(this.settingsGV, "settingsGV");
        this.settingsGV.MultiSelect = false;
        this.settingsGV.Name = "settingsGV";
        this.settingsGV.RowHeadersVisible = false;
        this.settingsGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.settingsGV.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.HandleCellEndEdit);
        // 
        // idCol
        // 
        this.idCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        resources.ApplyResources(this.idCol, "idCol");
        this.idCol.Name = "idCol";
        this.idCol.ReadOnly = true;
        // 
        // codeCol
        // 
        resources.ApplyResources(this.codeCol, "codeCol");
        this.codeCol.Name = "codeCol";
        // 
        // nameCol
        // 
        resources.ApplyResources(this.nameCol, "nameCol");
        this.nameCol.Name = "nameCol";
        // 
        // ItemListForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "DepartmentSettingsDlg";
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.panel1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.settingsGV)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private TableLayoutPanel tableLayoutPanel1;
    private FilterLinkPanel deptSettingsCtrl;
    private CheckBoxPanel convertBtn;
    private DataGridView settingsGV;
    private Panel panel1;
    private Button removeBtn;
    private Button addBtn;
    private DataGridViewTextBoxColumn idCol;
    private DataGridViewTextBoxColumn codeCol;
    private DataGridViewTextBoxColumn nameCol;
}
