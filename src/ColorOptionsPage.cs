/*
 * A settings page that edits a navigator's three colors and six numeric or range values. The
 * constructor copies the navigator's values into the controls while `loading` is true, so the
 * ValueChanged events this raises do not set `changed`. Color picks are written to the navigator
 * at once, and StoreOriginalColors snapshots the colors. OnAfterLoad puts that snapshot back.
 * OnBeforeLoad first retakes the snapshot, then writes the numeric values, and refreshes groups
 * that hold shifts only when `changed` is set.
 */
using System;
using System.Linq;

internal sealed class ColorOptionsPage : TooltipBaseForm {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblPixels;
    private System.Windows.Forms.Label btnRosteredBackground;
    private System.Windows.Forms.Label btnUnrosteredBackground;
    private System.Windows.Forms.Label lblRosteredBackground;
    private System.Windows.Forms.NumericUpDown numInterval;
    private System.Windows.Forms.Label lblMs;
    private System.Windows.Forms.Label lblUnrosteredBackground;
    private System.Windows.Forms.NumericUpDown numSpeed;
    private System.Windows.Forms.GroupBox gbOptions;
    private System.Windows.Forms.Label lblFontSize;
    private System.Windows.Forms.NumericUpDown numFontSize;
    private System.Windows.Forms.Label lblInterval;
    private System.Windows.Forms.Label lblAnimationSpeed;
    private System.Windows.Forms.Label lblColors;
    private System.Windows.Forms.GroupBox gbZoom;
    private System.Windows.Forms.Label trkZoom;
    private System.Windows.Forms.NumericUpDown numZoom;
    private System.Windows.Forms.Label lblPercentages;
    private DateRangeSelector dtInterval;
    private System.Windows.Forms.Panel panMain;
    private System.Windows.Forms.Label lblPageBreaks;
    private System.Windows.Forms.NumericUpDown numPageBreaks;
    private System.Windows.Forms.Label lblHLC;
    private System.Windows.Forms.Label btnLookAndFeel;
    private System.Windows.Forms.Label lblPresentation;

    /// <summary>
    /// Snapshot of the navigator colors taken by StoreOriginalColors; OnAfterLoad writes these back
    /// over any color chosen since.
    /// </summary>
    private System.Drawing.Color originalPrimaryColor;

    private System.Drawing.Color originalSecondaryColor;

    private System.Drawing.Color originalAccentColor;

    /// <summary>
    /// `loading` stays true until the constructor finishes, which masks Setting_Changed;
    /// OnBeforeLoad clears `changed` once it has pushed a refresh.
    /// </summary>
    private bool loading = true, changed;

    public ColorOptionsPage() : base(true) {
        InitializeComponent();
        LoadSettings();
        dtInterval.SetSelectionMode(PickerMode.FreeText);
        // The 180-minute minimum is set only after LoadSettings has filled the range; the designer
        // set this minimum to 0.
        dtInterval.SetMinSpanMinutes(180);
        loading = false;
        // Set last, so it overrides any height applied from resources in InitializeComponent.
        Height = 390;
    }

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: sets spinner bounds (numZoom 10–50, numPageBreaks 1–4, numSpeed 50–1500,
    /// numInterval 50–900, numFontSize from 10). It wires every spinner except numZoom, plus
    /// dtInterval, to Setting_Changed, and the three bordered labels to ColorLabel_Click.
    /// </summary>
    private void InitializeComponent() {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorOptionsPage));
        gbZoom = new System.Windows.Forms.GroupBox();
        trkZoom = new System.Windows.Forms.Label();
        numZoom = new System.Windows.Forms.NumericUpDown();
        lblPercentages = new System.Windows.Forms.Label();
        gbOptions = new System.Windows.Forms.GroupBox();
        lblPageBreaks = new System.Windows.Forms.Label();
        numPageBreaks = new System.Windows.Forms.NumericUpDown();
        lblHLC = new System.Windows.Forms.Label();
        dtInterval = new DateRangeSelector();
        lblInterval = new System.Windows.Forms.Label();
        lblAnimationSpeed = new System.Windows.Forms.Label();
        lblColors = new System.Windows.Forms.Label();
        lblFontSize = new System.Windows.Forms.Label();
        numFontSize = new System.Windows.Forms.NumericUpDown();
        btnRosteredBackground = new System.Windows.Forms.Label();
        lblRosteredBackground = new System.Windows.Forms.Label();
        lblUnrosteredBackground = new System.Windows.Forms.Label();
        btnUnrosteredBackground = new System.Windows.Forms.Label();
        numSpeed = new System.Windows.Forms.NumericUpDown();
        lblPixels = new System.Windows.Forms.Label();
        numInterval = new System.Windows.Forms.NumericUpDown();
        lblMs = new System.Windows.Forms.Label();
        panMain = new System.Windows.Forms.Panel();
        btnLookAndFeel = new System.Windows.Forms.Label();
        lblPresentation = new System.Windows.Forms.Label();
        this.gbZoom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numZoom)).BeginInit();
        this.gbOptions.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numPageBreaks)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
        this.panMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbZoom
        // 
        this.gbZoom.Controls.Add(this.trkZoom);
        this.gbZoom.Controls.Add(this.numZoom);
        this.gbZoom.Controls.Add(this.lblPercentages);
        resources.ApplyResources(this.gbZoom, "gbZoom");
        this.gbZoom.Name = "gbZoom";
        this.gbZoom.TabStop = false;
        // 
        // trkZoom
        // 
        resources.ApplyResources(this.trkZoom, "trkZoom");
        this.trkZoom.BackColor = System.Drawing.Color.Transparent;
        this.trkZoom.Name = "trkZoom";
        // 
        // numZoom
        // 
        resources.ApplyResources(this.numZoom, "numZoom");
        this.numZoom.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numZoom.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
        this.numZoom.Name = "numZoom";
        this.toolTip.SetToolTip(this.numZoom, resources.GetString("numZoom.ToolTip"));
        this.numZoom.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
        // 
        // lblPercentages
        // 
        resources.ApplyResources(this.lblPercentages, "lblPercentages");
        this.lblPercentages.BackColor = System.Drawing.Color.Transparent;
        this.lblPercentages.Name = "lblPercentages";
        // 
        // gbOptions
        // 
        this.gbOptions.Controls.Add(this.lblPageBreaks);
        this.gbOptions.Controls.Add(this.numPageBreaks);
        this.gbOptions.Controls.Add(this.lblHLC);
        this.gbOptions.Controls.Add(this.dtInterval);
        this.gbOptions.Controls.Add(this.lblInterval);
        this.gbOptions.Controls.Add(this.lblAnimationSpeed);
        this.gbOptions.Controls.Add(this.lblColors);
        this.gbOptions.Controls.Add(this.lblFontSize);
        this.gbOptions.Controls.Add(this.numFontSize);
        this.gbOptions.Controls.Add(this.btnRosteredBackground);
        this.gbOptions.Controls.Add(this.lblRosteredBackground);
        this.gbOptions.Controls.Add(this.lblUnrosteredBackground);
        this.gbOptions.Controls.Add(this.btnUnrosteredBackground);
        this.gbOptions.Controls.Add(this.numSpeed);
        this.gbOptions.Controls.Add(this.lblPixels);
        this.gbOptions.Controls.Add(this.numInterval);
        this.gbOptions.Controls.Add(this.lblMs);
        resources.ApplyResources(this.gbOptions, "gbOptions");
        this.gbOptions.Name = "gbOptions";
        this.gbOptions.TabStop = false;
        // 
        // lblPageBreaks
        // 
        resources.ApplyResources(this.lblPageBreaks, "lblPageBreaks");
        this.lblPageBreaks.BackColor = System.Drawing.Color.Transparent;
        this.lblPageBreaks.Name = "lblPageBreaks";
        // 
        // numPageBreaks
        // 
        resources.ApplyResources(this.numPageBreaks, "numPageBreaks");
        this.numPageBreaks.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
        this.numPageBreaks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.numPageBreaks.Name = "numPageBreaks";
        this.toolTip.SetToolTip(this.numPageBreaks, resources.GetString("numPageBreaks.ToolTip"));
        this.numPageBreaks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.numPageBreaks.ValueChanged += new System.EventHandler(this.Setting_Changed);
        // 
        // lblHLC
        // 
        resources.ApplyResources(this.lblHLC, "lblHLC");
        this.lblHLC.BackColor = System.Drawing.Color.Transparent;
        this.lblHLC.Name = "lblHLC";
        // 
        // dtInterval
        // 
        this.dtInterval.SetEditable(false);
        this.dtInterval.SetSelectionMode(PickerMode.FreeText);
        resources.ApplyResources(this.dtInterval, "dtInterval");
        this.dtInterval.SetMinSpanMinutes(0);
        this.dtInterval.Name = "dtInterval";
        this.dtInterval.SetSelectedDate(new System.DateTime(0));
        this.dtInterval.AddRangeChanged(new System.EventHandler(this.Setting_Changed));
        // 
        // lblInterval
        // 
        resources.ApplyResources(this.lblInterval, "lblInterval");
        this.lblInterval.BackColor = System.Drawing.Color.Transparent;
        this.lblInterval.Name = "lblInterval";
        // 
        // lblAnimationSpeed
        // 
        resources.ApplyResources(this.lblAnimationSpeed, "lblAnimationSpeed");
        this.lblAnimationSpeed.BackColor = System.Drawing.Color.Transparent;
        this.lblAnimationSpeed.Name = "lblAnimationSpeed";
        // 
        // lblColors
        // 
        resources.ApplyResources(this.lblColors, "lblColors");
        this.lblColors.BackColor = System.Drawing.Color.Transparent;
        this.lblColors.Name = "lblColors";
        // 
        // lblFontSize
        // 
        resources.ApplyResources(this.lblFontSize, "lblFontSize");
        this.lblFontSize.BackColor = System.Drawing.Color.Transparent;
        this.lblFontSize.Name = "lblFontSize";
        // 
        // numFontSize
        // 
        resources.ApplyResources(this.numFontSize, "numFontSize");
        this.numFontSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
        this.numFontSize.Name = "numFontSize";
        this.toolTip.SetToolTip(this.numFontSize, resources.GetString("numFontSize.ToolTip"));
        this.numFontSize.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
        this.numFontSize.ValueChanged += new System.EventHandler(this.Setting_Changed);
        // 
        // btnRosteredBackground
        // 
        this.btnRosteredBackground.BackColor = System.Drawing.Color.Transparent;
        this.btnRosteredBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.btnRosteredBackground, "btnRosteredBackground");
        this.btnRosteredBackground.Name = "btnRosteredBackground";
        this.toolTip.SetToolTip(this.btnRosteredBackground, resources.GetString("btnRosteredBackground.ToolTip"));
        this.btnRosteredBackground.Click += new System.EventHandler(this.ColorLabel_Click);
        // 
        // lblRosteredBackground
        // 
        resources.ApplyResources(this.lblRosteredBackground, "lblRosteredBackground");
        this.lblRosteredBackground.BackColor = System.Drawing.Color.Transparent;
        this.lblRosteredBackground.Name = "lblRosteredBackground";
        // 
        // lblUnrosteredBackground
        // 
        resources.ApplyResources(this.lblUnrosteredBackground, "lblUnrosteredBackground");
        this.lblUnrosteredBackground.BackColor = System.Drawing.Color.Transparent;
        this.lblUnrosteredBackground.Name = "lblUnrosteredBackground";
        // 
        // btnUnrosteredBackground
        // 
        this.btnUnrosteredBackground.BackColor = System.Drawing.Color.Transparent;
        this.btnUnrosteredBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.btnUnrosteredBackground, "btnUnrosteredBackground");
        this.btnUnrosteredBackground.Name = "btnUnrosteredBackground";
        this.toolTip.SetToolTip(this.btnUnrosteredBackground, resources.GetString("btnUnrosteredBackground.ToolTip"));
        this.btnUnrosteredBackground.Click += new System.EventHandler(this.ColorLabel_Click);
        // 
        // numSpeed
        // 
        resources.ApplyResources(this.numSpeed, "numSpeed");
        this.numSpeed.Maximum = new decimal(new int[] {
            1500,
            0,
            0,
            0});
        this.numSpeed.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numSpeed.Name = "numSpeed";
        this.toolTip.SetToolTip(this.numSpeed, resources.GetString("numSpeed.ToolTip"));
        this.numSpeed.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numSpeed.ValueChanged += new System.EventHandler(this.Setting_Changed);
        // 
        // lblPixels
        // 
        resources.ApplyResources(this.lblPixels, "lblPixels");
        this.lblPixels.BackColor = System.Drawing.Color.Transparent;
        this.lblPixels.Name = "lblPixels";
        // 
        // numInterval
        // 
        resources.ApplyResources(this.numInterval, "numInterval");
        this.numInterval.Maximum = new decimal(new int[] {
            900,
            0,
            0,
            0});
        this.numInterval.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numInterval.Name = "numInterval";
        this.toolTip.SetToolTip(this.numInterval, resources.GetString("numInterval.ToolTip"));
        this.numInterval.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
        this.numInterval.ValueChanged += new System.EventHandler(this.Setting_Changed);
        // 
        // lblMs
        // 
        resources.ApplyResources(this.lblMs, "lblMs");
        this.lblMs.BackColor = System.Drawing.Color.Transparent;
        this.lblMs.Name = "lblMs";
        // 
        // panMain
        // 
        resources.ApplyResources(this.panMain, "panMain");
        this.panMain.Controls.Add(this.btnLookAndFeel);
        this.panMain.Controls.Add(this.gbOptions);
        this.panMain.Controls.Add(this.lblPresentation);
        this.panMain.Controls.Add(this.gbZoom);
        this.panMain.Name = "panMain";
        // 
        // btnLookAndFeel
        // 
        this.btnLookAndFeel.BackColor = System.Drawing.Color.Transparent;
        this.btnLookAndFeel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.btnLookAndFeel, "btnLookAndFeel");
        this.btnLookAndFeel.Name = "btnLookAndFeel";
        this.toolTip.SetToolTip(this.btnLookAndFeel, resources.GetString("btnLookAndFeel.ToolTip"));
        this.btnLookAndFeel.Click += new System.EventHandler(this.ColorLabel_Click);
        // 
        // lblPresentation
        // 
        resources.ApplyResources(this.lblPresentation, "lblPresentation");
        this.lblPresentation.BackColor = System.Drawing.Color.Transparent;
        this.lblPresentation.Name = "lblPresentation";
        // 
        // Presentation
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panMain);
        this.Name = "Presentation";
        this.gbZoom.ResumeLayout(false);
        this.gbZoom.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numZoom)).EndInit();
        this.gbOptions.ResumeLayout(false);
        this.gbOptions.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numPageBreaks)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numFontSize)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numSpeed)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
        this.panMain.ResumeLayout(false);
        this.panMain.PerformLayout();
        this.ResumeLayout(false);
    }

    private void StoreOriginalColors() {
        originalPrimaryColor = GetNavigator().GetPrimaryColor();
        originalSecondaryColor = GetNavigator().GetSecondaryColor();
        originalAccentColor = GetNavigator().GetAccentColor();
    }

    private void LoadSettings() {
        {
            btnUnrosteredBackground.BackColor = GetNavigator().GetPrimaryColor();
            btnRosteredBackground.BackColor = GetNavigator().GetSecondaryColor();
            btnLookAndFeel.BackColor = GetNavigator().GetAccentColor();
            // Assigning a Value outside a spinner's Minimum–Maximum throws
            // ArgumentOutOfRangeException, so navigator values must fit the ranges set in
            // InitializeComponent; for example, a GetMaxItems of 60 fails against numZoom's
            // maximum of 50.
            numInterval.Value = GetNavigator().GetRowHeight();
            numSpeed.Value = GetNavigator().GetHeaderHeight();
            numFontSize.Value = GetNavigator().GetPixelsPerHour();
            numZoom.Value = GetNavigator().GetMaxItems();
            dtInterval.SetRange(GetNavigator().GetReportHours());
            numPageBreaks.Value = GetNavigator().GetGapSize();
            // Runs after the color labels are filled, so the snapshot matches what the labels
            // show.
            StoreOriginalColors();
        }
    }

    public override void OnAfterLoad() {
        GetNavigator().SetPrimaryColor(originalPrimaryColor);
        GetNavigator().SetSecondaryColor(originalSecondaryColor);
        GetNavigator().SetAccentColor(originalAccentColor);
        // The redraw is skipped when there is no selection.
        if (MainForm.GetInstance().GetSelection() != null) {
            MainForm.GetInstance().GetRosterView().Redraw();
        }
    }

    public override void OnBeforeLoad() {
        // Taken first, so a later OnAfterLoad restores the colors now in effect rather than older
        // ones.
        StoreOriginalColors();
        GetNavigator().SetRowHeight((int)numInterval.Value);
        GetNavigator().SetHeaderHeight((int)numSpeed.Value);
        GetNavigator().SetPixelsPerHour((int)numFontSize.Value);
        GetNavigator().SetMaxItems((int)numZoom.Value);
        GetNavigator().SetReportHours(dtInterval.GetRange());
        GetNavigator().SetGapSize((int)numPageBreaks.Value);
        // Neither a color pick nor numZoom sets `changed`, so changing only those triggers no
        // group refresh.
        if (changed) {
            if (MainForm.GetInstance().GetSelection() != null) {
                foreach (RosterGroup group in GetPresenter().GetGroups().Where(IsGroupWithShifts)) {
                    MainForm.GetInstance().GetRosterView().RefreshGroup(group);
                }

                // Runs once, after every group with shifts has been refreshed.
                MainForm.GetInstance().GetSelection().Recalculate(true);
            }

            changed = false;
        }
    }

    public override bool TryGetError(out string error) {
        // When the span is valid, error is empty and the method returns true; otherwise error
        // holds a formatted message and it returns false.
        error = (dtInterval.IsSpanValid()) ? string.Empty : FormatDetail("Invalid value.", new string[0]);
        return dtInterval.IsSpanValid();
    }

    public override void OnAfterSave() {
        // A 1×1 factor keeps all sizes; Invalidate(true) repaints the panel and its children.
        panMain.Scale(new System.Drawing.SizeF(1, 1));
        panMain.Invalidate(true);
    }

    private void ColorLabel_Click(object sender, EventArgs e) {
        // The dialog opens with the stored custom colors and saves them back on OK, so custom
        // swatches persist from one pick to the next.
        using (var dialog = new System.Windows.Forms.ColorDialog { CustomColors = SettingsManager.GetCustomColours() }) {
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                SettingsManager.SetCustomColours(dialog.CustomColors);
                // Every sender wired here is a Label, so the cast below holds and the clicked
                // swatch takes the chosen color.
                if (sender == btnUnrosteredBackground) {
                    GetNavigator().SetPrimaryColor(dialog.Color);
                    MainForm.GetInstance().GetRosterView().Redraw();
                } else if (sender == btnRosteredBackground) {
                    GetNavigator().SetSecondaryColor(dialog.Color);
                    MainForm.GetInstance().GetRosterView().Redraw();
                } else if (sender == btnLookAndFeel) {
                    // The accent color is set without a roster redraw.
                    GetNavigator().SetAccentColor(dialog.Color);
                }

                (sender as System.Windows.Forms.Label).BackColor = dialog.Color;
            }
        }
    }

    private void Setting_Changed(object sender, EventArgs e) {
        if (!loading) {
            changed = true;
        }
    }

    /// <summary>
    /// Filter used by OnBeforeLoad's refresh loop.
    /// </summary>
    private static bool IsGroupWithShifts(RosterGroup group) => group.HasShifts();
}
