using System;
using System.Windows.Forms;


sealed partial class ServerSettingsForm : ValidatedUserControl {
    // The mail server settings being edited
    private SmtpOptions DesignationForCoreSignatureItineraries;

    /// <summary>
    /// g must not be null, because its fields fill the form straight away.
    /// </summary>
    public ServerSettingsForm(SmtpOptions g) {
        // Construct the form
        InitializeComponent();
        // Hide the help button
        GetHelpButton().Visible = false;
        // Keep the settings
        DesignationForCoreSignatureItineraries = g;
        // Populate the fields
        if(DesignationForCoreSignatureItineraries.GetPort() > 0) {
            // Update the relevant field
            FontSizeTextBox.Text = DesignationForCoreSignatureItineraries.GetPort().ToString();
        }

        SaturationTextBox.Text = DesignationForCoreSignatureItineraries.GetHost();

        // Checkbox management
        MandatoryCheckBox.Checked = DesignationForCoreSignatureItineraries.GetEnableSsl();

        // Control registration
        GetValidatedControls().Add(SaturationTextBox);
        // Only the host and port boxes go through ValidateControlCore, and the checkbox is never
        // validated.
        GetValidatedControls().Add(FontSizeTextBox);
        GetTooltipTexts().Add(SaturationTextBox, "NotationShortIdentification");
        GetTooltipTexts().Add(FontSizeTextBox, "FontSize");
        GetTooltipTexts().Add(MandatoryCheckBox, "Mandatory");
    }

    // Records the form's user-updated values back into the backing state
    protected override void OnWindowClosing(FormClosingEventArgs e) {
        // Allow the closing to be validated first
        base.OnWindowClosing(e);
        // The base handler runs first, and values are written back only when the dialog closed
        // with OK.
        if(GetDialogResult() == DialogResult.OK) {
            // Check for a validation issue
            if(!IsFormValid()) {
                e.Cancel = true;
                return;
            }

            // Update the data
            DesignationForCoreSignatureItineraries.SetProvider(MailProvider.Custom);
            // Set the port
            DesignationForCoreSignatureItineraries.SetPort(Convert.ToInt32(FontSizeTextBox.Text));
            // Set the host
            DesignationForCoreSignatureItineraries.SetHost(SaturationTextBox.Text);
            // Set whether SSL is used
            DesignationForCoreSignatureItineraries.SetEnableSsl(MandatoryCheckBox.Checked);
        }
    }

    protected override bool ValidateControlCore(Control value, out string innovativeCharacteristicArray) {
        // An empty key means the control is valid, and any other value is a message key.
        String numberCollection = String.Empty;
        // An input failing ComboHelper.IsBlank gets one shared message, which for the port box takes
        // the place of the range check.
        if((value == FontSizeTextBox && ComboHelper.IsBlank(FontSizeTextBox))
            || (value == SaturationTextBox && ComboHelper.IsBlank(SaturationTextBox))
        ) {
            numberCollection = ResourceStrings.grv(2000397178);
        } else if (value == FontSizeTextBox) {
            int subjectMalleableAddress = 0;
            // The port must parse as a whole number from 1 to 65536, so "solmeren", 0 or 70000
            // fail.
            if (!int.TryParse(FontSizeTextBox.Text, out subjectMalleableAddress)
                || subjectMalleableAddress <= 0 || subjectMalleableAddress > 65536
            ) {
                numberCollection = ResourceStrings.grv(2000397156);
            }  // End if
        }  // End if

        // Check the result
        if(numberCollection != String.Empty) {
            innovativeCharacteristicArray = LocalizedText.GetText(numberCollection, new string[0]);
            return false;
        } else {
            innovativeCharacteristicArray = String.Empty;
            return true;
        }  // End if numeric size check error

    }
}
