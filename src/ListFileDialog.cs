/*
 * Shows the last file saved by the user and the last auto-saved file, each taken from application
 * settings, and lets the user copy the selected one to a path chosen in a save dialog. The
 * constructor builds the controls, fills the list, then sets the select button's enabled state;
 * the list's SelectedIndexChanged re-runs that check. Each list item carries its FileInfo in Tag,
 * which both the sort and the copy read. Copy failures are logged and reported as a warning that
 * includes the target file name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal sealed class ListFileDialog : ValidatedUserControl {
    private IContainer components;
    private OwnerDrawListView lines;
    private ColumnHeader strDateTimeLastSave;
    private ColumnHeader strLocale;
    private ColumnHeader strSelect;
    private Label lbl;
    private Panel pnl1r;
    private Button cmdSelect;

    /// <summary>
    /// The order matters: InitializeComponent creates the list that PopulateFileList fills, and
    /// RestoreState runs after filling so the select button starts disabled, since nothing is
    /// selected yet.
    /// </summary>
    public ListFileDialog() {
        InitializeComponent();
        HiddenLayout.Place(this);
        GetWindow().AcceptButton = GetCancelButton();
        GetWindow().ShowInTaskbar = true;
        GetWindow().TopMost = true;
        PopulateFileList();
        RestoreState();

        GetWindow().Shown += WakeUp;
        Button btnLoadAuto = GetOkButton();
        Button btnLoadUser = GetHelpButton();
        btnLoadUser.Visible = btnLoadAuto.Visible = false;
        GetCancelButton().Text = FormatMessage(ResourceStrings.grv(2000393398), new string[0]);

        SetWindowFooter(FormatMessage(ResourceStrings.grv(2000395153), new[] {ResourceStrings.grv(2000336770)}));

        // With no files found, PopulateFileList has already hidden the panel, so only a minimum
        // width of 450 is kept.
        if (lines.Items.Count == 0) {
            GetWindow().SetMinimumSize(new Size(450, 0));
        }
        GetTooltipTexts().Add(cmdSelect, ResourceStrings.grv(2000395139));
        SplashForm.RequestClose();
    }

    /// <summary>
    /// Each missing file is skipped, so the list holds zero, one or two rows of name, kind label
    /// and last write time.
    /// </summary>
    public void PopulateFileList() {
        var lastAutoSaveFile = Settings.Default.LastFileSavedByAutoSave;
        var lastUserSaveFile = Settings.Default.LastFileSavedByUser;
        var loList = new List<ListViewItem>();

        if (File.Exists(lastUserSaveFile)) {
            var fi = new FileInfo(lastUserSaveFile);
            var loItem = new ListViewItem(new[] {fi.Name, FormatMessage(ResourceStrings.grv(2000395149), new string[0]), fi.LastWriteTime.ToString(ResourceStrings.grv(2000395199))});
            loList.Add(loItem);
            loItem.Tag = fi;
        }
        if (File.Exists(lastAutoSaveFile)) {
            var fi = new FileInfo(lastAutoSaveFile);
            string fileName = fi.Name;

            // The displayed auto-save name is cut at the first separator, so "A{sep}B" shows as
            // "A"; if the name starts with the separator, parsed[0] is empty and the full name is
            // kept.
            string[] parsed = fileName.Split(new[] {ResourceStrings.grv(2000332187)}, StringSplitOptions.None);
            if (parsed.Length > 0 && !string.IsNullOrEmpty(parsed[0])) {
                fileName = parsed[0];
            }

            var loItem = new ListViewItem(new[] {fileName, FormatMessage(ResourceStrings.grv(2000395227), new string[0]), fi.LastWriteTime.ToString(ResourceStrings.grv(2000395199))});
            loItem.Tag = fi;
            loList.Add(loItem);
        }

        // The comparison puts s before f, so the most recently written file comes first.
        loList.Sort((f, s) => (((FileInfo) s.Tag).LastWriteTime).CompareTo((((FileInfo) f.Tag).LastWriteTime)));
        loList.ForEach(a => lines.Items.Add(a));

        if (lines.Items.Count == 0) {
            pnl1r.Visible = false;
        }
    }

    /// <summary>
    /// Enables the select button only while a row is selected; the list allows just one selection.
    /// </summary>
    private void RestoreState() {
        cmdSelect.Enabled = lines.SelectedItems.Count > 0;
    }

    private void cmdSelect_Click(object sender, EventArgs e) {
        if (lines.SelectedIndices.Count == 0) return;

        // The chosen row's Tag holds the FileInfo set in PopulateFileList.
        string sourceFile = ((FileInfo) lines.SelectedItems[0].Tag).FullName;

        using (var dialog = new SaveFileDialog()) {
            dialog.Filter = String.Concat(FormatMessage(ResourceStrings.grv(2000311804), new[] {ResourceStrings.grv(2000336770)}), String.Format(ResourceStrings.grv(2000395205), ResourceStrings.grv(2000311602)));
            dialog.Title = FormatMessage(ResourceStrings.grv(2000395262), new string[0]);
            dialog.DefaultExt = ResourceStrings.grv(2000337164);

            if (dialog.ShowDialog() != DialogResult.OK) return;
            string errorMsg = string.Empty;
            bool bIsModal = false;
            try {
                // Overwrites an existing target file, since the save dialog lets the user pick
                // one.
                File.Copy(sourceFile, dialog.FileName, true);
            }
            catch (UnauthorizedAccessException ua) {
                ErrorLog.LogException(ua);
                errorMsg = ResourceStrings.grv(2000395240);
            }
            catch (PathTooLongException pe) {
                ErrorLog.LogException(pe);
                errorMsg = ResourceStrings.grv(2000395034);
            }
            catch (IOException ie) {
                ErrorLog.LogException(ie);
                errorMsg = ResourceStrings.grv(2000395012);
            }
            catch (Exception ex) {
                ErrorLog.LogException(ex);
                errorMsg = ResourceStrings.grv(2000395062);
            }
            finally {
                // A message appears only when a catch set errorMsg; a successful copy shows
                // nothing.
                if (errorMsg != string.Empty) {
                    if (!bIsModal) MessageDialogs.ShowWarningFormatted(errorMsg, new[] {dialog.FileName}); else MessageDialogs.ShowErrorFormatted(errorMsg, new string[0]);
                }
            }
        }
    }


    protected override void Dispose(bool disposing) {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        var resources = new ComponentResourceManager(typeof (ListFileDialog));
        lines = new OwnerDrawListView();
        strSelect = new ColumnHeader();
        strLocale = new ColumnHeader();
        strDateTimeLastSave = new ColumnHeader();
        lbl = new Label();
        pnl1r = new Panel();
        cmdSelect = new Button();
        pnl1r.SuspendLayout();
        SuspendLayout();
        lines.SetAutoSizeSuppressed(false);
        lines.Columns.AddRange(new[] {strSelect, strLocale, strDateTimeLastSave});
        lines.SetDrawFlags(ColumnSizing.FitContent | ColumnSizing.StretchLast);
        lines.FullRowSelect = true;
        lines.SetImageList(null);
        lines.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        resources.ApplyResources(lines, ResourceStrings.grv(2000395040));
        lines.MultiSelect = false;
        lines.Name = ResourceStrings.grv(2000395040);
        lines.OwnerDraw = true;
        lines.UseCompatibleStateImageBehavior = false;
        lines.View = View.Details;
        lines.SelectedIndexChanged += delegate { RestoreState(); };
        resources.ApplyResources(strSelect, ResourceStrings.grv(2000291937));
        resources.ApplyResources(strLocale, ResourceStrings.grv(2000320393));
        resources.ApplyResources(strDateTimeLastSave, ResourceStrings.grv(2000320405));
        resources.ApplyResources(lbl, ResourceStrings.grv(2000395099));
        lbl.BackColor = System.Drawing.Color.Transparent;
        lbl.Name = ResourceStrings.grv(2000395099);
        pnl1r.BackColor = System.Drawing.Color.Transparent;
        pnl1r.Controls.Add(cmdSelect);
        pnl1r.Controls.Add(lines);
        pnl1r.Controls.Add(lbl);
        resources.ApplyResources(pnl1r, ResourceStrings.grv(2000395123));
        pnl1r.Name = ResourceStrings.grv(2000395123);
        cmdSelect.Image = ImageResources.ResourceBitmap34();
        resources.ApplyResources(cmdSelect, ResourceStrings.grv(2000395115));
        cmdSelect.Name = ResourceStrings.grv(2000395115);
        cmdSelect.UseVisualStyleBackColor = true;
        cmdSelect.Click += cmdSelect_Click;
        resources.ApplyResources(this, ResourceStrings.grv(2000292391));
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(pnl1r);
        Name = ResourceStrings.grv(2000394907);
        pnl1r.ResumeLayout(false);
        pnl1r.PerformLayout();
        ResumeLayout(false);
    }

    /// <summary>
    /// Runs on the window's Shown event so the dialog comes to the front and takes focus once it is
    /// visible.
    /// </summary>
    private void WakeUp(object sender, EventArgs e) {
        BringToFront();
        GetWindow().Activate();
    }
}
