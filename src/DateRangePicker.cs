/*
 * Provides a user control for choosing a preset date range from a combo box, with two date pickers
 * for the custom range. Callers fill the combo with LoadPresets, subscribe through
 * AddValueChanged, and read back the chosen range kind and dates. A change of preset or of either
 * date raises the one shared valueChanged delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>The ranges a DateRangePicker offers; Custom is the range between its two dates.</summary>
internal enum BookingStatus
{
    All,
    InPeriod,
    NotEnded,
    Future,
    Past,
    Custom
}

/// <summary>
/// Picks a date range: a list of preset ranges, and two dates shown for the custom range. (Version
/// B called this control DateRangeFilterControl.)
/// </summary>
sealed class DateRangePicker : UserControl
{
    /// <summary>
    /// Subscribed only through AddValueChanged and RemoveValueChanged. It is null while nobody is
    /// subscribed, which RaiseValueChanged checks.
    /// </summary>
    private EventHandler valueChanged;
    private IContainer components;
    DateTimePicker dateFrom;
    Label label1;
    DateTimePicker dateTo;
    Label label2;
    ComboBox pointTypesCombo;

    public DateRangePicker()
    {
        InitializeComponent();
        ApplyShortDateFormat();
    }

    public void AddValueChanged( EventHandler c )
    {
        this.valueChanged += c;
    }
    public void RemoveValueChanged(EventHandler c)
    {
        this.valueChanged -= c;
    }
    public void LoadPresets(Dictionary<BookingStatus, string> dict)
    {
        
        this.pointTypesCombo.Items.Clear();
        foreach (KeyValuePair<BookingStatus, string> kvp in dict)
        {
            SelectableItem<BookingStatus> item = new SelectableItem<BookingStatus>();
            item.SetValue(kvp.Key);
            item.Description = kvp.Value;
            this.pointTypesCombo.Items.Add(item);
        }
        // Clear leaves the index at -1, so selecting index 0 fires SelectedIndexChanged.
        // DateTypeChanged then sets picker visibility and raises valueChanged. An empty dict
        // leaves no items, and this assignment throws ArgumentOutOfRangeException.
        this.pointTypesCombo.SelectedIndex = 0;
    }
    public int GetSelectedIndex()
    {
        return pointTypesCombo.SelectedIndex;
    }
    public void SetSelectedIndex( int i )
    {
        this.pointTypesCombo.SelectedIndex = i;
    }
    public BookingStatus GetSelectedKind()
    {
        // Call this after LoadPresets, because the result comes from the selected SelectableItem
        // and there is none to read without a selection.
        return ( pointTypesCombo.SelectedItem as SelectableItem<BookingStatus> ).GetValue();
    }
    public DateTime GetStartDate()
    {
        // Date drops the time of day, so a picker set to 14:30 returns the same day at midnight.
        return dateFrom.Value.Date;
    }
    public DateTime GetEndDate()
    {
        return dateTo.Value.Date;
    }
    public void SetStartDate(DateTime value)
    {
        dateFrom.Value = value;
    }
    public void SetEndDate(DateTime value)
    {
        dateTo.Value = value;
    }
    public void SetRangeLabelVisible(bool value)
    {
        label1.Visible = value;
    }
    /// <summary>
    /// Shows both dates in the short date format of the current settings.
    /// </summary>
    public void ApplyShortDateFormat()
    {
        this.dateFrom.CustomFormat = DateTimeExtensions.GetDateFormat(DateFormat.Short);
        this.dateTo.CustomFormat = this.dateFrom.CustomFormat;
    }

    /// <summary>
    /// Pickers and the "And" label are shown only for the custom range; every range change raises
    /// valueChanged.
    /// </summary>
    private void DateTypeChanged(object o, EventArgs e)
    {
        BookingStatus c = (pointTypesCombo.SelectedItem as SelectableItem<BookingStatus>).GetValue();
        bool v = c == BookingStatus.Custom;
        this.dateFrom.Visible = v;
        this.dateTo.Visible = v;
        this.label2.Visible = v;
        this.RaiseValueChanged();
    }
    /// <summary>
    /// Both pickers share this handler, so a change to either end of the range raises valueChanged,
    /// including a change made through SetStartDate or SetEndDate while the pickers are hidden.
    /// </summary>
    private void DateTimePicker_ValueChanged( object sender, EventArgs e )
    {
        this.RaiseValueChanged();
    }
    private void RaiseValueChanged()
    {
        if (this.valueChanged != null)
        {
            this.valueChanged( this, EventArgs.Empty );
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        this.dateTo = new DateTimePicker();
        this.label2 = new Label();
        this.dateFrom = new DateTimePicker();
        this.label1 = new Label();
        this.pointTypesCombo = new ComboBox();
        this.SuspendLayout();
        this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dateTo.Location = new Point( 384, 2);
        this.dateTo.Name = "dateTo";
        this.dateTo.Size = new Size( 85, 20);
        this.dateTo.TabIndex = 10;
        this.dateTo.Visible = false;
        this.dateTo.ValueChanged += new System.EventHandler( this.DateTimePicker_ValueChanged );
        this.label2.AutoSize = true;
        this.label2.BackColor = Color.Transparent;
        this.label2.Location = new Point( 353, 6);
        this.label2.Name = "label2";
        this.label2.Size = new Size( 25, 13);
        this.label2.TabIndex = 9;
        this.label2.Text = "And";
        this.label2.Visible = false;
        this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        this.dateFrom.Location = new Point( 262, 3);
        this.dateFrom.MinDate = new DateTime( 2008, 1, 1, 0, 0, 0, 0);
        this.dateFrom.Name = "dateFrom";
        this.dateFrom.Size = new Size(85, 20);
        this.dateFrom.TabIndex = 8;
        this.dateFrom.Visible = false;
        this.dateFrom.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
        this.label1.AutoSize = true;
        this.label1.BackColor = Color.Transparent;
        this.label1.Location = new Point( 6, 6);
        this.label1.Name = "label1";
        this.label1.Size = new Size( 41, 13);
        this.label1.TabIndex = 7;
        this.label1.Text = "Format";
        this.pointTypesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.pointTypesCombo.FormattingEnabled = true;
        this.pointTypesCombo.Location = new Point( 53, 3);
        this.pointTypesCombo.Name = "pointTypesCombo";
        this.pointTypesCombo.Size = new Size( 203, 21);
        this.pointTypesCombo.TabIndex = 6;
        this.pointTypesCombo.SelectedIndexChanged += new System.EventHandler( this.DateTypeChanged );
        this.AutoScaleDimensions = new SizeF( 6F, 13F );
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add( this.dateTo );
        this.Controls.Add( this.label2 );
        this.Controls.Add( this.dateFrom );
        this.Controls.Add( this.label1 );
        this.Controls.Add( this.pointTypesCombo );
        this.Name = "PointTypeControl";
        this.Size = new Size( 503, 27 );
        this.ResumeLayout( false );
        this.PerformLayout();

    }
}
