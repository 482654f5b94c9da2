/*
 * A control for editing one time block, filled from the TimeBlock given to the constructor; on an
 * OK close it checks the input and applies the changes by running an EntryEditCommand through the
 * CommandHistory instance. If the checks fail, the close is cancelled and the window stays open.
 * ValidateControlCore checks one control at a time, and SaveAndExit also checks the span of the
 * range selector first. LoadStudents reads m_Class, so it runs only after that field and the other
 * inputs are set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#region Editor for Adding and Editing Entries

[Mapping(DiagnosticLevel.Error, "WIZ0003", false)]
internal sealed partial class ItemEditorForm : ValidatedUserControl
{
    /// <summary>
    /// The block being edited. It is null when the parameterless constructor is used, and
    /// LoadStudents allows for that. The uniqueness checks ignore a match that is this same
    /// instance.
    /// </summary>
    private TimeBlock m_Class;

    private IContainer components;
    private Label lblId;
    private TextBox txtId;
    private TextBox txtTitle;
    private Label lblTitle;
    private DateRangeSelector rangeSelector;
    private Label lblColour;
    private Label clrLabel;
    private CheckBox cbxOldClass;
    private RadioButton rbtPreferPrevClasses;
    private RadioButton rbtExcludePrevClasses;
    private Panel pnlOldClass;
    private CheckedListBox chklbxExcludedStudents;
    private CheckedListBox chklbxPrevClasses;
    private Label lblDsName;
    private ComboBox cbxDsName;
    private Button btnAddDsName;
    private Label lblLimit;
    private NumericUpDown nupLimit;
    private Label lblLimitUnit;
    private CheckBox cbxAlwaysInclude;
    private NumericUpDown nupOldClassPrfc;
    private Label lblOldClassPrfc;

    public ItemEditorForm()
    {
        InitializeComponent();
    }

    public ItemEditorForm(TimeBlock c) : this()
    {
        m_Class = c;
        MasterFormTitle = FormatMessage("AddEditClass", new string[0]);
        // The block's shift is turned into a concrete range on ReleaseDates.ReleaseDate before it
        // is shown.
        rangeSelector.SetRange(c.GetShift().ForDate(ReleaseDates.ReleaseDate));
        txtId.Text = c.GetPrimaryText();
        txtTitle.Text = c.GetSecondaryText();
        clrLabel.BackColor = c.GetBarColor();
        // NumericUpDown throws if the value lies outside Minimum..Maximum, and nupLimit allows at
        // most 500.
        nupLimit.Value = (decimal)c.GetMinutes();
        nupOldClassPrfc.Value = (decimal)c.GetRow();
        cbxAlwaysInclude.Checked = c.IsLocked();

        // LoadStudents sets the radio buttons before filling the lists. If the order were
        // reversed, the radio handler would clear the checks just loaded.
        rangeSelector.RefreshModeOptions();
        LoadStudents();
        ComboHelper.Select<LabelStyle>(cbxDsName, m_Class.GetKind());
    }


    protected override void OnWindowClosing(FormClosingEventArgs e)
    {
        base.OnWindowClosing(e);

        // Any result other than OK closes without saving.
        if (GetDialogResult() != DialogResult.OK) return;

        e.Cancel = !SaveAndExit();
    }


    // All validation and saving code is here
    private bool SaveAndExit()
    {
        // The span is checked before the per-control checks, and 15 is passed as the argument of
        // the message.
        if (!rangeSelector.IsSpanValid())
        {
            var msg = "NumberOfSectionsOutOfRange";
            var limits = new[] { 15.ToString() };
            this.SetWindowStatus(LocalizedText.GetText(msg, limits));

            return false;
        }
        if (!IsFormValid()) return false;
        var preferred = new List<ColoredSlot>();
        var excluded = new List<ColoredSlot>();
        // Only the list chosen by the radio button is gathered; the other is sent as an empty
        // array, and both are empty when the checkbox is off.
        if (cbxOldClass.Checked)
        {
            if (rbtPreferPrevClasses.Checked)
            {
                foreach (var item in chklbxPrevClasses.CheckedItems) preferred.Add((ColoredSlot)item);
            }
            else
            {
                foreach (var item in chklbxExcludedStudents.CheckedItems) excluded.Add((ColoredSlot)item);
            }
        }

        var c = new EntryEditCommand(txtId.Text.Trim(), txtTitle.Text.Trim(), rangeSelector.GetRange(), clrLabel.BackColor,
            m_Class, ComboHelper.GetSelectedItem<LabelStyle>(cbxDsName), (int)nupLimit.Value, preferred.ToArray(),
            excluded.ToArray(), cbxAlwaysInclude.Checked, (int)nupOldClassPrfc.Value, GetConfiguration());

        // Returning true after the command runs lets the window close.
        CommandHistory.GetInstance().Execute(c);

        return true;
    }

    // 验证代码在这里
    protected override bool ValidateControlCore(Control ctr, out string msg)
    {
        // 数值初始化为空表示没有错误
        var error = string.Empty;
        // Set only for the previous-class errors; for the other errors the message argument is
        // null.
        string incorrectControl = null;

        if (ctr == txtId && ComboHelper.IsEmpty(txtId))
        {
            error = "IdCannotBeBlank";
        }
        else if (ctr == txtTitle && ComboHelper.IsEmpty(txtTitle))
        {
            error = "TitleCannotBeBlank";
        }
        else if (ctr == nupLimit && (float)nupLimit.Value >= rangeSelector.GetRange().GetDurationMinutes())
        {
            // The limit must be strictly below the range's length; for a 60-minute range, 45
            // passes and 60 fails.
            error = "NumberOfSectionsIsTooHigh";
        }
        else if (ctr != cbxOldClass)
        {
            // Reached for a non-empty ID or title, an allowed limit, or any other control except
            // cbxOldClass. Names are compared after trimming the input and ignoring case, so "Abc
            // " matches an existing "abc".
            var existing = GetConfiguration().GetTimeBlocks()
                .FirstOrDefault(b => b.GetPrimaryText().ToLower() == txtId.Text.Trim().ToLower());
            if (existing != null && existing != m_Class)
            {
                error = "IdAlreadyExists";
            }
            else
            {
                existing = GetConfiguration().GetTimeBlocks()
                    .FirstOrDefault(b => b.GetSecondaryText().ToLower() == txtTitle.Text.Trim().ToLower());
                if (existing != null && existing != m_Class)
                    error = "TitleAlreadyExists";
            }
        }
        else if (cbxOldClass.Checked)
        {
            // Reached only when cbxOldClass is the control being checked and it is ticked.
            if (rbtPreferPrevClasses.Checked && chklbxPrevClasses.CheckedIndices.Count == 0)
            {
                incorrectControl = cbxOldClass.Text;
                error = "NoClassesAreSelected";
            }
            else if (rbtExcludePrevClasses.Checked && chklbxExcludedStudents.CheckedIndices.Count == 0)
            {
                incorrectControl = cbxOldClass.Text;
                error = "NoStudentsAreSelected";
            }
        }

        // An empty error code means the control passed.
        if (error != string.Empty)
        {
            msg = LocalizedText.GetText(error, new[] { incorrectControl });
            return false;
        }

        msg = string.Empty;
        return true;
    }

    #endregion

    #region Controls Authored

    private void LoadStudents()
    {
        // With no slots the option is hidden and the lists stay empty.
        if (GetConfiguration().GetSlots().Length == 0)
        {
            cbxOldClass.Visible = false;
            return;
        }

        if (m_Class != null)
        {
            // When a block has both items and conflicts, preferring takes precedence.
            if (m_Class.GetItems().Count > 0)
            {
                cbxOldClass.Checked = true;
                rbtPreferPrevClasses.Checked = true;
            }
            else if (m_Class.GetConflicts().Count > 0)
            {
                cbxOldClass.Checked = true;
                rbtExcludePrevClasses.Checked = true;
            }
        }

        // Clearing first stops repeated calls from adding duplicate entries.
        chklbxExcludedStudents.Items.Clear();
        chklbxPrevClasses.Items.Clear();

        foreach (var item in GetConfiguration().GetSlots())
        {
            // Every slot goes into both lists, ticked if the block already holds it in the
            // matching collection.
            chklbxPrevClasses.Items.Add(item, m_Class != null && m_Class.GetItems().Contains(item));
            chklbxExcludedStudents.Items.Add(item, m_Class != null && m_Class.GetConflicts().Contains(item));
        }
    }

    private void OldClassRadioCheckedChanged(object sender, EventArgs e)
    {
        var pcc = rbtPreferPrevClasses.Checked;

        chklbxExcludedStudents.Enabled = !pcc;
        chklbxPrevClasses.Enabled = pcc;

        // Switching between prefer and exclude drops all ticks in both lists, so choices never
        // carry over from one mode to the other.
        foreach (var index in chklbxPrevClasses.CheckedIndices)
        {
            chklbxPrevClasses.SetItemChecked((int)index, false);
        }

        foreach (var index in chklbxExcludedStudents.CheckedIndices)
        {
            chklbxExcludedStudents.SetItemChecked((int)index, false);
        }
    }

    private void OnAdd_DataSetNameClick(object sender, EventArgs e)
    {
        // The current selection is kept so that refilling the combo can select it again.
        var selected = ComboHelper.GetSelectedItem<LabelStyle>(cbxDsName);
        using (var new_ds_name = new ContactEditForm())
        {
            if (new_ds_name.ShowWindowDialog() != DialogResult.OK) return;
            PopulateDatasets(selected);
        }
    }

    private void PopulateDatasets(LabelStyle ds)
    {
        var combo_list = GetConfiguration().GetLabelStyles().ToList();

        ComboHelper.Fill<LabelStyle>(cbxDsName, combo_list, ds, true);
    }

    private void cbxPrevClasses_CheckedChanged(object sender, EventArgs e)
    {
        // When neither radio is set, prefer becomes the default, so the panel never shows with no
        // mode chosen.
        pnlOldClass.Visible = cbxOldClass.Checked;

        if (!rbtPreferPrevClasses.Checked && !rbtExcludePrevClasses.Checked)
        {
            rbtPreferPrevClasses.Checked = true;
        }

        // Passing true also invalidates the child controls.
        Invalidate(true);
    }

    private void clrLabel_Click(object sender, EventArgs e)
    {
        using (var dlg = new ColorDialog())
        {
            // The custom colours are loaded from settings and saved back only when the dialog ends
            // with OK.
            dlg.CustomColors = SettingsManager.GetCustomColours();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SettingsManager.SetCustomColours(dlg.CustomColors);
                clrLabel.BackColor = dlg.Color;
            }
        }
    }

    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// nupLimit steps by 15 up to 500, and nupOldClassPrfc starts at 1. The constructor overwrites
    /// both values afterwards.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(ItemEditorForm));
        lblId = new Label();
        txtId = new TextBox();
        txtTitle = new TextBox();
        lblTitle = new Label();
        rangeSelector = new DateRangeSelector();
        lblColour = new Label();
        clrLabel = new Label();
        cbxOldClass = new CheckBox();
        rbtPreferPrevClasses = new RadioButton();
        rbtExcludePrevClasses = new RadioButton();
        pnlOldClass = new Panel();
        chklbxExcludedStudents = new CheckedListBox();
        chklbxPrevClasses = new CheckedListBox();
        lblDsName = new Label();
        cbxDsName = new ComboBox();
        btnAddDsName = new Button();
        lblLimit = new Label();
        nupLimit = new NumericUpDown();
        lblLimitUnit = new Label();
        cbxAlwaysInclude = new CheckBox();
        nupOldClassPrfc = new NumericUpDown();
        lblOldClassPrfc = new Label();
        pnlOldClass.SuspendLayout();
        ((ISupportInitialize)nupLimit).BeginInit();
        ((ISupportInitialize)nupOldClassPrfc).BeginInit();
        SuspendLayout();
        // 
        // lblId
        // 
        resources.ApplyResources(lblId, "lblId");
        lblId.BackColor = Color.Transparent;
        lblId.Name = "lblId";
        // 
        // txtId
        // 
        resources.ApplyResources(txtId, "txtId");
        txtId.Name = "txtId";
        // 
        // txtTitle
        // 
        resources.ApplyResources(txtTitle, "txtTitle");
        txtTitle.Name = "txtTitle";
        // 
        // lblTitle
        // 
        resources.ApplyResources(lblTitle, "lblTitle");
        lblTitle.BackColor = Color.Transparent;
        lblTitle.Name = "lblTitle";
        // 
        // rangeSelector
        // 
        resources.ApplyResources(rangeSelector, "rangeSelector");
        rangeSelector.SetEditable(true);
        rangeSelector.BackColor = Color.Transparent;
        rangeSelector.SetSelectionMode(PickerMode.Default);
        rangeSelector.SetMinSpanMinutes(0);
        rangeSelector.Name = "rangeSelector";
        rangeSelector.SetSelectedDate(new DateTime(0L));
        // 
        // lblColour
        // 
        resources.ApplyResources(lblColour, "lblColour");
        lblColour.BackColor = Color.Transparent;
        lblColour.Name = "lblColour";
        // 
        // clrLabel
        // 
        resources.ApplyResources(clrLabel, "clrLabel");
        clrLabel.BackColor = Color.RoyalBlue;
        clrLabel.BorderStyle = BorderStyle.FixedSingle;
        clrLabel.Name = "clrLabel";
        clrLabel.Click += clrLabel_Click;
        // 
        // cbxOldClass
        // 
        resources.ApplyResources(cbxOldClass, "cbxOldClass");
        cbxOldClass.BackColor = Color.Transparent;
        cbxOldClass.Name = "cbxOldClass";
        cbxOldClass.UseVisualStyleBackColor = false;
        cbxOldClass.CheckedChanged += cbxPrevClasses_CheckedChanged;
        // 
        // rbtPreferPrevClasses
        // 
        resources.ApplyResources(rbtPreferPrevClasses, "rbtPreferPrevClasses");
        rbtPreferPrevClasses.Name = "rbtPreferPrevClasses";
        rbtPreferPrevClasses.TabStop = true;
        rbtPreferPrevClasses.UseVisualStyleBackColor = true;
        rbtPreferPrevClasses.CheckedChanged += OldClassRadioCheckedChanged;
        // 
        // rbtExcludePrevClasses
        // 
        resources.ApplyResources(rbtExcludePrevClasses, "rbtExcludePrevClasses");
        rbtExcludePrevClasses.Name = "rbtExcludePrevClasses";
        rbtExcludePrevClasses.TabStop = true;
        rbtExcludePrevClasses.UseVisualStyleBackColor = true;
        rbtExcludePrevClasses.CheckedChanged += OldClassRadioCheckedChanged;
        // 
        // pnlOldClass
        // 
        resources.ApplyResources(pnlOldClass, "pnlOldClass");
        pnlOldClass.BackColor = Color.Transparent;
        pnlOldClass.Controls.Add(chklbxExcludedStudents);
        pnlOldClass.Controls.Add(chklbxPrevClasses);
        pnlOldClass.Controls.Add(rbtPreferPrevClasses);
        pnlOldClass.Controls.Add(rbtExcludePrevClasses);
        pnlOldClass.Name = "pnlOldClass";
        // 
        // chklbxExcludedStudents
        // 
        resources.ApplyResources(chklbxExcludedStudents, "chklbxExcludedStudents");
        chklbxExcludedStudents.CheckOnClick = true;
        chklbxExcludedStudents.FormattingEnabled = true;
        chklbxExcludedStudents.Name = "chklbxExcludedStudents";
        // 
        // chklbxPrevClasses
        // 
        resources.ApplyResources(chklbxPrevClasses, "chklbxPrevClasses");
        chklbxPrevClasses.CheckOnClick = true;
        chklbxPrevClasses.FormattingEnabled = true;
        chklbxPrevClasses.Name = "chklbxPrevClasses";
        // 
        // lblDsName
        // 
        resources.ApplyResources(lblDsName, "lblDsName");
        lblDsName.BackColor = Color.Transparent;
        lblDsName.Name = "lblDsName";
        // 
        // cbxDsName
        // 
        resources.ApplyResources(cbxDsName, "cbxDsName");
        cbxDsName.DropDownStyle = ComboBoxStyle.DropDownList;
        cbxDsName.FormattingEnabled = true;
        cbxDsName.Name = "cbxDsName";
        // 
        // btnAddDsName
        // 
        resources.ApplyResources(btnAddDsName, "btnAddDsName");
        btnAddDsName.Image = ImageResources.ResourceBitmap04();
        btnAddDsName.Name = "btnAddDsName";
        btnAddDsName.UseVisualStyleBackColor = true;
        btnAddDsName.Click += OnAdd_DataSetNameClick;
        // 
        // lblLimit
        // 
        resources.ApplyResources(lblLimit, "lblLimit");
        lblLimit.BackColor = Color.Transparent;
        lblLimit.Name = "lblLimit";
        // 
        // nupLimit
        // 
        resources.ApplyResources(nupLimit, "nupLimit");
        nupLimit.Increment = new decimal(new int[] { 15, 0, 0, 0 });
        nupLimit.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
        nupLimit.Name = "nupLimit";
        // 
        // lblLimitUnit
        // 
        resources.ApplyResources(lblLimitUnit, "lblLimitUnit");
        lblLimitUnit.BackColor = Color.Transparent;
        lblLimitUnit.Name = "lblLimitUnit";
        // 
        // cbxAlwaysInclude
        // 
        resources.ApplyResources(cbxAlwaysInclude, "cbxAlwaysInclude");
        cbxAlwaysInclude.BackColor = Color.Transparent;
        cbxAlwaysInclude.Name = "cbxAlwaysInclude";
        cbxAlwaysInclude.UseVisualStyleBackColor = false;
        // 
        // nupOldClassPrfc
        // 
        resources.ApplyResources(nupOldClassPrfc, "nupOldClassPrfc");
        nupOldClassPrfc.Name = "nupOldClassPrfc";
        nupOldClassPrfc.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // lblOldClassPrfc
        // 
        resources.ApplyResources(lblOldClassPrfc, "lblOldClassPrfc");
        lblOldClassPrfc.BackColor = Color.Transparent;
        lblOldClassPrfc.Name = "lblOldClassPrfc";
        // 
        // ItemEditorForm
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(nupOldClassPrfc);
        Controls.Add(lblOldClassPrfc);
        Controls.Add(cbxAlwaysInclude);
        Controls.Add(lblLimitUnit);
        Controls.Add(nupLimit);
        Controls.Add(lblLimit);
        Controls.Add(btnAddDsName);
        Controls.Add(cbxDsName);
        Controls.Add(lblDsName);
        Controls.Add(cbxOldClass);
        Controls.Add(clrLabel);
        Controls.Add(lblColour);
        Controls.Add(pnlOldClass);
        Controls.Add(rangeSelector);
        Controls.Add(lblTitle);
        Controls.Add(lblId);
        Controls.Add(txtId);
        Controls.Add(txtTitle);
        Name = "ItemEditorForm";
        pnlOldClass.ResumeLayout(false);
        pnlOldClass.PerformLayout();
        ((ISupportInitialize)nupLimit).EndInit();
        ((ISupportInitialize)nupOldClassPrfc).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion
}
