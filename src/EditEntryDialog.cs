/*
 * Edits or adds a day's roster entry in a host dialog, picking a category, a count, a note and
 * optionally a different day or every day in the same group. When the host closes with OK,
 * OnHostClosing calls Save, which turns the inputs into RosterEditCommand objects run through the
 * shared ChangeLog and raises the saved event after each one. A false result from Save cancels the
 * close so the user can correct the choice. The category list is rebuilt by FillCategories at
 * startup and after a person is added through the add button.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

sealed class EditEntryDialog : ValidatingUserControl
{
    /// <summary>
    /// Null when adding a new entry; otherwise the entry being edited, whose owner category stays
    /// selectable.
    /// </summary>
    RecordState record;
    DayRecord day;
    ChangeLog changeLog;
    EventHandler saved;

    public EditEntryDialog(RecordState record, DayRecord day, ChangeLog changeLog)
    {
        InitializeComponent();
        // Clearing the accept button keeps the Enter key from triggering a default button on the
        // host form.
        GetHostForm().AcceptButton = null;
        this.record = record;
        this.day = day;

        ControlExtensions.BindComboBoxItemsWithSelector<DayRecord>(dayComboBox, this.day.GetGroup().GetDays(), d => d.GetDisplayDate(), this.day, false);

        if (this.record != null)
        {
            SetHostText(Strings.Get(607452647));
            countUpDown.Value = this.record.GetCount();
            noteTextBox.Text = this.record.GetLabel();
        }

        // OK starts disabled; OnInputChanged and OnDaySelected enable it once any category exists,
        // and FillCategories may disable it again.
        GetOkButton().Enabled = false;
        GetHelpButton().Visible = false;
        FillCategories();
        this.changeLog = changeLog;
        copyToAllCheckBox.Visible = false;

        GetHelpStrings().Add(categoryComboBox, Strings.Get(607514350));
        GetHelpStrings().Add(countUpDown, Strings.Get(607510808));
        GetHelpStrings().Add(noteTextBox, Strings.Get(607508907));
        GetHelpStrings().Add(copyToAllCheckBox, Strings.Get(607508901));
        GetHelpStrings().Add(addButton, Strings.Get(607508951));
    }

    public void AddSaved(EventHandler handler)
    {
        saved += handler;
    }

    public void RemoveSaved(EventHandler handler)
    {
        saved -= handler;
    }

    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);

        // Saving runs only for an OK result, and a failed Save keeps the host open.
        if (GetDialogResult() == DialogResult.OK)
        {
            e.Cancel = !Save();
        }
    }

    bool Save()
    {
        Category2 category = categoryComboBox.SelectedItem as Category2;

        StringBuilder existing = new StringBuilder();
        bool hasExisting = false;

        // In copy-to-all mode, days that already have this category are only reported; the save
        // goes ahead for the remaining days and still returns true.
        if (copyToAllCheckBox.Checked)
        {
            DayRecord[] days = day.GetGroup().GetDays();

            // check for existing records
            for (int i = 0; i < days.Length; i++)
            {
                DayRecord other = days[i];

                if (other.HasLineItemFor(category))
                {
                    hasExisting = true;
                    existing.Append(other.FormatDateWith(DateFormat.Short)).Append(Strings.Get(607457159));
                }
            }

            if (hasExisting)
            {
                // Each date is followed by a separator, so two characters are removed to drop the
                // one after the last date.
                existing.Remove(existing.Length - 2, 2);
                MessageDialogs.ShowFormattedWarning(Strings.Get(607510808), new string[] { existing.ToString() });
            }

            foreach (DayRecord target in day.GetGroup().GetDays())
            {
                if (!target.HasLineItemFor(category))
                {
                    RosterEditCommand command = new RosterEditCommand(category, (int)countUpDown.Value, noteTextBox.Text.Trim(), target, null, record);
                    changeLog.Execute(command);

                    // Raised once per day that gets a new entry, so listeners may run several
                    // times in one save.
                    OnSaved(new EventArgs());
                }
            }
        }
        else
        {
            // ignore selection of the current day
            DayRecord target = ControlExtensions.GetSelectedValue<DayRecord>(dayComboBox);
            // Choosing the current day counts as no move, so the command receives null as its
            // second day.
            target = target == day ? null : target;

            // check for existing records
            if (target != null && target.HasLineItemFor(category))
            {
                MessageDialogs.ShowFormattedWarning(Strings.Get(607510808), new string[] { target.FormatDateWith(DateFormat.Short) });
                // Returning false makes OnHostClosing cancel the close.
                return false;
            }

            RosterEditCommand command = new RosterEditCommand(category, (int)countUpDown.Value, noteTextBox.Text.Trim(), day, target, record);
            changeLog.Execute(command);

            OnSaved(new EventArgs());
        }

        return true;
    }

    void OnInputChanged(object sender, EventArgs e)
    {
        bool hasCategories = categoryComboBox.Items.Count > 0;

        GetOkButton().Enabled = hasCategories;
    }

    void FillCategories()
    {
        categoryComboBox.BeginUpdate();
        categoryComboBox.Items.Clear();

        foreach (Category2 category in GetSession().GetCategories())
        {
            // A category already used on this day is hidden, except the edited record's own owner,
            // which must stay listed so it can be reselected.
            if (!day.HasLineItemFor(category) || (record != null && record.GetOwner() == category))
            {
                categoryComboBox.Items.Add(category);
            }
        }

        categoryComboBox.EndUpdate();

        // With no usable category, OK stays disabled and the host header shows a message;
        // otherwise ResetHost clears it.
        if (categoryComboBox.Items.Count == 0)
        {
            GetOkButton().Enabled = false;
            SetHostHeader(Strings.Get(607452161));
        }
        else
        {
            ResetHost();

            if (record != null)
            {
                categoryComboBox.SelectedItem = record.GetOwner();
            }
            else
            {
                // For a new entry the first listed category is selected by default.
                categoryComboBox.SelectedIndex = 0;
            }
        }
    }

    protected void OnSaved(EventArgs e)
    {
        // Skipped when no handler was added through AddSaved.
        if (saved != null)
        {
            saved(this, e);
        }
    }

    void OnDaySelected(object sender, EventArgs e)
    {
        GetOkButton().Enabled = categoryComboBox.Items.Count > 0;
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.TextBox noteTextBox;
    private System.Windows.Forms.Label dayLabel;
    private System.Windows.Forms.Label countLabel;
    private System.Windows.Forms.Label noteLabel;
    private System.Windows.Forms.Label categoryLabel;
    private System.Windows.Forms.ComboBox categoryComboBox;
    private System.Windows.Forms.NumericUpDown countUpDown;
    private System.Windows.Forms.CheckBox copyToAllCheckBox;
    private System.Windows.Forms.Button addButton;
    private System.Windows.Forms.ComboBox dayComboBox;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The count box is capped at 500 and Save casts its value to int; the add button refills the
    /// category list only when its dialog returns OK.
    /// </summary>
    private void InitializeComponent()
    {
        this.noteTextBox = new System.Windows.Forms.TextBox();
        this.dayLabel = new System.Windows.Forms.Label();
        this.countLabel = new System.Windows.Forms.Label();
        this.noteLabel = new System.Windows.Forms.Label();
        this.categoryLabel = new System.Windows.Forms.Label();
        this.categoryComboBox = new System.Windows.Forms.ComboBox();
        this.countUpDown = new System.Windows.Forms.NumericUpDown();
        this.copyToAllCheckBox = new System.Windows.Forms.CheckBox();
        this.addButton = new System.Windows.Forms.Button();
        this.dayComboBox = new System.Windows.Forms.ComboBox();
        ((System.ComponentModel.ISupportInitialize)(this.countUpDown)).BeginInit();
        this.SuspendLayout();
        this.noteTextBox.Location = new System.Drawing.Point(24, 143);
        this.noteTextBox.MaxLength = 200;
        this.noteTextBox.Multiline = true;
        this.noteTextBox.Name = Strings.Get(607452265);
        this.noteTextBox.Size = new System.Drawing.Size(319, 105);
        this.noteTextBox.TabIndex = 3;
        this.noteTextBox.TextChanged += new System.EventHandler(this.OnInputChanged);
        this.dayLabel.AutoSize = true;
        this.dayLabel.BackColor = System.Drawing.Color.Transparent;
        this.dayLabel.Location = new System.Drawing.Point(21, 16);
        this.dayLabel.Name = Strings.Get(607476523);
        this.dayLabel.Size = new System.Drawing.Size(30, 13);
        this.dayLabel.TabIndex = 6;
        this.dayLabel.Text = Strings.Get(607515176);
        this.countLabel.AutoSize = true;
        this.countLabel.BackColor = System.Drawing.Color.Transparent;
        this.countLabel.Location = new System.Drawing.Point(21, 82);
        this.countLabel.Name = Strings.Get(607474566);
        this.countLabel.Size = new System.Drawing.Size(83, 13);
        this.countLabel.TabIndex = 7;
        this.countLabel.Text = Strings.Get(607452305);
        this.noteLabel.AutoSize = true;
        this.noteLabel.BackColor = System.Drawing.Color.Transparent;
        this.noteLabel.Location = new System.Drawing.Point(21, 115);
        this.noteLabel.Name = Strings.Get(607476556);
        this.noteLabel.Size = new System.Drawing.Size(51, 13);
        this.noteLabel.TabIndex = 8;
        this.noteLabel.Text = Strings.Get(607496854);
        this.categoryLabel.AutoSize = true;
        this.categoryLabel.BackColor = System.Drawing.Color.Transparent;
        this.categoryLabel.Location = new System.Drawing.Point(21, 49);
        this.categoryLabel.Name = Strings.Get(607475229);
        this.categoryLabel.Size = new System.Drawing.Size(73, 13);
        this.categoryLabel.TabIndex = 9;
        this.categoryLabel.Text = Strings.Get(607452293);
        this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.categoryComboBox.FormattingEnabled = true;
        this.categoryComboBox.Location = new System.Drawing.Point(202, 46);
        this.categoryComboBox.Name = Strings.Get(607452330);
        this.categoryComboBox.Size = new System.Drawing.Size(121, 21);
        this.categoryComboBox.TabIndex = 1;
        this.countUpDown.Location = new System.Drawing.Point(162, 80);
        this.countUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
        this.countUpDown.Name = Strings.Get(607452380);
        this.countUpDown.Size = new System.Drawing.Size(53, 20);
        this.countUpDown.TabIndex = 2;
        this.countUpDown.ValueChanged += new System.EventHandler(this.OnInputChanged);
        this.copyToAllCheckBox.AutoSize = true;
        this.copyToAllCheckBox.BackColor = System.Drawing.Color.Transparent;
        this.copyToAllCheckBox.Location = new System.Drawing.Point(24, 257);
        this.copyToAllCheckBox.Name = Strings.Get(607452364);
        this.copyToAllCheckBox.Size = new System.Drawing.Size(178, 17);
        this.copyToAllCheckBox.TabIndex = 4;
        this.copyToAllCheckBox.Text = Strings.Get(607452406);
        this.copyToAllCheckBox.UseVisualStyleBackColor = false;
        this.addButton.Image = Resources2.LoadBitmap05();
        this.addButton.Location = new System.Drawing.Point(162, 44);
        this.addButton.Name = Strings.Get(607452943);
        this.addButton.Size = new System.Drawing.Size(34, 23);
        this.addButton.TabIndex = 0;
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += new System.EventHandler(delegate(object sender, EventArgs e)
            {
                PersonEditDialog dialog = new PersonEditDialog();
                try
                {
                    if (dialog.ShowHostDialog() == DialogResult.OK)
                    {
                        FillCategories();
                    }
                }
                finally
                {
                    ((IDisposable)dialog).Dispose();
                }
            });
        this.dayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.dayComboBox.FormattingEnabled = true;
        this.dayComboBox.Location = new System.Drawing.Point(162, 13);
        this.dayComboBox.Name = Strings.Get(607452979);
        this.dayComboBox.Size = new System.Drawing.Size(161, 21);
        this.dayComboBox.TabIndex = 10;
        this.dayComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDaySelected);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dayComboBox);
        this.Controls.Add(this.addButton);
        this.Controls.Add(this.copyToAllCheckBox);
        this.Controls.Add(this.countUpDown);
        this.Controls.Add(this.categoryComboBox);
        this.Controls.Add(this.categoryLabel);
        this.Controls.Add(this.noteLabel);
        this.Controls.Add(this.countLabel);
        this.Controls.Add(this.dayLabel);
        this.Controls.Add(this.noteTextBox);
        this.Name = Strings.Get(607452973);
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(361, 277);
        ((System.ComponentModel.ISupportInitialize)(this.countUpDown)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
