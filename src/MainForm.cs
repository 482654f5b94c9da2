/*
 * The constructor builds the controls, stores the instance, sets docking and stacking, installs
 * the menu and toolbar, and registers the splitter toggles and handlers. The Load handler reloads
 * colours and then opens the first command-line file or applies the empty state. Group changes in
 * the tab control go through OnPageContentChanged into CommitRecord.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;


internal sealed partial class MainForm : Form
{
    public MainForm(string[] args)
    {
        InitializeComponent();
        // Set before the rest of the constructor runs, so GetInstance already returns this form
        // there.
        instance = this;

        // The container's docking was kept in the resource file, which is not in the source.
        toolStripContainer.Dock = DockStyle.Fill;
        // So was the panels': the side bar (its header, the entry list and the totals at its foot)
        // and the roster panel dock to the edges, each beside its splitter, and the board fills
        // what is left.
        contentPanel.Dock = mainPanel.Dock = pageTabs.Dock = entryList.Dock = summaryGroupBox.Dock = DockStyle.Fill;
        sidebarPanel.Dock = sidebarSplitter.Dock = DockStyle.Left;
        rosterPanel.Dock = rosterSplitter.Dock = summaryPanel.Dock = DockStyle.Bottom;
        sidebarHeaderPanel.Dock = DockStyle.Top;

        // WinForms docks index 0 last, so the Fill-docked tabs take only the space left after the
        // bottom splitter and roster panel.
        mainPanel.Controls.SetChildIndex(pageTabs, 0);
        mainPanel.Controls.SetChildIndex(rosterSplitter, 1);
        mainPanel.Controls.SetChildIndex(rosterPanel, 2);

        // 创建顶部菜单栏及工具栏
        toolbars = new MainForm2();
        toolStripContainer.TopToolStripPanel.Controls.Clear();
        toolStripContainer.TopToolStripPanel.Controls.Add(toolbars.GetMainMenu());
        toolStripContainer.TopToolStripPanel.Controls.Add(toolbars.GetToolStrip());

        pageTabs.AddContentChanged(new PageContentChangedHandler(this.OnPageContentChanged));

        sidebarHeaderPanel.SizeChanged += delegate
        {
            // The header label hides once the panel is 90 pixels wide or narrower.
            sidebarHeaderLabel.Visible = sidebarHeaderPanel.Width > 90;
        };

        SettingsManager.StartupSetup();

        SplitterToggle.Register(rosterSplitter, rosterPanel.GetLogoBox(), new[] { ImageResources.ResourceBitmap26(), ImageResources.ResourceBitmap41() }, 30, () => rosterPanel.Height);

        SplitterToggle.Register(sidebarSplitter, sidebarPictureBox, new[] { ImageResources.ResourceBitmap28(), ImageResources.ResourceBitmap40() }, 30, () => sidebarHeaderPanel.Width);

        Load += delegate
        {
            ControlFactory.RefreshSettings();
            ActiveSelection.ClearSelection();
            rosterPanel.ReloadColours();
            rosterPanel.GetInfoPanel().GetDateRangePicker().ApplyShortDateFormat();
            sidebarPanel.ReloadColours();
            mainPanel.ReloadColours();

            // A command-line path is opened only when no document is set. The empty state is
            // applied first so OpenFile starts from a cleared window.
            if (GetCurrentDocument() == null && args.Length != 0)
            {
                SetCurrentDocument(null);
                ApplyDocumentState(false);
                OpenFile(args[0]);
                return;
            }

            ApplyDocumentState(false);
        };
    }
    private void OnPageContentChanged(object sender, ItemEventArgs e)
    {
        this.CommitRecord(e.GetSelectedItem());
    }
    public TimelineView GetSelection()
    {
        return pageTabs.GetSelectedPage();
    }
    public PageTabsControl GetRosterView()
    {
        return pageTabs;
    }
    public ToolStripStatusLabel GetStatusLabel()
    {
        return StatusLabel;
    }
}
