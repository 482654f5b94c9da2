/*
 * Lets the user pick one file, import it as the data kind given to the constructor, and show what
 * the import reports. The browse button fills a read-only path box and hides earlier results. The
 * accept action checks the path and runs the importer resolved from the service locator. A clean
 * report goes to a dialog, while a dirty one fills the two lists from the report's section and
 * shows the results panel. The completed event, raised only when the section index is above zero,
 * uses lock-free add and remove.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

internal sealed class ReportForm2 : ValidatedUserControl
{
    private IContainer components;
    private OwnerDrawListView unnamedItemsListView;
    private ColumnHeader numberColumn;
    private Label filePathLabel;
    private TextBox filePathTextBox;
    private Button browseButton;
    private ColumnHeader nameColumn;
    private Label captionLabel;
    private Panel resultsPanel;
    private Label sectionIdLabel;
    private Label sectionIdCaptionLabel;
    private Label sectionIndexCaptionLabel;
    private Label sectionIndexLabel;
    private ColumnHeader labelColumn;
    private OwnerDrawListView namedItemsListView;
    private ColumnHeader namedNumberColumn;
    private ColumnHeader namedLabelColumn;

    private EventHandler completed;

    private DataKind dataKind;

    public ReportForm2(DataKind kind)
    {
        // This must run first, because every later line in the constructor uses controls that it
        // creates.
        InitializeComponent();
        HiddenLayout.Place(this);
        dataKind = kind;
        // The OK button is hidden, so pressing Enter triggers the help button, which acts as the
        // visible action button.
        GetWindow().AcceptButton = GetHelpButton();
        GetOkButton().Visible = false;
        GetHelpButton().Visible = true;
        // Results stay hidden until an import returns a dirty report.
        resultsPanel.Visible = false;
        GetHelpButton().Text = FormatMessage(ResourceStrings.GetString(2000393717));
        SetWindowFooter(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337791)));
    }

    protected override void Dispose(bool disposing)
    {
        // The designer container is released only on an explicit dispose; the base class is always
        // called.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Each control gets its properties from the resource manager under a resource-string key that
    /// it also uses as the control's Name. Layout is suspended until all controls are added.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ReportForm2));
        unnamedItemsListView = new OwnerDrawListView();
        numberColumn = new ColumnHeader();
        labelColumn = new ColumnHeader();
        nameColumn = new ColumnHeader();
        filePathLabel = new Label();
        filePathTextBox = new TextBox();
        browseButton = new Button();
        captionLabel = new Label();
        resultsPanel = new Panel();
        namedItemsListView = new OwnerDrawListView();
        namedNumberColumn = new ColumnHeader();
        namedLabelColumn = new ColumnHeader();
        sectionIndexLabel = new Label();
        sectionIdLabel = new Label();
        sectionIdCaptionLabel = new Label();
        sectionIndexCaptionLabel = new Label();
        resultsPanel.SuspendLayout();
        SuspendLayout();
        unnamedItemsListView.SetAutoSizeSuppressed(false);
        unnamedItemsListView.Columns.AddRange(new ColumnHeader[3]
        {
            numberColumn,
            labelColumn,
            nameColumn
        });
        unnamedItemsListView.SetDrawFlags(ColumnSizing.FitHeader | ColumnSizing.FillLast);
        unnamedItemsListView.FullRowSelect = true;
        unnamedItemsListView.SetImageList(null);
        unnamedItemsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        componentResourceManager.ApplyResources(unnamedItemsListView, ResourceStrings.GetString(2000393703));
        unnamedItemsListView.Name = ResourceStrings.GetString(2000393703);
        unnamedItemsListView.OwnerDraw = true;
        unnamedItemsListView.UseCompatibleStateImageBehavior = false;
        unnamedItemsListView.View = View.Details;
        componentResourceManager.ApplyResources(numberColumn, ResourceStrings.GetString(2000291937));
        componentResourceManager.ApplyResources(labelColumn, ResourceStrings.GetString(2000320393));
        componentResourceManager.ApplyResources(nameColumn, ResourceStrings.GetString(2000320405));
        componentResourceManager.ApplyResources(filePathLabel, ResourceStrings.GetString(2000292361));
        filePathLabel.Name = ResourceStrings.GetString(2000292361);
        componentResourceManager.ApplyResources(filePathTextBox, ResourceStrings.GetString(2000393496));
        filePathTextBox.Name = ResourceStrings.GetString(2000393496);
        filePathTextBox.ReadOnly = true;
        componentResourceManager.ApplyResources(browseButton, ResourceStrings.GetString(2000312961));
        browseButton.Name = ResourceStrings.GetString(2000312961);
        browseButton.UseVisualStyleBackColor = true;
        browseButton.Click += BrowseButton_Click;
        componentResourceManager.ApplyResources(captionLabel, ResourceStrings.GetString(2000322553));
        captionLabel.Name = ResourceStrings.GetString(2000322553);
        resultsPanel.Controls.Add(namedItemsListView);
        resultsPanel.Controls.Add(sectionIndexLabel);
        resultsPanel.Controls.Add(captionLabel);
        resultsPanel.Controls.Add(sectionIdLabel);
        resultsPanel.Controls.Add(sectionIdCaptionLabel);
        resultsPanel.Controls.Add(unnamedItemsListView);
        resultsPanel.Controls.Add(sectionIndexCaptionLabel);
        componentResourceManager.ApplyResources(resultsPanel, ResourceStrings.GetString(2000393522));
        resultsPanel.Name = ResourceStrings.GetString(2000393522);
        namedItemsListView.SetAutoSizeSuppressed(false);
        namedItemsListView.Columns.AddRange(new ColumnHeader[2]
        {
            namedNumberColumn,
            namedLabelColumn
        });
        namedItemsListView.SetDrawFlags(ColumnSizing.FitHeader | ColumnSizing.FillLast);
        namedItemsListView.FullRowSelect = true;
        namedItemsListView.SetImageList(null);
        namedItemsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        componentResourceManager.ApplyResources(namedItemsListView, ResourceStrings.GetString(2000393507));
        namedItemsListView.Name = ResourceStrings.GetString(2000393507);
        namedItemsListView.OwnerDraw = true;
        namedItemsListView.UseCompatibleStateImageBehavior = false;
        namedItemsListView.View = View.Details;
        componentResourceManager.ApplyResources(namedNumberColumn, ResourceStrings.GetString(2000320480));
        componentResourceManager.ApplyResources(namedLabelColumn, ResourceStrings.GetString(2000320276));
        componentResourceManager.ApplyResources(sectionIndexLabel, ResourceStrings.GetString(2000393561));
        sectionIndexLabel.Name = ResourceStrings.GetString(2000393561);
        componentResourceManager.ApplyResources(sectionIdLabel, ResourceStrings.GetString(2000393596));
        sectionIdLabel.Name = ResourceStrings.GetString(2000393596);
        componentResourceManager.ApplyResources(sectionIdCaptionLabel, ResourceStrings.GetString(2000322068));
        sectionIdCaptionLabel.Name = ResourceStrings.GetString(2000322068);
        componentResourceManager.ApplyResources(sectionIndexCaptionLabel, ResourceStrings.GetString(2000292410));
        sectionIndexCaptionLabel.Name = ResourceStrings.GetString(2000292410);
        componentResourceManager.ApplyResources(this, ResourceStrings.GetString(2000292391));
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(resultsPanel);
        Controls.Add(browseButton);
        Controls.Add(filePathTextBox);
        Controls.Add(filePathLabel);
        Name = ResourceStrings.GetString(2000393368);
        resultsPanel.ResumeLayout(false);
        resultsPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// If another thread changes the field between the read and the compare-exchange, the loop
    /// retries with the new value, so no concurrent add is lost.
    /// </summary>
    public void AddCompleted(EventHandler handler)
    {
        EventHandler current = completed;
        EventHandler previous;
        do
        {
            previous = current;
            EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref completed, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// This uses the same retry loop as the add; removing a handler that was never added leaves the
    /// list as it was.
    /// </summary>
    public void RemoveCompleted(EventHandler handler)
    {
        EventHandler current = completed;
        EventHandler previous;
        do
        {
            previous = current;
            EventHandler removed = (EventHandler)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref completed, removed, previous);
        }
        while (current != previous);
    }

    protected override void OnAcceptClicked()
    {
        // Base handling runs before the import.
        base.OnAcceptClicked();
        RunImport();
    }

    private void RunImport()
    {
        if (!ValidateFilePath())
        {
            return;
        }

        GetWindow().ClearStatus();
        // The path is passed as typed, so it must still exist when the import runs.
        ValidationReport report = ServiceLocator.GetService().Resolve<ImporterBase>().Import(filePathTextBox.Text, dataKind, GetConfiguration());
        if (!report.IsDirty())
        {
            // A clean report leaves both lists and the panel's visibility as they were.
            MessageDialogs.ShowReport(report);
            return;
        }

        // The cast assumes a dirty report always carries a ReportSection2 context; any other
        // context throws InvalidCastException.
        ReportSection2 section = (ReportSection2)report.GetContext();
        sectionIndexLabel.Text = section.GetSectionIndex().ToString();
        sectionIdLabel.Text = section.GetSectionId().ToString();
        // Both lists are cleared so that a second import replaces the earlier rows instead of
        // adding to them.
        unnamedItemsListView.Items.Clear();
        namedItemsListView.Items.Clear();
        foreach (ItemMetadata item in section.GetCells())
        {
            // Items with a name fill the three-column list; items without one fill the two-column list.
            if (!item.IsNameEmpty())
            {
                unnamedItemsListView.Items.Add(new ListViewItem(new string[3]
                {
                    item.GetNumber().ToString(),
                    item.GetLabel(),
                    item.GetName()
                }));
            }
            else
            {
                namedItemsListView.Items.Add(new ListViewItem(new string[2]
                {
                    item.GetNumber().ToString(),
                    item.GetLabel()
                }));
            }
        }

        // An empty section counts as having no named items and takes the message path; any
        // named item sets a status instead.
        if (section.GetCells().Where((ItemMetadata item) => !item.IsNameEmpty()).ToList().Count == 0)
        {
            SetWindowMessage(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337583)));
        }
        else
        {
            SetWindowStatus(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337625)));
        }

        // An index of 0 or below leaves the command history untouched and raises no event.
        if (section.GetSectionIndex() > 0)
        {
            CommandHistory.GetInstance().Clear();
            if (completed != null)
            {
                completed(this, EventArgs.Empty);
            }
        }

        // The cancel button's text is changed after every import that reaches this point.
        GetCancelButton().Text = FormatMessage(ResourceStrings.GetString(2000393398));
        resultsPanel.Show();
    }

    private bool ValidateFilePath()
    {
        // This returns true only for a non-blank path to an existing file; File.Exists also
        // returns false for a path it cannot access.
        if (!StringExtensions.IsBlank(filePathTextBox.Text) && File.Exists(filePathTextBox.Text))
        {
            return true;
        }

        ShowErrorMessage(LocalizedText.GetText(ResourceStrings.GetString(2000393376)));
        return false;
    }

    /// <summary>
    /// Cancelling the dialog changes nothing. Choosing a file replaces the path, clears the status
    /// and hides results that belong to the previous file.
    /// </summary>
    private void BrowseButton_Click(object sender, EventArgs e)
    {
        using (OpenFileDialog openFileDialog = new OpenFileDialog())
        {
            openFileDialog.Multiselect = false;
            openFileDialog.SupportMultiDottedExtensions = true;
            // The filter and the title insert the same resource text into formatted templates.
            openFileDialog.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[1]
            {
                ResourceStrings.GetString(2000393426)
            }) + ResourceStrings.GetString(2000393432) + FormatMessage(ResourceStrings.GetString(2000311609)) + ResourceStrings.GetString(2000311595);
            openFileDialog.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[1]
            {
                ResourceStrings.GetString(2000393426)
            });
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            GetCancelButton().Text = FormatMessage(ResourceStrings.GetString(2000393459));
            filePathTextBox.Text = openFileDialog.FileName;
            GetWindow().ClearStatus();
            resultsPanel.Visible = false;
        }
    }
}
