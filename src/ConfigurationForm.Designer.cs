#pragma warning disable
partial class ConfigurationForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
        if(disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationForm));
        this._StudentTab = new System.Windows.Forms.TabPage();
        this._StudentList = new RecordListControl();
        this._GroupTab = new System.Windows.Forms.TabPage();
        this._TeamList = new PageListControl();
        this._InstructorTab = new System.Windows.Forms.TabPage();
        this._InstructorList = new RecordListControl();
        this._CasTab = new System.Windows.Forms.TabPage();
        this._CasList = new RecordListControl();
        this._ZeroTab = new System.Windows.Forms.TabPage();
        this._ZeroList = new RecordListControl();
        this._StationTab = new System.Windows.Forms.TabPage();
        this._StationList = new RecordListControl();
        this._ActivityTab = new System.Windows.Forms.TabPage();
        this._ActivityList = new RecordListControl();
        this._TabControl = new System.Windows.Forms.TabControl();
        this._StudentTab.SuspendLayout();
        this._GroupTab.SuspendLayout();
        this._InstructorTab.SuspendLayout();
        this._CasTab.SuspendLayout();
        this._ZeroTab.SuspendLayout();
        this._StationTab.SuspendLayout();
        this._ActivityTab.SuspendLayout();
        this._TabControl.SuspendLayout();
        this.SuspendLayout();
        // 
        // _StudentTab
        // 
        this._StudentTab.Controls.Add(this._StudentList);
        resources.ApplyResources(this._StudentTab, "_StudentTab");
        this._StudentTab.Name = "_StudentTab";
        this._StudentTab.UseVisualStyleBackColor = true;
        // 
        // _StudentList
        // 
        resources.ApplyResources(this._StudentList, "_StudentList");
        this._StudentList.BackColor = System.Drawing.Color.Transparent;
        this._StudentList.Name = "_StudentList";
        this._StudentList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._StudentList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _GroupTab
        // 
        this._GroupTab.Controls.Add(this._TeamList);
        resources.ApplyResources(this._GroupTab, "_GroupTab");
        this._GroupTab.Name = "_GroupTab";
        this._GroupTab.UseVisualStyleBackColor = true;
        // 
        // _TeamList
        // 
        resources.ApplyResources(this._TeamList, "_TeamList");
        this._TeamList.Name = "_TeamList";
        // 
        // _InstructorTab
        // 
        this._InstructorTab.Controls.Add(this._InstructorList);
        resources.ApplyResources(this._InstructorTab, "_InstructorTab");
        this._InstructorTab.Name = "_InstructorTab";
        this._InstructorTab.UseVisualStyleBackColor = true;
        // 
        // _InstructorList
        // 
        resources.ApplyResources(this._InstructorList, "_InstructorList");
        this._InstructorList.BackColor = System.Drawing.Color.Transparent;
        this._InstructorList.Name = "_InstructorList";
        this._InstructorList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._InstructorList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _CasTab
        // 
        this._CasTab.Controls.Add(this._CasList);
        resources.ApplyResources(this._CasTab, "_CasTab");
        this._CasTab.Name = "_CasTab";
        this._CasTab.UseVisualStyleBackColor = true;
        // 
        // _CasList
        // 
        resources.ApplyResources(this._CasList, "_CasList");
        this._CasList.BackColor = System.Drawing.Color.Transparent;
        this._CasList.Name = "_CasList";
        this._CasList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._CasList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _ZeroTab
        // 
        this._ZeroTab.Controls.Add(this._ZeroList);
        resources.ApplyResources(this._ZeroTab, "_ZeroTab");
        this._ZeroTab.Name = "_ZeroTab";
        this._ZeroTab.UseVisualStyleBackColor = true;
        // 
        // _ZeroList
        // 
        resources.ApplyResources(this._ZeroList, "_ZeroList");
        this._ZeroList.BackColor = System.Drawing.Color.Transparent;
        this._ZeroList.Name = "_ZeroList";
        this._ZeroList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._ZeroList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _StationTab
        // 
        this._StationTab.Controls.Add(this._StationList);
        resources.ApplyResources(this._StationTab, "_StationTab");
        this._StationTab.Name = "_StationTab";
        this._StationTab.UseVisualStyleBackColor = true;
        // 
        // _StationList
        // 
        resources.ApplyResources(this._StationList, "_StationList");
        this._StationList.BackColor = System.Drawing.Color.Transparent;
        this._StationList.Name = "_StationList";
        this._StationList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._StationList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _ActivityTab
        // 
        this._ActivityTab.Controls.Add(this._ActivityList);
        resources.ApplyResources(this._ActivityTab, "_ActivityTab");
        this._ActivityTab.Name = "_ActivityTab";
        this._ActivityTab.UseVisualStyleBackColor = true;
        // 
        // _ActivityList
        // 
        resources.ApplyResources(this._ActivityList, "_ActivityList");
        this._ActivityList.BackColor = System.Drawing.Color.Transparent;
        this._ActivityList.Name = "_ActivityList";
        this._ActivityList.AddLoadingHandler(new ListHandler(this._StudentList_Import));
        this._ActivityList.AddDeletingHandler(new ActionHandler(this._HasPFTBox_Selected));
        // 
        // _TabControl
        // 
        this._TabControl.Controls.Add(this._ActivityTab);
        this._TabControl.Controls.Add(this._StationTab);
        this._TabControl.Controls.Add(this._ZeroTab);
        this._TabControl.Controls.Add(this._CasTab);
        this._TabControl.Controls.Add(this._InstructorTab);
        this._TabControl.Controls.Add(this._GroupTab);
        this._TabControl.Controls.Add(this._StudentTab);
        resources.ApplyResources(this._TabControl, "_TabControl");
        this._TabControl.Name = "_TabControl";
        this._TabControl.SelectedIndex = 0;
        // 
        // ConfigurationForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._TabControl);
        this.MinimumSize = new System.Drawing.Size(500, 0);
        this.Name = "ImportForm";
        this._StudentTab.ResumeLayout(false);
        this._StudentTab.PerformLayout();
        this._GroupTab.ResumeLayout(false);
        this._GroupTab.PerformLayout();
        this._InstructorTab.ResumeLayout(false);
        this._InstructorTab.PerformLayout();
        this._CasTab.ResumeLayout(false);
        this._CasTab.PerformLayout();
        this._ZeroTab.ResumeLayout(false);
        this._ZeroTab.PerformLayout();
        this._StationTab.ResumeLayout(false);
        this._StationTab.PerformLayout();
        this._ActivityTab.ResumeLayout(false);
        this._ActivityTab.PerformLayout();
        this._TabControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TabPage _StudentTab;
    private System.Windows.Forms.TabPage _InstructorTab;
    private RecordListControl _StudentList;
    private System.Windows.Forms.TabPage _GroupTab;
    private PageListControl _TeamList;
    private RecordListControl _InstructorList;
    private System.Windows.Forms.TabPage _CasTab;
    private RecordListControl _CasList;
    private RecordListControl _ZeroList;
    private System.Windows.Forms.TabPage _ZeroTab;
    private RecordListControl _StationList;
    private System.Windows.Forms.TabPage _StationTab;
    private System.Windows.Forms.TabPage _ActivityTab;
    private RecordListControl _ActivityList;
    private System.Windows.Forms.TabControl _TabControl;
}
