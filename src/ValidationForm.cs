/*
 * A user control that imports a chosen file through ImporterBase and lists the per-row results in
 * a rich text box. The browse button stores the path and hides old results, and each OnShowing
 * call runs the import on that path. A failed import shows the report in a dialog. A successful
 * one either lists the result cells or shows the section title in red. When the section index is
 * positive, the control clears command history and raises Completed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class ValidationForm : ValidatedUserControl
{
    /// <summary>
    /// Subscribers are changed only through AddCompleted and RemoveCompleted.
    /// </summary>
    EventHandler Completed;
    /// <summary>
    /// Passed to the importer as the data kind and not reassigned in this file.
    /// </summary>
    DataKind mode = DataKind.Xml;
    /// <summary>
    /// The help button acts as the accept button and the OK button is hidden. The error panel stays
    /// hidden until an import has produced results.
    /// </summary>
    public ValidationForm()
    {
        InitializeComponent();
        HiddenLayout.Place(this);
        GetWindow().AcceptButton = GetHelpButton();
        GetOkButton().Visible = false;
        GetHelpButton().Visible = true;
        PnlErrors.Visible = false;
        GetHelpButton().Text = FormatMessage(ResourceStrings.GetString(2000393717), new string[0]);
        SetWindowFooter(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337703), new string[0]));
    }

    /// <summary>
    /// A lock-free add: if another thread changed Completed between the read and CompareExchange,
    /// the loop retries with the newer value, so no subscription is lost.
    /// </summary>
    public void AddCompleted(EventHandler a)
    {
        EventHandler handler = Completed;
        EventHandler assumed;
        do
        {
            assumed = handler;
            EventHandler combined = (EventHandler)Delegate.Combine(assumed, a);
            handler = System.Threading.Interlocked.CompareExchange(ref Completed, combined, assumed);
        } while (handler != assumed);
    }

    /// <summary>
    /// Uses the same retry loop; removing a handler that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveCompleted(EventHandler a)
    {
        EventHandler handler = Completed;
        EventHandler assumed;
        do
        {
            assumed = handler;
            EventHandler removed = (EventHandler)Delegate.Remove(assumed, a);
            handler = System.Threading.Interlocked.CompareExchange(ref Completed, removed, assumed);
        } while (handler != assumed);
    }

    protected override void OnShowing()
    {
        base.OnShowing();

        // The import runs again on every call, using whatever path is currently stored.
        ConvertDataFile();
    }

    /// <summary>
    /// Returns early without a usable file. A failed report goes to ShowReport and leaves the panel
    /// hidden. Otherwise the context is cast to ReportSection2, and its title decides between the
    /// cell listing and a single red title line.
    /// </summary>
    private void ConvertDataFile()
    {
        if (!IsFileValid())
        {
            return;
        }

        GetWindow().ClearStatus();
        ValidationReport result = ServiceLocator.GetService().Resolve<ImporterBase>().Import(LblFileName.Text, mode, GetConfiguration());
        if (!result.IsDirty())
        {
            MessageDialogs.ShowReport(result);
            return;
        }

        ReportSection2 section = (ReportSection2)result.GetContext();
        RtxbErrors.Clear();
        string unobserved = LocalizedText.LookupTextOther(ResourceStrings.GetString(2000393469), new string[0]);
        if (String.IsNullOrEmpty(section.GetTitle()))
        {
            // Writes one line per cell. The row number is shown one-based, so GetNumber() 0
            // displays as 1. Cells with an empty name show the looked-up placeholder text in the
            // current color.
            foreach (ItemMetadata row in section.GetCells())
            {
                if (row.IsNameEmpty())
                {
                    RtxbErrors.AppendText(String.Format(ResourceStrings.GetString(2000393455), row.GetDescription(), row.GetNumber() + 1, row.GetLabel(), unobserved));
                    RtxbErrors.AppendText(Environment.NewLine);
                }
                else
                {
                    // Saves and restores SelectionColor so only this appended line is red.
                    Color color = RtxbErrors.SelectionColor;
                    RtxbErrors.SelectionColor = Color.Red;
                    RtxbErrors.AppendText(String.Format(ResourceStrings.GetString(2000393455), row.GetDescription(), row.GetNumber() + 1, row.GetLabel(), row.GetName()));
                    RtxbErrors.SelectionColor = color;
                    RtxbErrors.AppendText(Environment.NewLine);
                }
            }

            // Shows a message when no cell has a name, otherwise sets a status.
            List<ItemMetadata> namedCells = section.GetCells().Where(a => !a.IsNameEmpty()).ToList();
            if (namedCells.Count == 0)
            {
                SetWindowMessage(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337745), new string[0]));
            }
            else
            {
                SetWindowStatus(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000337731), new string[0]));
            }

            // Only a positive section index clears undo history and notifies subscribers.
            if (section.GetSectionIndex() > 0)
            {
                CommandHistory.GetInstance().Clear();
                if (Completed != null)
                {
                    Completed.Invoke(this, EventArgs.Empty);
                }
            }
        }
        else
        {
            SetWindowText(ResourceStrings.GetString(2000393221));
            Color oldColor = RtxbErrors.SelectionColor;
            RtxbErrors.SelectionColor = Color.Red;
            RtxbErrors.AppendText(section.GetTitle());
            RtxbErrors.SelectionColor = oldColor;
        }
        // Both branches relabel the cancel button and reveal the results panel.
        GetCancelButton().Text = FormatMessage(ResourceStrings.GetString(2000393398), new string[0]);
        PnlErrors.Show();
    }

    /// <summary>
    /// A blank or missing path shows an error and returns false.
    /// </summary>
    private bool IsFileValid()
    {
        if (StringExtensions.IsBlank(LblFileName.Text) || !File.Exists(LblFileName.Text))
        {
            ShowErrorMessage(LocalizedText.GetText(ResourceStrings.GetString(2000393271), new string[0]));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Browsing only stores the path and resets the UI; it does not run the import. Choosing a file
    /// clears the status and hides the results from earlier imports.
    /// </summary>
    void SearchForInvalidRows(object sender, EventArgs e)
    {
        OpenFileDialog dialogBox = new OpenFileDialog();
        try
        {
            dialogBox.Multiselect = false;
            dialogBox.SupportMultiDottedExtensions = true;
            dialogBox.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000393824) }) + ResourceStrings.GetString(2000393249) + FormatMessage(ResourceStrings.GetString(2000311609), new string[0]) + ResourceStrings.GetString(2000311595);
            dialogBox.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000393824) });

            if (dialogBox.ShowDialog() == DialogResult.OK)
            {
                GetCancelButton().Text = FormatMessage(ResourceStrings.GetString(2000393459), new string[0]);
                LblFileName.Text = dialogBox.FileName;
                GetWindow().ClearStatus();
                PnlErrors.Visible = false;
            }
        }
        finally
        {
            // The dialog is disposed in finally whether or not a file was chosen.
            dialogBox.Dispose();
        }
    }
}
