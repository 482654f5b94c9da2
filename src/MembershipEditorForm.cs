/*
 * A control for editing groups and who belongs to each. A sorted group list on the left drives a
 * panel holding the group's name and two lists of report filters, members and non-members, that
 * users move entries between. Apply and delete build commands and apply them through one
 * ItemSource batch at once. On close, the batch is recorded into the command history on OK, or
 * ended otherwise.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
#endregion

internal sealed class MembershipEditorForm : ValidatedUserControl
{
    #region Fields

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ListBox GroupsList;
    private System.Windows.Forms.FlowLayoutPanel GroupsTools;
    private System.Windows.Forms.Button AddGroupBtn;
    private System.Windows.Forms.Button DelGroupBtn;
    private System.Windows.Forms.ListBox MembersList;
    private System.Windows.Forms.Label MembersLbl;
    private System.Windows.Forms.ListBox NonMembersList;
    private System.Windows.Forms.Button AddMemberBtn;
    private System.Windows.Forms.Button DelMemberBtn;
    private System.Windows.Forms.Label NonMembersLbl;
    private System.Windows.Forms.Label NameLbl;
    private System.Windows.Forms.TextBox NameTextBox;
    private System.Windows.Forms.Panel GroupBox;
    private System.Windows.Forms.Button ApplyBtn;
    private int LastGroupSel;
    /// <summary>
    /// Collects every edit applied while the form is open, so they can be handled as one batch on
    /// close.
    /// </summary>
    private ItemSource UndoRedoManager;
    /// <summary>
    /// Raised only around the constructor's first list fill, to keep the selection handler from
    /// loading the panel during that fill.
    /// </summary>
    private bool UpdatingCtrls;
    /// <summary>
    /// A null value means the panel describes a new group, for example after Add is clicked. Apply
    /// then passes null to GroupEditCommand and looks the new group up by name.
    /// </summary>
    private ItemContainer SelectedGroup;

    #endregion

    #region Constructors

    public MembershipEditorForm()
    {
        this.InitializeComponent();

        this.UndoRedoManager = new ItemSource(
            LocalizedText.GetTextUnflagged("ManageGroupsForm_Title", new string[0]));

        this.GroupsList.SelectedIndexChanged += (a, e) =>
            {
                if (!this.UpdatingCtrls) this.ShowSelectedGroup();
            };

        this.GetHelpButton().Visible = false;
        this.MembersList.Sorted = true;
        this.NonMembersList.Sorted = true;
        // Group names are limited to 30 characters.
        this.NameTextBox.MaxLength = 30;

        this.UpdatingCtrls = true;
        this.ReinitializeGroupList();
        this.UpdatingCtrls = false;

        // Select the first group if possible
        if (this.GetConfiguration().GetReportFilters().Length > 0)
        {
            // With report filters present but no groups, nothing is selected, so the panel and
            // delete button are hidden below. With no report filters at all, the constructor
            // throws instead.
            if (this.GroupsList.Items.Count > 0)
                this.GroupsList.SelectedIndex = 0;
        }
        else
            throw new InvalidOperationException(
                "ManageGroupsForm_Group_list_is_empty");

        this.GroupBox.Visible =
        DelGroupBtn.Enabled = (this.GroupsList.SelectedIndex >= 0);

        // If the selection above already filled the panel, this returns at once, because the group
        // then equals SelectedGroup.
        this.ShowSelectedGroup();

        this.SetActiveControl(this.GroupsList);
    }

    #endregion

    #region Instance Methods

    #region ValidatedUserControl overrides

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    #endregion

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources
            = new System.ComponentModel.ComponentResourceManager(
                typeof(MembershipEditorForm));
        this.GroupsList = new System.Windows.Forms.ListBox();
        this.GroupsTools = new System.Windows.Forms.FlowLayoutPanel();
        this.AddGroupBtn = new System.Windows.Forms.Button();
        this.DelGroupBtn = new System.Windows.Forms.Button();
        this.MembersList = new System.Windows.Forms.ListBox();
        this.MembersLbl = new System.Windows.Forms.Label();
        this.NonMembersList = new System.Windows.Forms.ListBox();
        this.AddMemberBtn = new System.Windows.Forms.Button();
        this.DelMemberBtn = new System.Windows.Forms.Button();
        this.NonMembersLbl = new System.Windows.Forms.Label();
        this.NameLbl = new System.Windows.Forms.Label();
        this.NameTextBox = new System.Windows.Forms.TextBox();
        this.GroupBox = new System.Windows.Forms.Panel();
        this.ApplyBtn = new System.Windows.Forms.Button();
        this.GroupsTools.SuspendLayout();
        this.GroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // GroupsList
        // 
        resources.ApplyResources(this.GroupsList, "GroupsList");
        this.GroupsList.FormattingEnabled = true;
        this.GroupsList.Name = "GroupsList";
        // 
        // GroupsTools
        // 
        resources.ApplyResources(this.GroupsTools, "GroupsTools");
        this.GroupsTools.Controls.Add(this.AddGroupBtn);
        this.GroupsTools.Controls.Add(this.DelGroupBtn);
        this.GroupsTools.Name = "GroupsTools";
        // 
        // AddGroupBtn
        // 
        resources.ApplyResources(this.AddGroupBtn, "AddGroupBtn");
        this.AddGroupBtn.Image = ImageResources.ResourceBitmap73();
        this.AddGroupBtn.Name = "AddGroupBtn";
        this.AddGroupBtn.UseVisualStyleBackColor = true;
        this.AddGroupBtn.Click += (a, e) =>
            {
                this.DelGroupBtn.Enabled =
                this.GroupBox.Visible = true;
                this.SelectedGroup = null;
                this.UpdateGroupBox(null);
                this.NameTextBox.Focus();
            };
        // 
        // DelGroupBtn
        // 
        resources.ApplyResources(this.DelGroupBtn, "DelGroupBtn");
        this.DelGroupBtn.Image = ImageResources.ResourceBitmap31();
        this.DelGroupBtn.Name = "DelGroupBtn";
        this.DelGroupBtn.UseVisualStyleBackColor = true;
        this.DelGroupBtn.Click += this.DelGroupBtn_Click;
        // 
        // MembersList
        // 
        resources.ApplyResources(this.MembersList, "MembersList");
        this.MembersList.FormattingEnabled = true;
        this.MembersList.Name = "MembersList";
        this.MembersList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        // 
        // MembersLbl
        // 
        resources.ApplyResources(this.MembersLbl, "MembersLbl");
        this.MembersLbl.Name = "MembersLbl";
        // 
        // NonMembersList
        // 
        resources.ApplyResources(this.NonMembersList, "NonMembersList");
        this.NonMembersList.FormattingEnabled = true;
        this.NonMembersList.Name = "NonMembersList";
        this.NonMembersList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        // 
        // AddMemberBtn
        // 
        resources.ApplyResources(this.AddMemberBtn, "AddMemberBtn");
        this.AddMemberBtn.Name = "AddMemberBtn";
        this.AddMemberBtn.UseVisualStyleBackColor = true;
        this.AddMemberBtn.Click += this.AddMemberBtn_Click;
        // 
        // DelMemberBtn
        // 
        resources.ApplyResources(this.DelMemberBtn, "DelMemberBtn");
        this.DelMemberBtn.Name = "DelMemberBtn";
        this.DelMemberBtn.UseVisualStyleBackColor = true;
        this.DelMemberBtn.Click += (a, e) =>
            {
                foreach (SelectableItem<ReportFilter> person
                in this.MembersList.SelectedItems.Cast<SelectableItem<ReportFilter>>().ToList())
                {
                    this.MembersList.Items.Remove(person);
                    this.NonMembersList.Items.Add(person);
                }
            };
        // 
        // NonMembersLbl
        // 
        resources.ApplyResources(this.NonMembersLbl, "NonMembersLbl");
        this.NonMembersLbl.Name = "NonMembersLbl";
        // 
        // NameLbl
        // 
        resources.ApplyResources(this.NameLbl, "NameLbl");
        this.NameLbl.Name = "NameLbl";
        // 
        // NameTextBox
        // 
        resources.ApplyResources(this.NameTextBox, "NameTextBox");
        this.NameTextBox.Name = "NameTextBox";
        // 
        // GroupBox
        // 
        resources.ApplyResources(this.GroupBox, "GroupBox");
        this.GroupBox.Controls.Add(this.ApplyBtn);
        this.GroupBox.Controls.Add(this.MembersList);
        this.GroupBox.Controls.Add(this.NameTextBox);
        this.GroupBox.Controls.Add(this.MembersLbl);
        this.GroupBox.Controls.Add(this.NameLbl);
        this.GroupBox.Controls.Add(this.NonMembersList);
        this.GroupBox.Controls.Add(this.NonMembersLbl);
        this.GroupBox.Controls.Add(this.AddMemberBtn);
        this.GroupBox.Controls.Add(this.DelMemberBtn);
        this.GroupBox.Name = "GroupBox";
        // 
        // ApplyBtn
        // 
        resources.ApplyResources(this.ApplyBtn, "ApplyBtn");
        this.ApplyBtn.Image = ImageResources.ResourceBitmap34();
        this.ApplyBtn.Name = "ApplyBtn";
        this.ApplyBtn.UseVisualStyleBackColor = true;
        this.ApplyBtn.Click += this.ApplyBtn_Click;
        // 
        // MembershipEditorForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.GroupBox);
        this.Controls.Add(this.GroupsTools);
        this.Controls.Add(this.GroupsList);
        this.Name = "ManageGroupsForm";
        this.GroupsTools.ResumeLayout(false);
        this.GroupBox.ResumeLayout(false);
        this.GroupBox.PerformLayout();
        this.ResumeLayout(false);

    }

    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);

        // An empty batch is ignored whatever the dialog result is.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            if (this.UndoRedoManager.ItemCount() > 0)
                CommandHistory.GetInstance().Record(
                    this.UndoRedoManager);
        }
        else
        {
            if (this.UndoRedoManager.ItemCount() > 0)
                this.UndoRedoManager.End();
        }
    }

    private void ShowSelectedGroup()
    {
        ItemContainer selgrp = null;
        SelectableItem<ItemContainer> selItem = this.GroupsList.SelectedItem as SelectableItem<ItemContainer>;

        if (selItem != null)
            selgrp = selItem.GetValue();

        // Reselecting the group already shown does nothing, so the panel's unapplied edits are not
        // overwritten.
        if (selgrp == null || selgrp == this.SelectedGroup) return;

        this.GroupBox.Visible = true;

        ItemContainer group = selItem.GetValue();
        // Validation runs while the panel still shows the previous group, before SelectedGroup
        // changes.
        this.GetWindow().Validate();
        this.SelectedGroup = group;
        this.UpdateGroupBox(this.SelectedGroup);

        this.LastGroupSel = this.GroupsList.SelectedIndex;
        this.DelGroupBtn.Enabled = true;
    }

    private void UpdateGroupBox(ItemContainer grp)
    {
        if (grp != null)
        {
            ReportFilter[] persons = this.GetConfiguration().GetReportFilters();
            // For example, with filters A, B and C, and a group holding only B, the lists become
            // members [B] and non-members [A, C].
            IEnumerable<ReportFilter> nonmembers = persons
                .Where(p => !grp.GetEntries().Contains(p));

            ComboHelper.SetItems(this.NonMembersList,
                nonmembers.OrderBy(p => p.GetOwnerName()),
                p => p.GetOwnerName(), null, false);

            ComboHelper.SetItems(this.MembersList,
                grp.GetEntries(), p => p.GetOwnerName(), null, false);
            this.NameTextBox.Text = grp.GetTitle();
        }
        else
        {
            // A new group starts with every report filter as a non-member and a blank name.
            ComboHelper.SetItems(this.NonMembersList,
                this.GetConfiguration().GetReportFilters().OrderBy(
                    p => p.GetOwnerName()), p => p.GetOwnerName(), null, false);
            this.MembersList.Items.Clear();
            this.NameTextBox.Text = string.Empty;
        }
    }

    private void ReinitializeGroupList()
    {
        this.GroupsList.BeginUpdate();
        this.GroupsList.Items.Clear();

        List<ItemContainer> tmp = new List<ItemContainer>(this.GetConfiguration().GetContainers());
        // Titles are compared with string.CompareTo, so the order follows the current culture.
        tmp.Sort((a, e) => a.GetTitle().CompareTo(e.GetTitle()));

        this.GroupsList.Items.AddRange(
                tmp.Select(p => new SelectableItem<ItemContainer>(p, p.GetTitle())).ToArray());
        this.GroupsList.EndUpdate();
    }

    private void AddMemberBtn_Click(object sender, System.EventArgs e)
    {
        // The selection is copied first, because removing items changes SelectedItems during the
        // loop.
        foreach (SelectableItem<ReportFilter> person
        in this.NonMembersList.SelectedItems.Cast<SelectableItem<ReportFilter>>().ToList())
        {
            this.NonMembersList.Items.Remove(person);
            this.MembersList.Items.Add(person);
        }
    }

    private void DelGroupBtn_Click(object sender, System.EventArgs e)
    {
        if (this.SelectedGroup != null)
        {
            // The command is applied at once through the batch, then the list is rebuilt from the
            // configuration.
            BookingCommand edit = new BookingCommand(
                    this.SelectedGroup, this.GetConfiguration());

            this.UndoRedoManager.ApplyNewEdit(edit);

            this.ReinitializeGroupList();
        }
        else
            this.GroupBox.Visible = false;

        if (this.GetConfiguration().GetContainers().Length > 0)
        {
            // Dropping to -1 first forces a change event when index 0 is already selected. This
            // way the panel reloads for whichever group now comes first.
            if (this.GroupsList.SelectedIndex == 0)
                this.GroupsList.SelectedIndex = -1;

            this.GroupsList.SelectedIndex = 0;
        }
        else this.GroupBox.Visible = false;

        this.DelGroupBtn.Enabled = this.GetConfiguration().GetContainers().Length > 0;
        this.GetWindow().Invalidate(true);
    }

    private void ApplyBtn_Click(object sender, System.EventArgs e)
    {
        // Surrounding spaces are dropped, so a name of only spaces counts as empty.
        string name = this.NameTextBox.Text.Trim();

        if (string.IsNullOrEmpty(name))
        {
            MessageDialogs.ShowWarningFormatted(
                "ManageGroupsForm_Name_must_be_set", new string[0]);

            return;
        }

        ItemContainer existingGroup = this.GetConfiguration().GetContainers()
            .FirstOrDefault(g => g.GetTitle() == name);

        // A name matching only the group being edited passes, so saving without a rename works.
        // Matching uses exact, case-sensitive equality.
        if (existingGroup != null && existingGroup != this.SelectedGroup)
        {
            MessageDialogs.ShowWarningFormatted(
                "ManageGroupsForm_Duplicate_Groups", new string[0]);

            return;
        }

        // The member list is taken from the control's items, so it includes members added or
        // removed since the panel was loaded.
        var memberCtrlItems = this.MembersList.Items.Cast<SelectableItem<ReportFilter>>();
        List<ReportFilter> membersList
            = memberCtrlItems.Select(x => x.GetValue()).ToList();

        GroupEditCommand edit
            = new GroupEditCommand(
                name, membersList, this.SelectedGroup, this.GetConfiguration());

        this.UndoRedoManager.ApplyNewEdit(edit);
        this.ReinitializeGroupList();

        // After editing an existing group the method stops here; only a new group is searched for
        // by name.
        if (this.SelectedGroup != null)
            return;

        // Select the name
        SelectableItem<ItemContainer> nameItem = this.GroupsList.Items
            .Cast<SelectableItem<ItemContainer>>()
            .FirstOrDefault(nameCtrl => nameCtrl.Description == name);

        // If the name is not found, the first group is selected instead.
        if (nameItem != null)
            this.GroupsList.SelectedItem = nameItem;
        else
            this.GroupsList.SelectedIndex = 0;
    }

    #endregion
}
