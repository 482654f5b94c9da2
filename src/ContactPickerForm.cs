/*
 * Works as a picker dialog in two modes, chosen by the constructor. Template mode lists the report
 * filters of a given slot and offers every other slot in a combo; closing with OK stores the
 * chosen slot for GetSelectedAccount. Data mode shows a DataTable's rows in a virtual list, filled
 * on demand by the RetrieveVirtualItem handler, and hides the combo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

[Mapping(DiagnosticLevel.None, "", false)]
internal sealed partial class ContactPickerForm : ValidatedUserControl
{
    private ViewMode _viewMode;
    /// <summary>
    /// Stays null on cancel and in data mode; it is set only when template mode closes with OK.
    /// </summary>
    private ColoredSlot _template;
    private DataTable _dt;

    // Choose template
    public ContactPickerForm(ColoredSlot listView)
    {
        InitializeComponent();

        GetWindow().AcceptButton = null;
        MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000397773));

        // The designer adds one column, so it is cleared before the three template-mode columns
        // are added.
        localListView.Columns.Clear();
        localListView.Columns.Add(FormatMessage(ResourceStrings.GetString(2000397823)));
        localListView.Columns.Add(FormatMessage(ResourceStrings.GetString(2000397801)));
        localListView.Columns.Add(FormatMessage(ResourceStrings.GetString(2000397595)));

        localListView.Columns[0].Width = 100;
        localListView.Columns[1].Width = 100;
        localListView.Columns[2].Width = 100;
        labelInfo.Text = FormatMessage(ResourceStrings.GetString(2000397573), listView.GetPrimaryText());
        // Virtual mode is turned off because ListView rejects Items.Add while VirtualMode is on.
        localListView.VirtualMode = false;

        foreach (ReportFilter source in GetConfiguration().GetReportFilters().Where(a => a.GetKind() == listView))
        {
            localListView.Items.Add(new ListViewItem(new [] { source.GetLastName(), source.GetTitle(), source.GetOwnerName() }));
        }

        // The combo lists every slot except the one being shown.
        ComboHelper.Fill(comboBoxTemplates, GetConfiguration().GetColoredSlots().Where(a => a != listView), null, false);

        var masterTitle = ResourceStrings.GetString(2000397773);

        // With no other slots, nothing is selected and the status switches to a different resource
        // text.
        if (comboBoxTemplates.Items.Count > 0)
        {
            comboBoxTemplates.SelectedIndex = 0;
        }
        else
        {
            masterTitle = ResourceStrings.GetString(2000397623);
        }

        _viewMode = ViewMode.Template;
        GetHelpButton().Visible = false;

        SetWindowStatus(LocalizedText.GetTextUnflagged(masterTitle));
    }

    // Choose data
    public ContactPickerForm(TimeBlock onPrint, DataTable dt)
    {
        InitializeComponent();

        GetWindow().AcceptButton = null;
        MasterFormTitle = FormatMessage(ResourceStrings.GetString(2000397623));

        // These two columns join the designer's single column, giving three, which is why
        // Columns[2] exists below without clearing first.
        localListView.Columns.Add(FormatMessage(ResourceStrings.GetString(2000397601)));
        localListView.Columns.Add(FormatMessage(ResourceStrings.GetString(2000397651)));

        localListView.Columns[0].Width = 100;
        localListView.Columns[1].Width = 100;
        localListView.Columns[2].Width = 100;
        labelInfo.Text = FormatMessage(ResourceStrings.GetString(2000397661), onPrint.GetPrimaryText());

        _dt = dt;
        // The list is sized to the row count; rows are built lazily by the handler, which reads
        // _dt, so _dt must be assigned first.
        localListView.VirtualListSize = dt.Rows.Count;

        _viewMode = ViewMode.Data;

        comboBoxTemplates.Visible = false;
        labelTitleTemplate.Visible = false;

        GetHelpButton().Visible = false;
        GetOkButton().Text = FormatMessage(ResourceStrings.GetString(2000397647));
        GetOkButton().MinimumSize = new System.Drawing.Size(0, GetOkButton().Height);
        GetOkButton().AutoSize = true;

        SetWindowStatus(LocalizedText.GetTextUnflagged(ResourceStrings.GetString(2000397661)));
    }

    public ColoredSlot GetSelectedAccount()
    {
        return _template;
    }

    protected override void OnWindowClosing(FormClosingEventArgs a)
    {
        base.OnWindowClosing(a);

        if (GetDialogResult() != DialogResult.OK) return;
        // Only template mode reads the combo; data mode leaves _template null.
        if (_viewMode != ViewMode.Template) return;

        _template = ComboHelper.GetSelected<ColoredSlot>(comboBoxTemplates);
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

    /// <summary>
    /// The virtual-item handler expects columns IsMUR (bool), Date (DateTime), Staff.Name and
    /// Title; when IsMUR is true, the date is shown with its time.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactPickerForm));
        this.comboBoxTemplates = new System.Windows.Forms.ComboBox();
        this.labelTitleTemplate = new System.Windows.Forms.Label();
        this.localListView = new OwnerDrawListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.labelInfo = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // comboBoxTemplates
        // 
        resources.ApplyResources(this.comboBoxTemplates, "comboBoxTemplates");
        this.comboBoxTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxTemplates.FormattingEnabled = true;
        this.comboBoxTemplates.Name = "comboBoxTemplates";
        // 
        // labelTitleTemplate
        // 
        resources.ApplyResources(this.labelTitleTemplate, "labelTitleTemplate");
        this.labelTitleTemplate.BackColor = System.Drawing.Color.Transparent;
        this.labelTitleTemplate.Name = "labelTitleTemplate";
        // 
        // localListView
        // 
        resources.ApplyResources(this.localListView, "localListView");
        this.localListView.SetAutoSizeSuppressed(false);
        this.localListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader1});
        this.localListView.SetDrawFlags(ColumnSizing.FitHeader | ColumnSizing.FitContent);
        this.localListView.FullRowSelect = true;
        this.localListView.SetImageList(null);
        this.localListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.localListView.Name = "localListView";
        this.localListView.OwnerDraw = true;
        this.localListView.UseCompatibleStateImageBehavior = false;
        this.localListView.View = System.Windows.Forms.View.Details;
        this.localListView.VirtualMode = true;
        this.localListView.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler((o, a) =>
        {
            var item = _dt.Rows[a.ItemIndex];

            if (_viewMode == ViewMode.Data)
            {
                var murShow = (bool)item["IsMUR"] ? DateFormat.DateWithTime : DateFormat.DateOnly;
                var dateFormat = DateTimeExtensions.ToFormattedDate((DateTime)item["Date"], murShow);

                a.Item = new ListViewItem(new[]
                {
                    item["Staff.Name"].ToString(),
                    dateFormat,
                    item["Title"].ToString()
                });
            }
        });
        // 
        // columnHeader1
        // 
        resources.ApplyResources(this.columnHeader1, "columnHeader1");
        // 
        // labelInfo
        // 
        resources.ApplyResources(this.labelInfo, "labelInfo");
        this.labelInfo.BackColor = System.Drawing.Color.Transparent;
        this.labelInfo.Name = "labelInfo";
        // 
        // _tmplview_dtmPrint
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.labelInfo);
        this.Controls.Add(this.localListView);
        this.Controls.Add(this.labelTitleTemplate);
        this.Controls.Add(this.comboBoxTemplates);
        this.Name = "_tmplview_dtmPrint";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox comboBoxTemplates;
    private System.Windows.Forms.Label labelTitleTemplate;
    private OwnerDrawListView localListView;
    private System.Windows.Forms.Label labelInfo;
    private System.Windows.Forms.ColumnHeader columnHeader1;
}
