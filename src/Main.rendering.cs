/*
 * Builds the window's control tree and disposes its component container. InitializeComponent
 * creates every control, applies resources under names from ResourceStrings, and nests the status
 * strip in the bottom panel and the main and sidebar panels in the content panel. It also wires
 * the Shown and FormClosing handlers.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using SOLMERENRoster.Properties;



partial class MainForm : Form
{
    #region ----------Picture.----------
    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(a);
    }

    #endregion

    #region ----------InitializeComponent.----------
    /// <summary>
    /// On closing, cancelling the pending-email prompt or the save prompt cancels the close;
    /// otherwise a normal exit is recorded, app state is saved and temp files are cleaned. If an
    /// exception occurs, it is logged, a warning is shown, and the close is not cancelled.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        toolStripContainer = new System.Windows.Forms.ToolStripContainer();
        statusStrip = new System.Windows.Forms.StatusStrip();
        ProgressBar = new System.Windows.Forms.ToolStripProgressBar();
        StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        messageLabel = new System.Windows.Forms.ToolStripStatusLabel();
        contentPanel = new System.Windows.Forms.Panel();
        mainPanel = new GradientPanel();
        rosterPanel = new RosterPanel();
        sidebarSplitter = new ButtonStrip();
        rosterSplitter = new ButtonStrip();
        pageTabs = new PageTabsControl();
        sidebarPanel = new GradientPanel();
        entryList = new EntryListForm();
        sidebarHeaderPanel = new System.Windows.Forms.Panel();
        sidebarPictureBox = new System.Windows.Forms.PictureBox();
        sidebarHeaderLabel = new System.Windows.Forms.Label();
        summaryPanel = new System.Windows.Forms.Panel();
        summaryGroupBox = new System.Windows.Forms.GroupBox();
        passRateLabel = new System.Windows.Forms.Label();
        checkPictureBox = new System.Windows.Forms.PictureBox();
        scoreLabel = new System.Windows.Forms.Label();
        countLabel = new System.Windows.Forms.Label();
        countPictureBox = new System.Windows.Forms.PictureBox();
        payLabel = new System.Windows.Forms.Label();
        payPictureBox = new System.Windows.Forms.PictureBox();
        toolStripContainer.BottomToolStripPanel.SuspendLayout();
        toolStripContainer.ContentPanel.SuspendLayout();
        toolStripContainer.SuspendLayout();
        statusStrip.SuspendLayout();
        contentPanel.SuspendLayout();
        mainPanel.SuspendLayout();
        sidebarPanel.SuspendLayout();
        sidebarHeaderPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(sidebarPictureBox)).BeginInit();
        summaryPanel.SuspendLayout();
        summaryGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(checkPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(countPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(payPictureBox)).BeginInit();
        this.SuspendLayout();
        //
        // toolStripContainer
        //
        resources.ApplyResources(this.toolStripContainer, ResourceStrings.grv(2000403024));
        //
        // toolStripContainer.BottomToolStripPanel
        //
        resources.ApplyResources(this.toolStripContainer.BottomToolStripPanel, ResourceStrings.grv(2000403022));
        this.toolStripContainer.BottomToolStripPanel.Controls.Add(this.statusStrip);
        //
        // toolStripContainer.ContentPanel
        //
        resources.ApplyResources(this.toolStripContainer.ContentPanel, ResourceStrings.grv(2000402841));
        this.toolStripContainer.ContentPanel.Controls.Add(this.contentPanel);
        //
        // toolStripContainer.LeftToolStripPanel
        //
        resources.ApplyResources(this.toolStripContainer.LeftToolStripPanel, ResourceStrings.grv(2000402848));
        this.toolStripContainer.LeftToolStripPanelVisible = false;
        this.toolStripContainer.Name = ResourceStrings.grv(2000403024);
        //
        // toolStripContainer.RightToolStripPanel
        //
        resources.ApplyResources(this.toolStripContainer.RightToolStripPanel, ResourceStrings.grv(2000402893));
        this.toolStripContainer.RightToolStripPanelVisible = false;
        //
        // toolStripContainer.TopToolStripPanel
        //
        resources.ApplyResources(this.toolStripContainer.TopToolStripPanel, ResourceStrings.grv(2000402719));
        //
        // statusStrip
        //
        resources.ApplyResources(this.statusStrip, ResourceStrings.grv(2000402731));
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProgressBar,
            this.StatusLabel,
            this.messageLabel});
        this.statusStrip.Name = ResourceStrings.grv(2000402731);
        //
        // ProgressBar
        //
        resources.ApplyResources(this.ProgressBar, ResourceStrings.grv(2000402782));
        this.ProgressBar.Name = ResourceStrings.grv(2000402782);
        this.ProgressBar.Step = 1;
        //
        // StatusLabel
        //
        resources.ApplyResources(this.StatusLabel, ResourceStrings.grv(2000402810));
        this.StatusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.StatusLabel.Name = ResourceStrings.grv(2000402810);
        //
        // messageLabel
        //
        resources.ApplyResources(this.messageLabel, ResourceStrings.grv(2000402582));
        this.messageLabel.Margin = new System.Windows.Forms.Padding(10, 3, 0, 2);
        this.messageLabel.Name = ResourceStrings.grv(2000402582);
        //
        // contentPanel
        //
        resources.ApplyResources(this.contentPanel, ResourceStrings.grv(2000402568));
        this.contentPanel.BackColor = System.Drawing.SystemColors.ControlDark;
        this.contentPanel.Controls.Add(this.mainPanel);
        this.contentPanel.Name = ResourceStrings.grv(2000402568);
        //
        // mainPanel
        //
        resources.ApplyResources(this.mainPanel, ResourceStrings.grv(2000402620));
        this.mainPanel.SetAngle(90);
        this.mainPanel.BackColor = System.Drawing.Color.LightSteelBlue;
        this.mainPanel.SetStartColor(System.Drawing.Color.SteelBlue);
        this.mainPanel.SetEndColor(System.Drawing.Color.White);
        this.mainPanel.Controls.Add(this.rosterPanel);
        this.mainPanel.Controls.Add(this.sidebarSplitter);
        this.mainPanel.Controls.Add(this.rosterSplitter);
        this.mainPanel.Controls.Add(this.pageTabs);
        this.mainPanel.Controls.Add(this.sidebarPanel);
        this.mainPanel.SetHeight(25);
        this.mainPanel.Name = ResourceStrings.grv(2000402620);
        this.mainPanel.SetLocked(true);
        //
        // rosterPanel
        //
        resources.ApplyResources(this.rosterPanel, ResourceStrings.grv(2000402606));
        this.rosterPanel.BackColor = System.Drawing.Color.Transparent;
        this.rosterPanel.Name = ResourceStrings.grv(2000402606);
        //
        // sidebarSplitter
        //
        resources.ApplyResources(this.sidebarSplitter, ResourceStrings.grv(2000402652));
        this.sidebarSplitter.BackColor = System.Drawing.Color.Transparent;
        this.sidebarSplitter.Name = ResourceStrings.grv(2000402652);
        this.sidebarSplitter.TabStop = false;
        //
        // rosterSplitter
        //
        resources.ApplyResources(this.rosterSplitter, ResourceStrings.grv(2000402636));
        this.rosterSplitter.BackColor = System.Drawing.Color.Transparent;
        this.rosterSplitter.Name = ResourceStrings.grv(2000402636);
        this.rosterSplitter.TabStop = false;
        //
        // pageTabs
        //
        resources.ApplyResources(this.pageTabs, ResourceStrings.grv(2000402684));
        this.pageTabs.BackColor = System.Drawing.Color.Transparent;
        this.pageTabs.Name = ResourceStrings.grv(2000402684);
        //
        // sidebarPanel
        //
        resources.ApplyResources(this.sidebarPanel, ResourceStrings.grv(2000402455));
        this.sidebarPanel.SetAngle(90);
        this.sidebarPanel.BackColor = System.Drawing.Color.Lavender;
        this.sidebarPanel.SetStartColor(System.Drawing.Color.SteelBlue);
        this.sidebarPanel.SetEndColor(System.Drawing.Color.White);
        this.sidebarPanel.Controls.Add(this.entryList);
        this.sidebarPanel.Controls.Add(this.sidebarHeaderPanel);
        this.sidebarPanel.Controls.Add(this.summaryPanel);
        this.sidebarPanel.SetHeight(28);
        this.sidebarPanel.Name = ResourceStrings.grv(2000402455);
        this.sidebarPanel.SetLocked(true);
        //
        // entryList
        //
        resources.ApplyResources(this.entryList, ResourceStrings.grv(2000402433));
        this.entryList.Name = ResourceStrings.grv(2000402433);
        //
        // sidebarHeaderPanel
        //
        resources.ApplyResources(this.sidebarHeaderPanel, ResourceStrings.grv(2000402484));
        this.sidebarHeaderPanel.BackColor = System.Drawing.Color.Transparent;
        this.sidebarHeaderPanel.Controls.Add(this.sidebarPictureBox);
        this.sidebarHeaderPanel.Controls.Add(this.sidebarHeaderLabel);
        this.sidebarHeaderPanel.Name = ResourceStrings.grv(2000402484);
        //
        // sidebarPictureBox
        //
        resources.ApplyResources(this.sidebarPictureBox, ResourceStrings.grv(2000402479));
        this.sidebarPictureBox.Image = ImageResources.ResourceBitmap28();
        this.sidebarPictureBox.Name = ResourceStrings.grv(2000402479);
        this.sidebarPictureBox.TabStop = false;
        //
        // sidebarHeaderLabel
        //
        resources.ApplyResources(this.sidebarHeaderLabel, ResourceStrings.grv(2000402505));
        this.sidebarHeaderLabel.AutoEllipsis = true;
        this.sidebarHeaderLabel.ForeColor = System.Drawing.Color.RoyalBlue;
        this.sidebarHeaderLabel.Name = ResourceStrings.grv(2000402505);
        //
        // summaryPanel
        //
        resources.ApplyResources(this.summaryPanel, ResourceStrings.grv(2000402556));
        this.summaryPanel.Controls.Add(this.summaryGroupBox);
        this.summaryPanel.Name = ResourceStrings.grv(2000402556);
        //
        // summaryGroupBox
        //
        resources.ApplyResources(this.summaryGroupBox, ResourceStrings.grv(2000318713));
        this.summaryGroupBox.Controls.Add(this.passRateLabel);
        this.summaryGroupBox.Controls.Add(this.checkPictureBox);
        this.summaryGroupBox.Controls.Add(this.scoreLabel);
        this.summaryGroupBox.Controls.Add(this.countLabel);
        this.summaryGroupBox.Controls.Add(this.countPictureBox);
        this.summaryGroupBox.Controls.Add(this.payLabel);
        this.summaryGroupBox.Controls.Add(this.payPictureBox);
        this.summaryGroupBox.Name = ResourceStrings.grv(2000318713);
        this.summaryGroupBox.TabStop = false;
        //
        // passRateLabel
        //
        resources.ApplyResources(this.passRateLabel, ResourceStrings.grv(2000309123));
        this.passRateLabel.Name = ResourceStrings.grv(2000309123);
        //
        // checkPictureBox
        //
        resources.ApplyResources(this.checkPictureBox, ResourceStrings.grv(2000402541));
        this.checkPictureBox.Image = ImageResources.ResourceBitmap67();
        this.checkPictureBox.Name = ResourceStrings.grv(2000402541);
        this.checkPictureBox.TabStop = false;
        //
        // scoreLabel
        //
        resources.ApplyResources(this.scoreLabel, ResourceStrings.grv(2000398214));
        this.scoreLabel.Name = ResourceStrings.grv(2000398214);
        //
        // countLabel
        //
        resources.ApplyResources(this.countLabel, ResourceStrings.grv(2000398265));
        this.countLabel.Name = ResourceStrings.grv(2000398265);
        //
        // countPictureBox
        //
        resources.ApplyResources(this.countPictureBox, ResourceStrings.grv(2000398295));
        this.countPictureBox.Image = ImageResources.ResourceBitmap50();
        this.countPictureBox.Name = ResourceStrings.grv(2000398295);
        this.countPictureBox.TabStop = false;
        //
        // payLabel
        //
        resources.ApplyResources(this.payLabel, ResourceStrings.grv(2000317577));
        this.payLabel.Name = ResourceStrings.grv(2000317577);
        //
        // payPictureBox
        //
        resources.ApplyResources(this.payPictureBox, ResourceStrings.grv(2000398285));
        this.payPictureBox.Image = ImageResources.ResourceBitmap55();
        this.payPictureBox.Name = ResourceStrings.grv(2000398285);
        this.payPictureBox.TabStop = false;
        //
        // MainForm
        //
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.toolStripContainer);
        this.Name = ResourceStrings.grv(2000398304);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((a, e) =>
        {
            try
            {
                int pending = EmailDispatcher.GetPendingCount();
                if (pending > 0)
                {
                    if (MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000403079), MessageBoxButtons.OKCancel, pending.ToString()) == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                if (GetCurrentDocument() != null && DocumentFiles.ConfirmSave(GetCurrentDocument()) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    SOLMERENRoster.Properties.Settings.Default.ExitedNormally = true;
                    SettingsManager.SaveAppState();
                    FileNameHelper.CleanTempFiles();
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogException(ex);
                MessageDialogs.ShowWarningFormatted(ResourceStrings.grv(2000403121));
                return;
            }
        });
        this.Shown += new System.EventHandler(this.OnShown);
        this.toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
        this.toolStripContainer.BottomToolStripPanel.PerformLayout();
        this.toolStripContainer.ContentPanel.ResumeLayout(false);
        this.toolStripContainer.ResumeLayout(false);
        this.toolStripContainer.PerformLayout();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.contentPanel.ResumeLayout(false);
        this.mainPanel.ResumeLayout(false);
        this.sidebarPanel.ResumeLayout(false);
        this.sidebarHeaderPanel.ResumeLayout(false);
        this.sidebarHeaderPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.sidebarPictureBox)).EndInit();
        this.summaryPanel.ResumeLayout(false);
        this.summaryGroupBox.ResumeLayout(false);
        this.summaryGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.checkPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.countPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.payPictureBox)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.Panel contentPanel;
    public System.Windows.Forms.ToolStripProgressBar ProgressBar;
    private GradientPanel mainPanel;
    private ButtonStrip rosterSplitter;
    private ButtonStrip sidebarSplitter;
    private PageTabsControl pageTabs;
    public System.Windows.Forms.ToolStripStatusLabel StatusLabel;
    private System.Windows.Forms.ToolStripContainer toolStripContainer;
    private RosterPanel rosterPanel;
    private EntryListForm entryList;
    private System.Windows.Forms.Panel summaryPanel;
    private GradientPanel sidebarPanel;
    private System.Windows.Forms.GroupBox summaryGroupBox;
    private System.Windows.Forms.Label countLabel;
    private System.Windows.Forms.PictureBox countPictureBox;
    private System.Windows.Forms.Label payLabel;
    private System.Windows.Forms.PictureBox payPictureBox;
    private System.Windows.Forms.Panel sidebarHeaderPanel;
    private System.Windows.Forms.Label sidebarHeaderLabel;
    private System.Windows.Forms.ToolStripStatusLabel messageLabel;
    private System.Windows.Forms.PictureBox sidebarPictureBox;
    private System.Windows.Forms.Label scoreLabel;
    private System.Windows.Forms.PictureBox checkPictureBox;
    private System.Windows.Forms.Label passRateLabel;
}
