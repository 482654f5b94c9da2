/*
 * Shows a settings panel for the roster load and keeps it in step with a SessionOptions object.
 * LoadSettings copies a SessionOptions into the controls. Every editing control's change event
 * goes to HandleChange, which builds a new SessionOptions with ToSettings and passes it to each
 * handler added through AddChangedHandler. LoadSettings assigns control values, and those
 * assignments raise the same change events, so handlers that are already registered can be called
 * while a load is in progress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// User editable settings for the roster load
/// </summary>
internal sealed class SettingsPanel2 : TextFormatPanel
{
    /// <summary>
    /// Multicast delegate of change listeners. It is null until the first handler is added and
    /// becomes null again when the last one is removed.
    /// </summary>
    private RecordChangedHandler m_onChange;

    private IContainer components;
    private GroupBox m_groupBox;
    private CheckBox m_cbWeeklyHours;
    private Label m_lblTop;
    private CheckBox m_cbHeader;
    private TextBox m_tbOutput;
    private TextBox m_tbTop;
    private Label m_lblOutput;
    private CheckBox m_cbLog;
    private CheckBox m_cbCleanOutput;
    private CheckBox m_cbNames;
    private Label m_lblSkipDays;
    private NumericUpDown m_numUdSkipDays;
    private CheckBox m_cbSkipDays;
    private CheckBox m_multiplierFlag;
    private NumericUpDown m_numUdMultiplier;
    private Label m_lblMultiplier;
    private ComboBox m_cbShiftTypes;
    private Label m_lblShiftType;
    private CheckBox m_cbAmPm;

    public SettingsPanel2()
    {
        InitializeComponent();
        HiddenLayout.Place(this);

        var first = new ComboItem();
        first.SetValue( ResourceStrings.Get( 2000305771 ) );
        first.SetLabel( FormatLabel( ResourceStrings.Get( 2000317160 ), new string[0] ) );

        var second = new ComboItem();
        second.SetValue( ResourceStrings.Get( 2000301792 ) );
        second.SetLabel( FormatLabel( ResourceStrings.Get( 2000316954 ), new string[0] ) );

        // The item order sets the index mapping that LoadSettings relies on: index 0 is the first
        // item and index 1 is the second.
        ComboHelper.Fill<ComboItem>( m_cbShiftTypes, new[] { first, second }, o => o.GetLabel(), null, false );

        // This handler runs alongside the HandleChange handler wired in InitializeComponent, so
        // toggling the box both enables the number field and notifies listeners.
        m_cbSkipDays.CheckedChanged += ( a, e ) => m_numUdSkipDays.Enabled = m_cbSkipDays.Checked;
    }

    /// <summary>
    /// We notify if anything here changes
    /// </summary>
    public void AddChangedHandler(RecordChangedHandler a)
    {
        m_onChange += a;
    }

    public void RemoveChangedHandler(RecordChangedHandler a)
    {
        m_onChange -= a;
    }

    /// <summary>
    /// Update the UI from the settings
    /// </summary>
    public void LoadSettings(SessionOptions s)
    {
        m_tbOutput.Text = s.GetTitle();
        m_tbTop.Text = s.GetDescription();

        m_cbHeader.Checked = s.GetEnabled();
        m_cbWeeklyHours.Checked = s.GetVisible();
        m_cbNames.Checked = s.GetSelected();
        m_cbCleanOutput.Checked = s.GetLocked();
        m_cbLog.Checked = s.GetHidden();

        // A positive priority means the option is on. For example, a priority of 3 gives a checked
        // box showing 3. A priority of 0 gives an unchecked, disabled box that shows 7, and
        // ToSettings writes 0 back for it.
        m_cbSkipDays.Checked = s.GetPriority() > 0;
        m_numUdSkipDays.Value = s.GetPriority() > 0 ? s.GetPriority() : 7;
        m_numUdSkipDays.Enabled = m_cbSkipDays.Checked;

        m_cbAmPm.Checked = s.GetExpanded();
        
        m_multiplierFlag.Checked = s.GetDirty();
        // NumericUpDown throws ArgumentOutOfRangeException for a value below its Minimum of 4, so
        // such values are raised to the Minimum.
        m_numUdMultiplier.Value = Math.Max( m_numUdMultiplier.Minimum, s.GetPosition() );

        // Only a label equal to the second item's value selects index 1. Any other label,
        // including null, falls back to the first item.
        m_cbShiftTypes.SelectedIndex = s.GetLabel() == ResourceStrings.Get( 2000301792 ) ? 1 : 0;
    }

    public void ApplyToolTips( ToolTip tips )
    {
        tips.SetToolTip( m_tbOutput, FormatValue( ResourceStrings.Get( 2000316932 ), new string[0] ) );
        tips.SetToolTip( m_tbTop, FormatValue( ResourceStrings.Get( 2000316982 ), new string[0] ) );
        tips.SetToolTip( m_cbHeader, FormatValue( ResourceStrings.Get( 2000316960 ), new string[0] ) );
        tips.SetToolTip( m_cbWeeklyHours, FormatValue( ResourceStrings.Get( 2000317010 ), new string[0] ) );
        tips.SetToolTip( m_cbCleanOutput, FormatValue( ResourceStrings.Get( 2000317020 ), new string[0] ) );
        tips.SetToolTip( m_cbLog, FormatValue( ResourceStrings.Get( 2000317006 ), new string[0] ) );
        tips.SetToolTip( m_cbNames, FormatValue( ResourceStrings.Get( 2000317048 ), new string[0] ) );
        tips.SetToolTip( m_cbSkipDays, FormatValue( ResourceStrings.Get( 2000317034 ), new string[0] ) );
        tips.SetToolTip( m_multiplierFlag, FormatValue( ResourceStrings.Get( 2000316820 ), new string[0] ) );
        tips.SetToolTip( m_numUdMultiplier, FormatValue( ResourceStrings.Get( 2000316806 ), new string[0] ) );
        tips.SetToolTip( m_cbShiftTypes, FormatValue( ResourceStrings.Get( 2000316848 ), new string[0] ) );
    }

    /// <summary>
    /// Pull the settings from our UI components
    /// </summary>
    private SessionOptions ToSettings()
    {
        var r = new SessionOptions();

        r.SetTitle( m_tbOutput.Text );
        r.SetDescription( m_tbTop.Text );

        r.SetEnabled( m_cbHeader.Checked );
        r.SetVisible( m_cbWeeklyHours.Checked );
        r.SetSelected( m_cbNames.Checked );
        r.SetLocked( m_cbCleanOutput.Checked );
        r.SetHidden( m_cbLog.Checked );

        // The number is saved only while the box is checked, and 0 is written otherwise, which
        // matches the test in LoadSettings.
        r.SetPriority( m_cbSkipDays.Checked ? (int)m_numUdSkipDays.Value : 0 );

        r.SetExpanded( m_cbAmPm.Checked );

        r.SetDirty( m_multiplierFlag.Checked );
        r.SetPosition( (int)m_numUdMultiplier.Value );

        r.SetLabel( ComboHelper.GetSelectedItem<ComboItem>( m_cbShiftTypes ).GetValue() );

        return r;
    }

    /// <summary>
    /// Any control that gets changed should call this to make sure
    /// our handlers know that our state has changed
    /// </summary>
    private void HandleChange( object sender, EventArgs e )
    {
        // With no handlers registered the delegate is null, so the settings are not built at all.
        if( m_onChange != null )
        {
            // Each notification receives a new SessionOptions object read from the current control
            // state.
            m_onChange( ToSettings() );
        }
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing && components != null )
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    /// <summary>
    /// Builds and lays out the child controls and wires their change events to HandleChange.
    /// BeginInit and EndInit bracket each NumericUpDown so that its Minimum and Value are applied
    /// together. The multiplier starts at its minimum of 4 and the skip-days field at its minimum
    /// of 1.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager( typeof( SettingsPanel2 ) );
        m_groupBox = new GroupBox();
        m_cbAmPm = new CheckBox();
        m_cbShiftTypes = new ComboBox();
        m_lblShiftType = new Label();
        m_numUdMultiplier = new NumericUpDown();
        m_lblMultiplier = new Label();
        m_multiplierFlag = new CheckBox();
        m_lblSkipDays = new Label();
        m_numUdSkipDays = new NumericUpDown();
        m_cbSkipDays = new CheckBox();
        m_cbNames = new CheckBox();
        m_cbCleanOutput = new CheckBox();
        m_cbLog = new CheckBox();
        m_cbWeeklyHours = new CheckBox();
        m_lblTop = new Label();
        m_cbHeader = new CheckBox();
        m_tbOutput = new TextBox();
        m_tbTop = new TextBox();
        m_lblOutput = new Label();
        m_groupBox.SuspendLayout();
        ((ISupportInitialize)m_numUdMultiplier).BeginInit();
        ((ISupportInitialize)m_numUdSkipDays).BeginInit();
        this.SuspendLayout();
        //
        // m_groupBox
        //
        m_groupBox.Controls.Add( m_cbAmPm );
        m_groupBox.Controls.Add( m_cbShiftTypes );
        m_groupBox.Controls.Add( m_lblShiftType );
        m_groupBox.Controls.Add( m_numUdMultiplier );
        m_groupBox.Controls.Add( m_lblMultiplier );
        m_groupBox.Controls.Add( m_multiplierFlag );
        m_groupBox.Controls.Add( m_lblSkipDays );
        m_groupBox.Controls.Add( m_numUdSkipDays );
        m_groupBox.Controls.Add( m_cbSkipDays );
        m_groupBox.Controls.Add( m_cbNames );
        m_groupBox.Controls.Add( m_cbCleanOutput );
        m_groupBox.Controls.Add( m_cbLog );
        m_groupBox.Controls.Add( m_cbWeeklyHours );
        m_groupBox.Controls.Add( m_lblTop );
        m_groupBox.Controls.Add( m_cbHeader );
        m_groupBox.Controls.Add( m_tbOutput );
        m_groupBox.Controls.Add( m_tbTop );
        m_groupBox.Controls.Add( m_lblOutput );
        resources.ApplyResources( m_groupBox, ResourceStrings.Get( 2000318713 ) );
        m_groupBox.Name = ResourceStrings.Get( 2000318713 );
        m_groupBox.TabStop = false;
        //
        // m_cbAmPm
        //
        resources.ApplyResources( m_cbAmPm, ResourceStrings.Get( 2000316834 ) );
        m_cbAmPm.Name = ResourceStrings.Get( 2000316834 );
        m_cbAmPm.UseVisualStyleBackColor = true;
        m_cbAmPm.CheckedChanged += HandleChange;
        //
        // m_cbShiftTypes
        //
        m_cbShiftTypes.DropDownStyle = ComboBoxStyle.DropDownList;
        m_cbShiftTypes.FormattingEnabled = true;
        resources.ApplyResources( m_cbShiftTypes, ResourceStrings.Get( 2000316892 ) );
        m_cbShiftTypes.Name = ResourceStrings.Get( 2000316892 );
        m_cbShiftTypes.SelectedValueChanged += HandleChange;
        //
        // m_lblShiftType
        //
        resources.ApplyResources( m_lblShiftType, ResourceStrings.Get( 2000322495 ) );
        m_lblShiftType.Name = ResourceStrings.Get( 2000322495 );
        //
        // m_numUdMultiplier
        //
        resources.ApplyResources( m_numUdMultiplier, ResourceStrings.Get( 2000316921 ) );
        m_numUdMultiplier.Minimum = new decimal( new int[] { 4, 0, 0, 0 } );
        m_numUdMultiplier.Name = ResourceStrings.Get( 2000316921 );
        m_numUdMultiplier.Value = new decimal( new int[] { 4, 0, 0, 0 } );
        m_numUdMultiplier.ValueChanged += HandleChange;
        //
        // m_lblMultiplier
        //
        resources.ApplyResources( m_lblMultiplier, ResourceStrings.Get( 2000322068 ) );
        m_lblMultiplier.BackColor = Color.Transparent;
        m_lblMultiplier.Name = ResourceStrings.Get( 2000322068 );
        //
        // m_multiplierFlag
        //
        resources.ApplyResources( m_multiplierFlag, ResourceStrings.Get( 2000316689 ) );
        m_multiplierFlag.Name = ResourceStrings.Get( 2000316689 );
        m_multiplierFlag.UseVisualStyleBackColor = true;
        m_multiplierFlag.CheckedChanged += HandleChange;
        //
        // m_lblSkipDays
        //
        resources.ApplyResources( m_lblSkipDays, ResourceStrings.Get( 2000292410 ) );
        m_lblSkipDays.BackColor = Color.Transparent;
        m_lblSkipDays.Name = ResourceStrings.Get( 2000292410 );
        //
        // m_numUdSkipDays
        //
        resources.ApplyResources( m_numUdSkipDays, ResourceStrings.Get( 2000316683 ) );
        m_numUdSkipDays.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
        m_numUdSkipDays.Name = ResourceStrings.Get( 2000316683 );
        m_numUdSkipDays.Value = new decimal( new int[] { 1, 0, 0, 0 } );
        m_numUdSkipDays.ValueChanged += HandleChange;
        //
        // m_cbSkipDays
        //
        resources.ApplyResources( m_cbSkipDays, ResourceStrings.Get( 2000316718 ) );
        m_cbSkipDays.Name = ResourceStrings.Get( 2000316718 );
        m_cbSkipDays.UseVisualStyleBackColor = true;
        m_cbSkipDays.CheckedChanged += HandleChange;
        //
        // m_cbNames
        //
        resources.ApplyResources( m_cbNames, ResourceStrings.Get( 2000316765 ) );
        m_cbNames.Name = ResourceStrings.Get( 2000316765 );
        m_cbNames.UseVisualStyleBackColor = true;
        m_cbNames.CheckedChanged += HandleChange;
        //
        // m_cbCleanOutput
        //
        resources.ApplyResources( m_cbCleanOutput, ResourceStrings.Get( 2000316795 ) );
        m_cbCleanOutput.Name = ResourceStrings.Get( 2000316795 );
        m_cbCleanOutput.UseVisualStyleBackColor = true;
        m_cbCleanOutput.CheckedChanged += HandleChange;
        //
        // m_cbLog
        //
        resources.ApplyResources( m_cbLog, ResourceStrings.Get( 2000316562 ) );
        m_cbLog.Name = ResourceStrings.Get( 2000316562 );
        m_cbLog.UseVisualStyleBackColor = true;
        m_cbLog.CheckedChanged += HandleChange;
        //
        // m_cbWeeklyHours
        //
        resources.ApplyResources( m_cbWeeklyHours, ResourceStrings.Get( 2000316558 ) );
        m_cbWeeklyHours.Name = ResourceStrings.Get( 2000316558 );
        m_cbWeeklyHours.UseVisualStyleBackColor = true;
        m_cbWeeklyHours.CheckedChanged += HandleChange;
        //
        // m_lblTop
        //
        resources.ApplyResources( m_lblTop, ResourceStrings.Get( 2000292361 ) );
        m_lblTop.BackColor = Color.Transparent;
        m_lblTop.Name = ResourceStrings.Get( 2000292361 );
        //
        // m_cbHeader
        //
        resources.ApplyResources( m_cbHeader, ResourceStrings.Get( 2000316583 ) );
        m_cbHeader.Name = ResourceStrings.Get( 2000316583 );
        m_cbHeader.UseVisualStyleBackColor = true;
        m_cbHeader.CheckedChanged += HandleChange;
        //
        // m_tbOutput
        //
        resources.ApplyResources( m_tbOutput, ResourceStrings.Get( 2000316610 ) );
        m_tbOutput.Name = ResourceStrings.Get( 2000316610 );
        m_tbOutput.TextChanged += HandleChange;
        //
        // m_tbTop
        //
        resources.ApplyResources( m_tbTop, ResourceStrings.Get( 2000316666 ) );
        m_tbTop.Name = ResourceStrings.Get( 2000316666 );
        m_tbTop.TextChanged += HandleChange;
        //
        // m_lblOutput
        //
        resources.ApplyResources( m_lblOutput, ResourceStrings.Get( 2000322553 ) );
        m_lblOutput.BackColor = Color.Transparent;
        m_lblOutput.Name = ResourceStrings.Get( 2000322553 );
        //
        // SettingsPanel2
        //
        resources.ApplyResources( this, ResourceStrings.Get( 2000292391 ) );
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add( m_groupBox );
        this.MinimumSize = new Size( 0, 330 );
        this.Name = ResourceStrings.Get( 2000316434 );
        m_groupBox.ResumeLayout( false );
        m_groupBox.PerformLayout();
        ((ISupportInitialize)m_numUdMultiplier).EndInit();
        ((ISupportInitialize)m_numUdSkipDays).EndInit();
        this.ResumeLayout( false );
    }

    // INTERNAL CLASSES

    private sealed class ComboItem
    {
        /// <summary>
        /// The value is what gets stored as the settings label, and the label is the text shown in
        /// the combo box.
        /// </summary>
        private string m_value;
        private string m_label;

        public string GetValue()
        {
            return m_value;
        }

        public void SetValue( string value )
        {
            m_value = value;
        }

        public string GetLabel()
        {
            return m_label;
        }

        public void SetLabel( string label )
        {
            m_label = label;
        }
    }
}
