using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed class EmployeesPanelForm : TooltipBaseForm {
    private ScheduleView scheduleView;
    private System.ComponentModel.IContainer components;

    public EmployeesPanelForm() : base(true) {
        InitializeComponent();

        // The view is built from GetCurrentGroup() even when that is null; only the button depends on it being
        // present.
        scheduleView = new ScheduleView(GetPresenter().GetCurrentGroup(), ViewKind.EmployeesView, GetPresenter().GetSettings().GetPageSetup());
        scheduleView.Dock = DockStyle.Fill;
        scheduleView.BackColor = Color.Transparent;
        contentPanel.Controls.Add(scheduleView);
        btnReturnToCompany.Enabled = !(GetPresenter().GetCurrentGroup() == null);

        btnReturnToCompany.Click += this.OnClick_Save;
        scheduleView.SetToolTip(toolTip);
        // These are set after InitializeComponent so they override the sizes applied from
        // resources.
        this.Height = 390;
        contentPanel.MaximumSize = new Size(400, 355);
    }

    /// <summary>
    /// Copies the view's model into the page setup of GetSettings() before the form loads.
    /// </summary>
    public override void OnBeforeLoad() {
        GetPresenter().GetSettings().SetPageSetup(scheduleView.GetModel());
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) 
            components.Dispose();
        base.Dispose(disposing);
    }

    private void OnClick_Save(object sender, EventArgs e)
    {
        scheduleView.SaveModel();
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeesPanelForm));
        this.contentPanel = new System.Windows.Forms.Panel();
        this.btnReturnToCompany = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // contentPanel
        // 
        this.contentPanel.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(this.contentPanel, ResourceStrings.grv(2000320731));
        this.contentPanel.Name = ResourceStrings.grv(2000320731);
        // 
        // btnReturnToCompany
        // 
        resources.ApplyResources(this.btnReturnToCompany, ResourceStrings.grv(2000320716));
        this.btnReturnToCompany.Name = ResourceStrings.grv(2000320716);
        this.btnReturnToCompany.UseVisualStyleBackColor = true;
        // 
        // EmployeesPanelForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.btnReturnToCompany);
        this.Name = ResourceStrings.grv(2000320765);
        this.ResumeLayout(false);

    }
    #endregion

    private Panel contentPanel;
    private Button btnReturnToCompany;
}
