using System;
using System.Windows.Forms;


sealed partial class ExpirationForm : TooltipBaseForm {
    public ExpirationForm() {
        InitializeComponent();
        ProduceTimeForm();
    }

    // Loads the current configuration into the dialog's controls
    private void ProduceTimeForm() {
        // Clamp first so the dialog never shows less than a quarter hour.
        if (GetNavigator().GetTimeout() < 15) {
            GetNavigator().SetTimeout(15);
        }
        // The timeout is in minutes, so 135 gives 2 hours and 15 left over.
        int p4 = (int)(GetNavigator().GetTimeout() / 60.0);
        int reg = GetNavigator().GetTimeout() - p4 * 60;
        // The up-down named Minutes holds hours and the one named Hours holds the leftover
        // minutes, matching OnBeforeLoad.
        MinutesArithmeticNumericUpDown.Value = (decimal)p4;
        HoursArithmeticNumericUpDown.Value = (decimal)reg;
        PresentationControl.SetRange(GetNavigator().GetWorkingHours());
    }

    // Reports a problem with the values entered in the dialog
    public override Boolean TryGetError(out String queryString) {
        queryString = null;
        // Check for a warning
        if(WarningLabel.Visible == true) {
            // Show the warning to the user
            queryString = WarningLabel.Text;
        } else if (!PresentationControl.IsSpanValid()) {
            // The selected range is not valid
            queryString = FormatDetail(ResourceStrings.grv(2000315407), new string[0]);
        }

        // No message means no error.
        return String.IsNullOrEmpty(queryString);
    }

    // Writes the dialog's values back to the options
    public override void OnBeforeLoad() {
        // Set the time scale
        GetNavigator().SetTimeout(
            Convert.ToInt32(MinutesArithmeticNumericUpDown.Value * 60 + HoursArithmeticNumericUpDown.Value)
        );
        // Check for under-scale - ensure it's at least a quarter of an hour (15 minutes).
        if (GetNavigator().GetTimeout() < 15) {
            // Zero on both up-downs would store 0, so 15 is stored instead.
            GetNavigator().SetTimeout(15);
        }

        // Only take a valid range
        if (PresentationControl.IsSpanValid()) {
            // Set the working hours
            GetNavigator().SetWorkingHours(PresentationControl.GetRange());
        }

        // Refresh the main window
        MainForm.GetInstance().RefreshTotals();
    }

    // Rescales and redraws the panel
    public override void OnAfterSave() {
        BasePanel.Scale(new System.Drawing.SizeF(1.0F, 1.0F));
        // Invalidate
        BasePanel.Invalidate(true);

        // Return
        return;
    }

    // Event handlers
    private void DurationChanged(object sender, EventArgs e) {
        // A visible warning makes TryGetError fail, which enforces the 15-minute minimum.
        WarningLabel.Visible =
            ((decimal)MinutesArithmeticNumericUpDown.Value) * 60 + (decimal)HoursArithmeticNumericUpDown.Value < 15
        ;
    }
}
