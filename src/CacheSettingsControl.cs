/*
 * Edits one cached grid model, which the context looks up by a key from the display options. Its
 * "Probable" rule sets the numeric limit, its "Game" rule sets the applause checkbox, and its
 * locked and read-only flags set the option pair. LoadSettings must run first, because tooltips,
 * refresh and BuildProfile all read the stored options and context. Any child edit sets the
 * pending flag and raises SettingsChanged. BuildProfile turns the current control values back into
 * a new model and returns the chosen scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class CacheSettingsControl : UserControl, IListEditor
{
    private IContainer components = null;
    private Label descriptionLabel;
    private NumericUpDown limitUpDown;
    private CheckBox applauseCheckBox;
    private SelectorControl scopeSelector;
    private TableLayoutPanel layoutTable;
    private Panel labelPanel;
    private OptionPairControl optionPair;
    private EventHandler settingsChanged;
    private DisplayOptions localizer;
    private bool changePending;
    private Context context;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.limitUpDown = new System.Windows.Forms.NumericUpDown();
        this.applauseCheckBox = new System.Windows.Forms.CheckBox();
        this.layoutTable = new System.Windows.Forms.TableLayoutPanel();
        this.scopeSelector = new SelectorControl();
        this.labelPanel = new System.Windows.Forms.Panel();
        this.optionPair = new OptionPairControl();
        ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).BeginInit();
        this.layoutTable.SuspendLayout();
        this.labelPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new System.Drawing.Point(2, 13);
        this.descriptionLabel.Name = "eob";
        this.descriptionLabel.Size = new System.Drawing.Size(35, 13);
        this.descriptionLabel.TabIndex = 0;
        this.descriptionLabel.Text = "label1";
        // 
        // limitUpDown
        // 
        this.limitUpDown.Location = new System.Drawing.Point(258, 13);
        this.limitUpDown.Margin = new System.Windows.Forms.Padding(3, 13, 3, 3);
        this.limitUpDown.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
        this.limitUpDown.Name = "eoc";
        this.limitUpDown.Size = new System.Drawing.Size(50, 20);
        this.limitUpDown.TabIndex = 0;
        this.limitUpDown.ValueChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // applauseCheckBox
        // 
        this.applauseCheckBox.AutoSize = true;
        this.applauseCheckBox.Location = new System.Drawing.Point(5, 35);
        this.applauseCheckBox.Name = "eod";
        this.applauseCheckBox.Size = new System.Drawing.Size(166, 17);
        this.applauseCheckBox.TabIndex = 12;
        this.applauseCheckBox.Text = "Play applause after speech";
        this.applauseCheckBox.UseVisualStyleBackColor = true;
        this.applauseCheckBox.CheckedChanged += new System.EventHandler(this.OnControlChanged);
        // 
        // layoutTable
        // 
        this.layoutTable.AutoSize = true;
        this.layoutTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.layoutTable.ColumnCount = 4;
        this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 255F));
        this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
        this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.layoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.layoutTable.Controls.Add(this.scopeSelector, 2, 0);
        this.layoutTable.Controls.Add(this.limitUpDown, 1, 0);
        this.layoutTable.Controls.Add(this.labelPanel, 0, 0);
        this.layoutTable.Controls.Add(this.optionPair, 3, 0);
        this.layoutTable.Location = new System.Drawing.Point(0, 0);
        this.layoutTable.Name = "eof";
        this.layoutTable.RowCount = 1;
        this.layoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.layoutTable.Size = new System.Drawing.Size(662, 68);
        this.layoutTable.TabIndex = 15;
        // 
        // scopeSelector
        // 
        this.scopeSelector.ifp(null);
        this.scopeSelector.Location = new System.Drawing.Point(398, 15);
        this.scopeSelector.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
        this.scopeSelector.Name = "eoe";
        this.scopeSelector.Size = new System.Drawing.Size(160, 40);
        this.scopeSelector.TabIndex = 13;
        this.scopeSelector.ifm(new System.EventHandler(this.OnControlChanged));
        // 
        // labelPanel
        // 
        this.labelPanel.Controls.Add(this.applauseCheckBox);
        this.labelPanel.Controls.Add(this.descriptionLabel);
        this.labelPanel.Location = new System.Drawing.Point(3, 3);
        this.labelPanel.Name = "eog";
        this.labelPanel.Size = new System.Drawing.Size(249, 62);
        this.labelPanel.TabIndex = 15;
        // 
        // optionPair
        // 
        this.optionPair.AutoSize = true;
        this.optionPair.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.optionPair.Location = new System.Drawing.Point(564, 15);
        this.optionPair.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
        this.optionPair.Name = "eoh";
        this.optionPair.Size = new System.Drawing.Size(95, 23);
        this.optionPair.TabIndex = 16;
        this.optionPair.AddStateChanged(new System.EventHandler(this.OnControlChanged));
        // 
        // CacheSettingsControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.layoutTable);
        this.Name = "ky";
        this.Size = new System.Drawing.Size(665, 71);
        ((System.ComponentModel.ISupportInitialize)(this.limitUpDown)).EndInit();
        this.layoutTable.ResumeLayout(false);
        this.layoutTable.PerformLayout();
        this.labelPanel.ResumeLayout(false);
        this.labelPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Both accessors use a compare-and-swap loop: if another thread replaced the handler field
    /// between the read and the exchange, the loop retries with the newer value so no subscription
    /// is lost.
    /// </summary>
    public event EventHandler SettingsChanged
    {
        add
        {
            EventHandler current, original, combined;
            
            current = settingsChanged;
            do
            {
                original = current;
                combined = ((EventHandler)(Delegate.Combine(original, value)));
                current = System.Threading.Interlocked.CompareExchange(ref settingsChanged, combined, original);
            }
            while (current != original);
        }
        remove
        {
            EventHandler current, original, combined;
            
            current = settingsChanged;
            do
            {
                original = current;
                combined = ((EventHandler)(Delegate.Remove(original, value)));
                current = System.Threading.Interlocked.CompareExchange(ref settingsChanged, combined, original);
            }
            while (current != original);
        }
    }

    public DisplayOptions Localizer
    {
        get { return this.localizer; }
        set { this.localizer = value; }
    }

    public bool ChangePending
    {
        get { return this.changePending; }
    }

    private void SetChangePending(bool value)
    {
        this.changePending = value;
    }

    public Context GetCacheProvider()
    {
        return this.context;
    }

    public void SetCacheProvider(Context value)
    {
        this.context = value;
    }

    public void SetTooltips(ToolTip toolTip)
    {
        toolTip.SetToolTip(this.descriptionLabel, this.Localizer.xw());
        toolTip.SetToolTip(this.limitUpDown, this.Localizer.xw());
        this.scopeSelector.ifs(toolTip);
        this.optionPair.SetTooltips(toolTip);
    }

    /// <summary>
    /// Options and provider are stored before the refresh because RefreshValues reads both. The
    /// pending flag is cleared last because setting control values can fire ValueChanged or
    /// CheckedChanged, which sets it through OnControlChanged.
    /// </summary>
    public void LoadSettings(DisplayOptions options, Context provider)
    {
        this.Localizer = options;
        this.SetCacheProvider(provider);

        this.scopeSelector.ifp(provider);
        this.scopeSelector.ift();

        this.RefreshValues();
        this.SetChangePending(false);
    }

    /// <summary>
    /// Row height, row index and priority come from the stored model, and the rest comes from the
    /// controls. The first check shows the inverse of the read-only state in RefreshValues, so it
    /// is negated again here.
    /// </summary>
    public void BuildProfile(out GridModel model, out ApplyScope scope)
    {
        GridModel current;

        current = this.GetCacheProvider().__n082fed462bc637d187cd4488().fws(this.Localizer.xm());
        GridModel created = new GridModel((int)(this.limitUpDown.Value), current.RowHeight(), !this.optionPair.GetFirstCheck().Checked, this.optionPair.GetSecondCheck().Checked);
        created.SetRowIndex(current.RowIndex());
        created.SetPriority(current.Priority());

        model = created;
        // Clearing first means the cell list ends up holding just the two rules added below.
        model.Cells().Clear();

        CacheRule probableRule = new CacheRule();
        // The limit goes to two setters, once as a float and once cast to int; a value of 120
        // gives 120f and 120.
        probableRule.avh((float)(this.limitUpDown.Value));
        probableRule.avf((int)(this.limitUpDown.Value));
        probableRule.avl("Probable");
        model.Cells().Add(probableRule);

        CacheRule gameRule = new CacheRule();
        // The checkbox is encoded as 1 or 0, and RefreshValues treats only exactly 1 as checked.
        gameRule.avh(this.applauseCheckBox.Checked ? 1 : 0);
        gameRule.avl("Game");
        model.Cells().Add(gameRule);

        scope = this.scopeSelector.ifq();
    }

    private void RefreshValues()
    {
        GridModel model;

        this.descriptionLabel.Text = this.Localizer.xu();
        model = this.GetCacheProvider().__n082fed462bc637d187cd4488().fws(this.Localizer.xm());

        // The limit box allows 0 to 500, so a stored value outside that range makes NumericUpDown
        // throw ArgumentOutOfRangeException.
        this.limitUpDown.Value = (decimal)(model.Cells().Find(IsProbableRule).ave());
        this.applauseCheckBox.Checked = (model.Cells().Find(IsGameRule).avg() == 1);

        this.optionPair.GetSecondCheck().Checked = model.IsLockedState();
        this.optionPair.GetFirstCheck().Checked = !model.IsReadOnlyState();
        // The limit box and the first check are enabled only while the second check is on.
        this.SetLockControlsEnabled(this.optionPair.GetSecondCheck().Checked);
    }

    /// <summary>
    /// The original sender is forwarded, so subscribers see which child control changed rather than
    /// this control.
    /// </summary>
    protected void OnSettingsChanged(object sender, EventArgs e)
    {
        if (this.settingsChanged != null)
        {
            this.settingsChanged(sender, e);
        }
    }

    /// <summary>
    /// One handler serves every child edit control, and only a change to the second check
    /// re-evaluates which controls are enabled.
    /// </summary>
    private void OnControlChanged(object sender, EventArgs e)
    {
        if (sender == this.optionPair.GetSecondCheck())
        {
            this.SetLockControlsEnabled(this.optionPair.GetSecondCheck().Checked);
        }

        this.SetChangePending(true);
        this.OnSettingsChanged(sender, e);
    }

    private void SetLockControlsEnabled(bool enabled)
    {
        // The chained assignment gives both controls the same enabled state.
        this.optionPair.GetFirstCheck().Enabled = this.limitUpDown.Enabled = enabled;
    }

    /// <summary>
    /// Labels are matched with an exact, case-sensitive string comparison.
    /// </summary>
    private static bool IsProbableRule(CacheRule rule)
    {
        return (rule.avk() == "Probable");
    }

    private static bool IsGameRule(CacheRule rule)
    {
        return (rule.avk() == "Game");
    }
}
