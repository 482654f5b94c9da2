/*
 * Shows the settings pages in a tree and swaps the chosen page into a panel beside it.
 * InitializeTree puts a page type in each leaf node's Tag. On first selection,
 * TreeView1_AfterSelect creates an instance of that type and stores it back in the Tag, so each
 * page is built once and kept. Every page created this way goes into allViews, which the closing
 * and reset handlers walk. The static category holds the last selected node's full path, so a
 * later instance of the form reopens on the same node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// view which offers all the settings pages in a tree
/// </summary>
internal sealed class SettingsForm : ValidatedUserControl
{
    /// <summary>
    /// the page currently shown
    /// </summary>
    private TooltipBaseForm currentTool;

    /// <summary>
    /// all the pages opened so far
    /// </summary>
    private List<TooltipBaseForm> allViews;

    /// <summary>
    /// the path of the last selected page
    /// </summary>
    static string category;

    /// <summary>
    /// Only disposed in Dispose when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Button resetButton;
    private TreeView treeView1;
    private Panel panel2;

    /// <summary>
    /// constructor, where we know which group is selected first
    /// </summary>
    /// <param name="inSelectSecondGroup">select the first page of the second group</param>
    public SettingsForm(bool inSelectSecondGroup)
    {
        // Must run first because it creates treeView1, which InitializeTree fills.
        this.InitializeComponent();
        allViews = new List<TooltipBaseForm>();

        // Clears the nodes InitializeComponent loaded from resources and builds the tree whose
        // node names the lookups below rely on.
        this.InitializeTree();

        // category is static, so it is only null the first time any SettingsForm is built in the
        // process.
        if (category == null)
        { //first selection else last selection
            if (inSelectSecondGroup)
            {
                // Takes the first child of the second top-level node, which is the application
                // group that InitializeTree adds only when GetConfiguration() is not null.
                category = treeView1.Nodes[1].Nodes[0].Name;
            }
            else
            {
                category = treeView1.Nodes[0].Nodes[0].Name;
            }
        }
        else
        {   //pre existing object
            // Nodes.Find matches on Name, and InitializeTree sets each Name to the node's
            // FullPath, so a stored path finds its node again.
            TreeNode[] tn = treeView1.Nodes.Find(category, true);
            if (tn.Length == 0)
            {   // error reset to first selection
                // When the remembered path is gone, for example because this instance has no
                // application group, the selection falls back to the first general page.
                category = treeView1.Nodes[0].Nodes[0].Name;
            }
        }
        //make sure the last selected option is selected
        treeView1.SelectedNode = treeView1.Nodes.Find(category, true)[0];
        // The selection set just above raises BeforeSelect and AfterSelect, so the first page is
        // already built before the tree is expanded.
        treeView1.ExpandAll();
        treeView1.Select();

        this.GetHelpButton().Visible = false;
    }

    /// <summary>
    /// validate all pages before closing
    /// </summary>
    /// <param name="inE">extra data</param>
    protected override void OnWindowClosing(FormClosingEventArgs inE)
    {
        base.OnWindowClosing(inE);
        // Pages are only checked and then given OnBeforeLoad when the result is OK. Cancel gives
        // them OnAfterLoad instead, and any other result does nothing.
        if (this.GetDialogResult() == DialogResult.OK)
        {
            // Every opened page is checked before any page's OnBeforeLoad runs. The first failure
            // shows its reason, cancels the close and returns, so no page is processed unless all
            // of them pass.
            foreach (TooltipBaseForm view in this.allViews)
            {
                if (!view.TryGetError(out string reason))
                {
                    MessageDialogs.ShowWarning(reason);
                    inE.Cancel = true;
                    return;
                }
            }

            foreach (TooltipBaseForm view in this.allViews)
            {
                view.OnBeforeLoad();
            }
        }
        else if (this.GetDialogResult() == DialogResult.Cancel)
        {
            foreach (TooltipBaseForm view in this.allViews)
            {
                view.OnAfterLoad();
            }
        }
    }

    /// <summary>
    /// update the selected option
    /// </summary>
    /// <param name="inSender">the object sending us this signal</param>
    /// <param name="inE">extra data</param>
    private void TreeView1_AfterSelect(object inSender, TreeViewEventArgs inE)
    {
        TooltipBaseForm currentView = null;
        TreeNode node = inE.Node;
        object o = node.Tag;
        // A node with no Tag, such as a group heading, shows its first child's page instead. If it
        // has no child, an exception is thrown with the node's text.
        while (o is null)
        {
            node = inE.Node.FirstNode;
            if (node is null)
            {
                throw new Exception(ResourceStrings.GetString(2000396094) + inE.Node.Text);
            }
            o = node.Tag;
        }
        if (o is Type t)
        {
            currentView = (TooltipBaseForm)Activator.CreateInstance(t);
            // Swapping the Type for the instance means later selections of this node reuse the
            // same page object and whatever the user entered on it.
            node.Tag = currentView;
        }
        else
        {
            currentView = (TooltipBaseForm)o;
        }
        // Reselecting the page already shown skips the panel swap and OnAfterSave.
        if (currentView != null && currentView != this.currentTool)
        {
            //current view has not yet been init
            if (!this.allViews.Contains(currentView))
            {
                currentView.SetContext(this);
                this.allViews.Add(currentView);
                currentView.RegisterTooltips();
                foreach (Control ctrl in currentView.GetTooltips().Keys)
                {
                    this.GetToolTip2().SetToolTip(ctrl, currentView.GetTooltips()[ctrl]);
                }
                this.AttachValidation(currentView, currentView);
            }
            // The panel holds one page at a time. The earlier page is removed but kept in
            // allViews.
            this.panel2.Controls.Clear();
            this.panel2.Controls.Add(currentView);

            this.currentTool = currentView;
            currentView.OnAfterSave();
        }
        // Stores the selected node's path, which for a group heading is the heading itself rather
        // than the child page shown.
        category = inE.Node.FullPath;

    }

    /// <summary>
    /// keep the current page when it has invalid data
    /// </summary>
    /// <param name="inSender">the object sending us this signal</param>
    /// <param name="inE">extra data</param>
    private void TreeView1_BeforeSelect(object inSender, TreeViewCancelEventArgs inE)
    {
        string reason = string.Empty;
        if (this.currentTool != null)
        {
            // Cancelling here keeps the tree on the current page until TryGetError stops returning
            // false.
            if (!this.currentTool.TryGetError(out reason))
            {
                MessageDialogs.ShowWarning(reason);
                inE.Cancel = true;
            }
        }
    }

    /// <summary>
    /// reset all settings to their defaults and refresh the main views
    /// </summary>
    /// <param name="inSender">the object sending us this signal</param>
    /// <param name="inE">extra data</param>
    private void ResetButton_Click(object inSender, EventArgs inE)
    {
        // Nothing is reset unless the user confirms with OK.
        if (MessageDialogs.ShowWithButtons(ResourceStrings.GetString(2000396044), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        {
            return;
        }

        // Defaults are reset first. Then every opened page gets OnBeforeSave, the main window's
        // roster, selection, preview and totals are refreshed, and last, pages that are not dirty
        // get OnBeforeLoad.
        SettingsManager.ResetDefaultSettings();
        foreach (TooltipBaseForm view in this.allViews)
        {
            view.OnBeforeSave();
        }

        this.RefreshViews();
        MainForm.GetInstance().GetRosterView().RefreshLayout();
        // A selection may not exist, so RefreshContent is only called when there is one.
        if (MainForm.GetInstance().GetSelection() != null)
        {
            MainForm.GetInstance().GetSelection().RefreshContent();
        }

        PreviewManager.ClosePreview();
        MainForm.GetInstance().RefreshTotals();
        foreach (TooltipBaseForm view in this.allViews)
        {
            if (!view.GetIsDirty())
            {
                view.OnBeforeLoad();
            }
        }
    }

    /// <summary>
    /// redraw the window and its buttons
    /// </summary>
    public void RefreshViews()
    {
        // Passing true also invalidates the window's child controls.
        this.GetWindow().Invalidate(true);
        this.GetOkButton().Invalidate();
        this.GetCancelButton().Invalidate();
        this.resetButton.Invalidate();
    }

    /// <summary>
    /// define all the settings pages that we can show
    /// </summary>
    private void InitializeTree()
    {
        treeView1.BeginUpdate();
        // Removes the two nodes InitializeComponent added from resources, so only the nodes built
        // here remain.
        treeView1.Nodes.Clear();
        string listCategory = this.FormatMessage(ResourceStrings.GetString(2000396106));
        var tNodes = new[]
            {
                new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000396148)))
                {
                    Tag = typeof(DeleteWarningsForm)
                },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000396134)))
                    {
                        Tag = typeof(WarningSettingsForm)
                    }
            };
        // This list group is nested inside the general group below rather than added at the top
        // level.
        var listNode = new TreeNode(listCategory, tNodes);

        string general = this.FormatMessage(ResourceStrings.GetString(2000395920));
        var generalTNodes = new[]
            {
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000396148)))
                    {
                        Tag = typeof(GeneralSettingsPage)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395906)))
                    {
                        Tag = typeof(SettingsPage)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395916)))
                    {
                        Tag = typeof(PublicHolidaysForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395966)))
                    {
                        Tag = typeof(AutoSaveOptionsForm)
                    },
                    listNode,
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395944)))
                    {
                        Tag = typeof(ColourSettingsForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395994)))
                    {
                        Tag = typeof(ProxySettingsPage)
                    }
            };
        TreeNode generalNode = new TreeNode(general, generalTNodes);

        string app = this.FormatMessage(ResourceStrings.GetString(2000395972));
        var appTNodes = new[]
            {
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000396022)))
                    {
                        Tag = typeof(ExpirationForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000396000)))
                    {
                        Tag = typeof(OptionsForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395794)))
                    {
                        Tag = typeof(ColumnPage)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395804)))
                    {
                        Tag = typeof(IdleTimeoutPanel)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395944)))
                    {
                        Tag = typeof(ColorOptionsPage)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395790)))
                    {
                        Tag = typeof(PasswordOptionsForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395832)))
                    {
                        Tag = typeof(AccountSettingsForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395818)))
                    {
                        Tag = typeof(EmployeesPanelForm)
                    },
                    new TreeNode(this.FormatMessage(ResourceStrings.GetString(2000395994)))
                    {
                        Tag = typeof(IntervalSettingsForm)
                    }
            };
        TreeNode appNode = new TreeNode(app, appTNodes);
        this.treeView1.Nodes.Add(generalNode);

        // The application group is only added when GetConfiguration() returns a value. Otherwise
        // the tree has a single top-level node.
        if (this.GetConfiguration() != null)
        {
            this.treeView1.Nodes.Add(appNode);
            // Names are set only after a node is added to the TreeView, because a WinForms
            // TreeNode's FullPath throws while the node is not in a tree.
            appNode.Name = appNode.FullPath;
            foreach (TreeNode node in appNode.Nodes)
            {
                node.Name = node.FullPath;
            }
        }

        // This loop names only direct children, including the list group node itself. Its own
        // children are named by the loop after it.
        generalNode.Name = generalNode.FullPath;
        foreach (TreeNode node in generalNode.Nodes)
        {
            node.Name = node.FullPath;
        }

        // The list group's children are two levels down, so the loop above does not reach them.
        foreach (TreeNode node in listNode.Nodes)
        {
            node.Name = node.FullPath;
        }
        // Ends the BeginUpdate started at the top so the tree redraws once with all its nodes.
        this.treeView1.EndUpdate();
    }

    /// <summary>
    /// clean up any resources being used
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed</param>
    protected override void Dispose(bool disposing)
    {
        // Managed components are only released when disposing is true and the container was
        // created.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the reset button, tree and panel, and wires the tree's BeforeSelect and AfterSelect
    /// handlers that drive page switching.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
        this.resetButton = new Button();
        this.treeView1 = new TreeView();
        this.panel2 = new Panel();
        this.SuspendLayout();
        // 
        // resetButton
        // 
        resources.ApplyResources(this.resetButton, ResourceStrings.GetString(2000395860));
        this.resetButton.Name = ResourceStrings.GetString(2000395860);
        this.resetButton.UseVisualStyleBackColor = true;
        this.resetButton.Click += new EventHandler(this.ResetButton_Click);
        // 
        // treeView1
        // 
        resources.ApplyResources(this.treeView1, ResourceStrings.GetString(2000395847));
        this.treeView1.Name = ResourceStrings.GetString(2000395847);
        this.treeView1.Nodes.AddRange(new TreeNode[] {
            (TreeNode)resources.GetObject(ResourceStrings.GetString(2000395895)),
            (TreeNode)resources.GetObject(ResourceStrings.GetString(2000395881))});
        this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.TreeView1_BeforeSelect);
        this.treeView1.AfterSelect += new TreeViewEventHandler(this.TreeView1_AfterSelect);
        // 
        // panel2
        // 
        this.panel2.BackColor = Color.Transparent;
        resources.ApplyResources(this.panel2, ResourceStrings.GetString(2000320731));
        this.panel2.Name = ResourceStrings.GetString(2000320731);
        // 
        // SettingsForm
        // 
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.treeView1);
        this.Controls.Add(this.resetButton);
        this.Name = ResourceStrings.GetString(2000395648);
        this.ResumeLayout(false);
    }
}
