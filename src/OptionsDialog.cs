/*
 * A settings dialog body with a tree of categories on the left; selecting a node swaps the
 * matching settings panel into the right-hand area. Each panel is created the first time its node
 * is chosen and then reused. On first display it is given this control as data source and
 * registered for tooltips and validation. Only panels shown during this session take part when the
 * host closes: OK validates all of them and commits only if every one passes, and Cancel restores
 * each one. The selected node's path is kept in a static field, so the next instance reopens on
 * the same page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

internal sealed class OptionsDialog : ValidatingUserControl
{
    #region Declarations
    /// <summary>
    /// The panel now inside contentPanel, compared in OnTreeAfterSelect so that reselecting the
    /// same page does not reload it.
    /// </summary>
    private TooltipUserControl currentPanel;
    /// <summary>
    /// Each panel field stays null until its node is first selected; OnTreeAfterSelect then creates
    /// the panel and reuses that instance afterwards.
    /// </summary>
    private SettingsPanel3 settingsPanel3;
    private SettingsPanel4 settingsPanel4;
    private AutoSaveSettingsForm autoSaveSettingsForm;
    private ColourSettingsPanel colourSettingsPanel;
    private WarningOptionsPanel warningOptionsPanel;
    private SettingsPanel settingsPanel;
    private SettingsPanel2 settingsPanel2;
    private AdvancedPage advancedPage;
    private ScheduleOptionsPanel scheduleOptionsPanel;
    private IntervalOptionsPanel intervalOptionsPanel;
    private UpdatesPage updatesPage;
    private EmailAccountForm emailAccountForm;
    private EmployeesPage employeesPage;

    /// <summary>
    /// Panels shown at least once, in the order they were first shown; this list alone decides
    /// which panels are validated, committed, restored or reloaded.
    /// </summary>
    private List<TooltipUserControl> panels;
    /// <summary>
    /// Built by PopulateTree; OnTreeAfterSelect matches the selected node against these references,
    /// not by text or name.
    /// </summary>
    private TreeNode autoSaveNode;
    private TreeNode settingsNode;
    private TreeNode colourNode;
    private TreeNode generalRootNode;
    private TreeNode generalNode;
    private TreeNode settingsChildNode;
    private TreeNode warningNode;
    private TreeNode advancedNode;
    private TreeNode scheduleNode;
    private TreeNode intervalNode;
    private TreeNode settings2Node;
    private TreeNode advancedRootNode;
    private TreeNode updatesNode;
    private TreeNode emailAccountNode;
    private TreeNode employeesNode;
    private TreeNode settings4Node;


    /// <summary>
    /// Name of the last selected node, which equals its FullPath. It is static, so it outlives this
    /// dialog and is shared by every instance in the process.
    /// </summary>
    private static string selectedNodeName;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button resetButton;
    private System.Windows.Forms.TreeView treeView;
    private System.Windows.Forms.Panel contentPanel;

    #endregion
    #region Constructor
    /// <summary>
    /// Opens on the previously selected page if its node still exists, and otherwise on a default
    /// chosen below.
    /// </summary>
    public OptionsDialog(bool firstOpen)
    {
        // Must run first because it creates treeView and contentPanel and hooks AfterSelect, which
        // PopulateTree and the selection below depend on.
        InitializeComponent();
        //
        // Intializations
        //
        this.panels = new List<TooltipUserControl>();
        SetHostText(Strings.atg(607442715));
        // Replaces the initial nodes with the real tree and sets the node names that the Find
        // calls below rely on.
        PopulateTree();
        //
        // get default node to show
        //
        if (selectedNodeName == null)
        {
            // The tree has two roots only when a session exists, so a first open then lands on the
            // first advanced child; in every other case the first general child is used.
            if (firstOpen && treeView.Nodes.Count > 1)
                selectedNodeName = treeView.Nodes[1].Nodes[0].Name;
            else
                selectedNodeName = treeView.Nodes[0].Nodes[0].Name;
        }
        else
        {
            // A saved path can be absent, for example an advanced page saved while a session
            // existed when the tree now has only the general root; in that case selection falls
            // back to the first general child.
            TreeNode[] nodes = treeView.Nodes.Find(selectedNodeName, true);
            if (nodes.Length == 0)
                selectedNodeName = treeView.Nodes[0].Nodes[0].Name;
        }
        // Assigning SelectedNode raises AfterSelect, which is what creates and shows the first
        // panel. The [0] index relies on the name chosen above being present in the tree.
        treeView.SelectedNode = treeView.Nodes.Find(selectedNodeName, true)[0];

        //
        // show all
        //
        treeView.ExpandAll();

        //
        // focus tree
        //
        treeView.Select();
        //
        // hide help button
        //
        GetHelpButton().Visible = false;

    }
    #endregion

    #region OVERRIDES
    /// <summary>
    /// Runs as the host form closes; dialog results other than OK and Cancel leave every panel
    /// untouched.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);
        /** Commit changes on OK, DISCARD on cancel */
        if (GetDialogResult() == DialogResult.OK)
        {
            //
            // check if all validated
            //
            string s;
            // Every shown panel is validated before any is committed, so one failure leaves all of
            // them uncommitted. The first failing panel's message is shown and closing is
            // cancelled, so the dialog stays open for correction.
            foreach (TooltipUserControl panel in this.panels)
            {
                if (panel.ValidateInput(out s) == false)
                {
                    MessageDialogs.ShowWarningMessage(s);
                    e.Cancel = true;
                    return;
                }
            }
            // Reached only when all panels passed; commits them in the order they were first
            // shown.
            foreach (TooltipUserControl panel in this.panels)
            {
                panel.OnInitialized();
            }
        }
        else if (GetDialogResult() == DialogResult.Cancel)
        {
            //
            // discard all, restoring previous values
            //
            foreach (TooltipUserControl panel in this.panels)
            {
                // Restores previous values only for panels that were shown; the others are not in
                // the list and are not touched.
                panel.OnDataBound();
            }
        }
    }
    #endregion

    #region Tree methods
    /** switch on tree selection */
    private void OnTreeAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        // Maps the node to its panel, creating the panel on first use. generalRootNode,
        // settingsNode and advancedRootNode share the panels of generalNode, settingsChildNode and
        // advancedNode, so each of these parents shows the same page as that child.
        TooltipUserControl panel = null;

        if (e.Node == generalNode || e.Node == generalRootNode)
        {
            if (settingsPanel3 == null)
                settingsPanel3 = new SettingsPanel3();
            panel = settingsPanel3;
        }
        else if (e.Node == settings4Node)
        {
            if (settingsPanel4 == null)
                settingsPanel4 = new SettingsPanel4();
            panel = settingsPanel4;
        }
        else if (e.Node == colourNode)
        {
            if (colourSettingsPanel == null)
                colourSettingsPanel = new ColourSettingsPanel();
            panel = colourSettingsPanel;
        }
        else if (e.Node == autoSaveNode)
        {
            if (autoSaveSettingsForm == null)
                autoSaveSettingsForm = new AutoSaveSettingsForm();
            panel = autoSaveSettingsForm;
        }
        else if (e.Node == settingsNode || e.Node == settingsChildNode)
        {
            if (settingsPanel == null)
                settingsPanel = new SettingsPanel();
            panel = settingsPanel;
        }
        else if (e.Node == warningNode)
        {
            if (warningOptionsPanel == null)
                warningOptionsPanel = new WarningOptionsPanel();
            panel = warningOptionsPanel;
        }
        else if (e.Node == advancedNode || e.Node == advancedRootNode)
        {
            if (advancedPage == null)
                advancedPage = new AdvancedPage();
            panel = advancedPage;
        }
        else if (e.Node == scheduleNode)
        {
            if (scheduleOptionsPanel == null)
                scheduleOptionsPanel = new ScheduleOptionsPanel();
            panel = scheduleOptionsPanel;
        }
        else if (e.Node == intervalNode)
        {
            if (intervalOptionsPanel == null)
                intervalOptionsPanel = new IntervalOptionsPanel();
            panel = intervalOptionsPanel;
        }
        else if (e.Node == updatesNode)
        {
            if (updatesPage == null)
                updatesPage = new UpdatesPage();
            panel = updatesPage;
        }
        else if (e.Node == settings2Node)
        {
            if (settingsPanel2 == null)
                settingsPanel2 = new SettingsPanel2();
            panel = settingsPanel2;
        }
        else if (e.Node == emailAccountNode)
        {
            if (emailAccountForm == null)
                emailAccountForm = new EmailAccountForm();
            panel = emailAccountForm;
        }
        else if (e.Node == employeesNode)
        {
            if (employeesPage == null)
                employeesPage = new EmployeesPage();
            panel = employeesPage;
        }
        // Does nothing when no panel matches the node or the page is already showing, but the
        // stored path below is still updated.
        if (panel != null && panel != currentPanel)
        {
            // One-time setup per panel: data source, tooltips and validation registration happen
            // only on first display, so repeated visits never register a panel twice.
            if (!panels.Contains(panel))
            {
                panel.SetDataSource(this);
                panels.Add(panel);
                panel.ApplyTooltips();
                foreach (Control t in panel.GetToolTipTexts().Keys)
                    GetToolTipComponent().SetToolTip(t, panel.GetToolTipTexts()[t]);
                RegisterValidation(panel, panel);
            }
            // Only one panel is a child of contentPanel at a time; a panel removed here stays
            // alive in its field and in panels, because Controls.Clear does not dispose it.
            contentPanel.Controls.Clear();
            contentPanel.Controls.Add(panel);
            //
            // set current
            // 
            currentPanel = panel;
            //
            // on activated
            //
            panel.OnValidated();
        }
        /** Store current selected node index */
        selectedNodeName = e.Node.FullPath;
    }
    #endregion

    #region methods

    /// <summary>
    /// Repaints the host form and its children, then the three buttons; the reset handler calls
    /// this after defaults are applied.
    /// </summary>
    public void RefreshViews()
    {
        GetHostForm().Invalidate(true);
        //
        // force refresh buttons
        //
        GetOkButton().Invalidate();

        this.GetCancelButton().Invalidate();
        resetButton.Invalidate();
    }

    /// <summary>
    /// Rebuilds the tree from scratch. The general root gets five children, and settingsNode has
    /// two of its own. The advanced root, with seven children, is added only when a session exists.
    /// </summary>
    private void PopulateTree()
    {

        this.treeView.BeginUpdate();
        // Clearing drops the nodes added in InitializeComponent, so only nodes built here are ever
        // shown or matched.
        this.treeView.Nodes.Clear();

        this.generalNode = new TreeNode();
        this.generalNode.Text = Strings.atg(607442749);

        this.settings4Node = new TreeNode();
        this.settings4Node.Text = Strings.atg(607442735);

        this.autoSaveNode = new TreeNode();
        this.autoSaveNode.Text = Strings.atg(607442780);

        this.settingsNode = new TreeNode();
        this.settingsNode.Text = Strings.atg(607442752);

        this.colourNode = new TreeNode();
        this.colourNode.Text = Strings.atg(607442801);

        this.generalRootNode = new TreeNode();
        this.generalRootNode.Text = Strings.atg(607442784);
        {
            this.generalRootNode.Nodes.AddRange(new TreeNode[]
            {
                this.generalNode,
                this.settings4Node,
                this.autoSaveNode,
                this.settingsNode,
                this.colourNode
            });
        }

        this.settingsChildNode = new TreeNode();
        this.settingsChildNode.Text = Strings.atg(607442749);

        this.warningNode = new TreeNode();
        this.warningNode.Text = Strings.atg(607453886);
        {
            this.settingsNode.Nodes.AddRange(new TreeNode[]
            {
                this.settingsChildNode,
                this.warningNode
            });
        }

        this.advancedNode = new TreeNode();
        this.advancedNode.Text = Strings.atg(607454341);

        this.scheduleNode = new TreeNode();
        this.scheduleNode.Text = Strings.atg(607442838);

        this.intervalNode = new TreeNode();
        this.intervalNode.Text = Strings.atg(607442875);

        this.settings2Node = new TreeNode();
        this.settings2Node.Text = Strings.atg(607442849);

        this.updatesNode = new TreeNode();
        this.updatesNode.Text = Strings.atg(607442801);

        this.emailAccountNode = new TreeNode();
        this.emailAccountNode.Text = Strings.atg(607472984);

        this.employeesNode = new TreeNode();
        this.employeesNode.Text = Strings.atg(607442898);

        this.advancedRootNode = new TreeNode();
        this.advancedRootNode.Text = Strings.atg(607442884);
        {
            this.advancedRootNode.Nodes.AddRange(new TreeNode[]
            {
                this.advancedNode,
                this.scheduleNode,
                this.intervalNode,
                this.updatesNode,
                this.settings2Node,
                this.emailAccountNode,
                this.employeesNode
            });
        }

        // Names are set from FullPath only after each root is in the tree view, because FullPath
        // needs the node to be attached to a TreeView. Names built this way are unique only while
        // sibling texts differ.
        this.treeView.Nodes.Add(this.generalRootNode);
        // Without a session the advanced root is never added and its nodes get no names.
        // Nodes.Count stays 1, which is what the constructor checks.
        if (GetSession() != null)
        {
            this.treeView.Nodes.Add(this.advancedRootNode);
            this.advancedRootNode.Name = this.advancedRootNode.FullPath;
            foreach (TreeNode q in this.advancedRootNode.Nodes)
                q.Name = q.FullPath;
        }

        this.generalRootNode.Name = this.generalRootNode.FullPath;
        foreach (TreeNode q in this.generalRootNode.Nodes)
            q.Name = q.FullPath;
        // settingsNode's children sit one level deeper, so the loop above does not reach them and
        // they are named here.
        foreach (TreeNode q in this.settingsNode.Nodes)
            q.Name = q.FullPath;
        this.treeView.EndUpdate();
    }
    #endregion

    #region Dispose
    /// <summary>
    /// Disposes the designer container only on an explicit Dispose, not from a finalizer, then
    /// defers to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
            this.components.Dispose();
        base.Dispose(disposing);
    }
    #endregion
    #region Design Spool
    /// <summary>
    /// Creates the controls, an initial two-root tree that PopulateTree clears, and the AfterSelect
    /// hook. Layout: the tree spans 12 to 160 px, then a 6 px gap, then content from 166 to 596 px,
    /// with 15 px right padding inside the 614 px width. The reset button spans 292 to 315 px of
    /// the 318 px height. After confirmation, that button applies default settings, reloads every
    /// shown panel and refreshes the views. It then calls itp on the document view and fjb on any
    /// selection, closes the preview and updates the currency label. Finally it calls OnInitialized
    /// on each panel that is not dirty.
    /// </summary>
    private void InitializeComponent()
    {
        TreeNode treeNode1 = new TreeNode();
        {
            treeNode1.Text = Strings.atg(607442780);
        }
        TreeNode treeNode2 = new TreeNode();
        {
            treeNode2.Text = Strings.atg(607442752);
        }
        TreeNode treeNode3 = new TreeNode();
        {
            treeNode3.Text = Strings.atg(607442933);
        }

        TreeNode treeNode4 = new TreeNode();
        {
            treeNode4.Text = Strings.atg(607442749);
            treeNode4.Nodes.AddRange(new TreeNode[] { treeNode1, treeNode2, treeNode3 });
        }

        TreeNode treeNode5 = new TreeNode();
        {
            treeNode5.Text = Strings.atg(607454341);
        }
        TreeNode treeNode6 = new TreeNode();
        {
            treeNode6.Text = Strings.atg(607442919);
        }
        TreeNode treeNode7 = new TreeNode();
        {
            treeNode7.Text = Strings.atg(607442849);
        }

        TreeNode treeNode8 = new TreeNode();
        {
            treeNode8.Text = Strings.atg(607442884);
            treeNode8.Nodes.AddRange(new TreeNode[] { treeNode5, treeNode6, treeNode7 });
        }

        resetButton = new System.Windows.Forms.Button();
        treeView = new System.Windows.Forms.TreeView();
        contentPanel = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        // 
        // button1
        // 
        resetButton.Location = new System.Drawing.Point(12, 292);
        resetButton.Name = Strings.atg(607442446);
        resetButton.Size = new System.Drawing.Size(141, 23);
        resetButton.TabIndex = 2;
        resetButton.Text = Strings.atg(607442495);
        resetButton.UseVisualStyleBackColor = true;
        resetButton.Click += new System.EventHandler((System.Object sender, System.EventArgs e) =>
            {
                if (MessageDialogs.ShowQuestion(Strings.atg(607513736), System.Windows.Forms.MessageBoxButtons.OKCancel, new string[0]) == DialogResult.Cancel)
                {
                    return;
                }
                AppLifecycle.ApplyDefaultSettings();

                foreach (TooltipUserControl panel in this.panels)
                    panel.OnRecordsChanged();

                RefreshViews();

                MainForm.GetInstance().GetDocumentView().itp();

                if (MainForm.GetInstance().GetDocumentSelection() != null)
                {
                    MainForm.GetInstance().GetDocumentSelection().fjb();
                }

                PreviewManager.ClosePreview();

                MainForm.GetInstance().UpdateCurrencyLabel();

                foreach (TooltipUserControl panel in this.panels)
                    if (panel.IsDirty() == false)
                        panel.OnInitialized();
            });

        // 
        // treeView1
        // 
        treeView.Location = new System.Drawing.Point(12, 12);
        treeView.Name = Strings.atg(607442526);


        treeNode1.Name = Strings.atg(607442510);
        treeNode1.Text = Strings.atg(607442780);
        treeNode2.Name = Strings.atg(607442545);
        treeNode2.Text = Strings.atg(607442752);
        treeNode3.Name = Strings.atg(607442528);
        treeNode3.Text = Strings.atg(607442933);


        treeNode4.Name = Strings.atg(607442576);
        treeNode4.Text = Strings.atg(607442749);
        treeNode5.Name = Strings.atg(607442564);
        treeNode5.Text = Strings.atg(607454341);
        treeNode6.Name = Strings.atg(607442602);
        treeNode6.Text = Strings.atg(607442919);
        treeNode7.Name = Strings.atg(607442655);
        treeNode7.Text = Strings.atg(607442849);


        treeNode8.Name = Strings.atg(607442638);
        treeNode8.Text = Strings.atg(607442884);
        treeView.Nodes.AddRange(new TreeNode[] { treeNode4, treeNode8 });
        treeView.Size = new System.Drawing.Size(148, 274);
        treeView.TabIndex = 0;
        treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnTreeAfterSelect);
        // 
        // panel1
        // 
        contentPanel.BackColor = System.Drawing.Color.Transparent;
        contentPanel.Location = new System.Drawing.Point(166, 12);
        contentPanel.Name = Strings.atg(607472863);
        contentPanel.Size = new System.Drawing.Size(430, 274);
        contentPanel.TabIndex = 1;
        // 
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        // 
        // 
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.treeView);
        this.Controls.Add(this.resetButton);
        this.Name = Strings.atg(607442685);
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(614, 318);
        this.ResumeLayout(false);

    }
    #endregion
}
