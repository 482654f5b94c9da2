/*
 * Builds a two-column grid with one SettingsPanel per registry entry: metric entries go in column
 * 0 and others in column 1, each taking the next free row of its column. A change in any panel
 * raises a flag. On an OK close with the flag set, the changed panels' values are gathered by
 * descriptor, applied through an ApplyEntriesOperation in CommandHistory, and the configuration is
 * marked modified.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal sealed class SettingsForm2 : ValidatedUserControl
{
    /// <summary>
    /// Stays false until some panel reports a change, letting the close skip all collection work
    /// otherwise.
    /// </summary>
    private bool _butappearancepanel;

    private void BookPage()
    {
        tableLayoutPanel_paper.RowStyles.Clear();

        var asl_direct_paper_counter = 0;
        var asl_revers_paper_counter = 0;

        foreach (var listing in TypeRegistry.GetRegistry())
        {
            var paper = listing.Value;
            var paper_name_page = new SettingsPanel(paper, GetConfiguration());

            // -----------------------------------------------
            int standart_s;
            int standart_n;

            // Each column keeps its own row counter: registry order metric, non-metric, metric
            // places panels at (0,0), (1,0) and (0,1).
            if (paper.IsMetric())
            {
                standart_s = 0;
                standart_n = asl_direct_paper_counter++;
            }
            else
            {
                standart_s = 1;
                standart_n = asl_revers_paper_counter++;
            }
            // -----------------------------------------------

            tableLayoutPanel_paper.Controls.Add(paper_name_page, standart_s, standart_n);
            // Every panel shares this handler, so any single change arms the save on close.
            paper_name_page.AddChangedHandler(ASL_ActionClick);
            paper_name_page.SetToolTips(GetToolTip2());
        }
    }

    private void ASL_ActionClick(object sender, EventArgs e)
    {
        _butappearancepanel = true;
    }

    protected override void OnWindowClosing(FormClosingEventArgs a)
    {
        base.OnWindowClosing(a);
        if (GetDialogResult() != DialogResult.OK) return;

        // Closing with OK but no change leaves the configuration's modified state untouched.
        if (!_butappearancepanel) return;
        ShouldBePresentation();

        GetConfiguration().SetModified(true);
    }

    private void ShouldBePresentation()
    {
        var count_papers = new Dictionary<ItemDescriptor, ProgressState>();

        foreach (Control listing in tableLayoutPanel_paper.Controls)
        {
            SettingsPanel item = listing as SettingsPanel;

            if (item == null)
                continue;
            // Unchanged panels are left out, so the operation receives only edited entries.
            if (!item.HasChanges()) continue;

            // Dictionary.Add throws if two changed panels return the same descriptor; the value is
            // narrowed to float.
            count_papers.Add(item.GetDescriptor(), new ProgressState((float)item.GetValue(), item.IsEnabled()));
        }

        var options = new ApplyEntriesOperation(count_papers, GetConfiguration());
        CommandHistory.GetInstance().Execute(options);
    }

    public SettingsForm2()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm2));
        this.labelHeader1 = new System.Windows.Forms.Label();
        this.labelHeader2 = new System.Windows.Forms.Label();
        this.panelTable = new System.Windows.Forms.Panel();
        this.tableLayoutPanel_paper = new System.Windows.Forms.TableLayoutPanel();
        this.panelHeader = new System.Windows.Forms.Panel();
        this.labelTitleColour = new System.Windows.Forms.Label();
        this.labelTitleDescription = new System.Windows.Forms.Label();
        this.labelTitleShortName = new System.Windows.Forms.Label();
        this.labelTitleName = new System.Windows.Forms.Label();
        this.panelTable.SuspendLayout();
        this.panelHeader.SuspendLayout();
        this.SuspendLayout();
        // 
        // labelHeader1
        // 
        resources.ApplyResources(this.labelHeader1, ResourceStrings.GetString(2000397358));
        this.labelHeader1.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelHeader1.Name = ResourceStrings.GetString(2000397358);
        // 
        // labelHeader2
        // 
        resources.ApplyResources(this.labelHeader2, ResourceStrings.GetString(2000397406));
        this.labelHeader2.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelHeader2.Name = ResourceStrings.GetString(2000397406);
        // 
        // panelTable
        // 
        resources.ApplyResources(this.panelTable, ResourceStrings.GetString(2000397388));
        this.panelTable.BackColor = System.Drawing.Color.Transparent;
        this.panelTable.Controls.Add(this.tableLayoutPanel_paper);
        this.panelTable.Name = ResourceStrings.GetString(2000397388);
        // 
        // tableLayoutPanel_paper
        // 
        resources.ApplyResources(this.tableLayoutPanel_paper, ResourceStrings.GetString(2000312278));
        this.tableLayoutPanel_paper.Name = ResourceStrings.GetString(2000312278);
        // 
        // panelHeader
        // 
        this.panelHeader.BackColor = System.Drawing.Color.Transparent;
        this.panelHeader.Controls.Add(this.labelTitleColour);
        this.panelHeader.Controls.Add(this.labelTitleDescription);
        this.panelHeader.Controls.Add(this.labelTitleShortName);
        this.panelHeader.Controls.Add(this.labelTitleName);
        this.panelHeader.Controls.Add(this.labelHeader1);
        this.panelHeader.Controls.Add(this.labelHeader2);
        resources.ApplyResources(this.panelHeader, ResourceStrings.GetString(2000397433));
        this.panelHeader.Name = ResourceStrings.GetString(2000397433);
        // 
        // labelTitleColour
        // 
        resources.ApplyResources(this.labelTitleColour, "labelTitleColour");
        this.labelTitleColour.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelTitleColour.Name = "labelTitleColour";
        // 
        // labelTitleDescription
        // 
        resources.ApplyResources(this.labelTitleDescription, "labelTitleDescription");
        this.labelTitleDescription.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelTitleDescription.Name = "labelTitleDescription";
        // 
        // labelTitleShortName
        // 
        resources.ApplyResources(this.labelTitleShortName, "labelTitleShortName");
        this.labelTitleShortName.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelTitleShortName.Name = "labelTitleShortName";
        // 
        // labelTitleName
        // 
        resources.ApplyResources(this.labelTitleName, "labelTitleName");
        this.labelTitleName.ForeColor = System.Drawing.Color.RoyalBlue;
        this.labelTitleName.Name = "labelTitleName";
        // 
        // SettingsForm2
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelHeader);
        this.Controls.Add(this.panelTable);
        this.MinimumSize = new System.Drawing.Size(800, 300);
        this.Name = ResourceStrings.GetString(2000397417);
        this.panelTable.ResumeLayout(false);
        this.panelTable.PerformLayout();
        this.panelHeader.ResumeLayout(false);
        this.panelHeader.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelHeader1;
    private System.Windows.Forms.Label labelHeader2;
    private System.Windows.Forms.Panel panelTable;
    private System.Windows.Forms.Panel panelHeader;
    private System.Windows.Forms.Label labelTitleColour;
    private System.Windows.Forms.Label labelTitleDescription;
    private System.Windows.Forms.Label labelTitleShortName;
    private System.Windows.Forms.Label labelTitleName;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_paper;
}
