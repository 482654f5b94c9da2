/*
 * Edits the general settings held in Settings.Default: 12- or 24-hour time, the hour-minutes
 * separator, the currency symbol, day-month or month-day dates, and the interface language. The
 * constructor fills the language list and copies the stored settings into the controls.
 * OnBeforeLoad writes the control states back into the settings and then refreshes the main
 * window's roster types, selection filter, preview and totals. It stores a new language only when
 * the selection differs from the current culture. OnBeforeSave reloads the controls from the
 * settings, and TryGetError rejects a blank currency symbol.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

    internal sealed class SettingsPage : TooltipBaseForm
    {
        private System.ComponentModel.IContainer componentContainer;
        private GroupBox gbHourSeparator;
        private RadioButton rbHour24;
        private RadioButton rbHour12;
        private TextBox txtHourMinutesSeparator;
        private Label lblHourMinutesSeparator;
        private TextBox txtCurrencySymbol;
        private Label lblCurrencySymbol;
        private Panel pnlGeneralSettings;
        private GroupBox gbCurrency;
        private GroupBox gbDates;
        private RadioButton rbDateDMY;
        private RadioButton rbDateMDY;
        private ComboBox cmbLanguage;
        private Label lblLanguage;

        /// <summary>
        /// The language list holds the cultures es, en and cy, each shown by its capitalized
        /// NativeName. The preselected item is the culture equal to AppConfig.GetUiCulture(), or
        /// the first entry, es, when none matches.
        /// </summary>
        public SettingsPage() : base(false)
        {
            // The controls must exist before the combo box is filled and LoadSettingsInControls
            // sets the radio buttons and text boxes.
            InitializeComponents();

            //Get the supported cultures 'es, en, cy'.
            var supportedLanguages = new[] { "es", "en", "cy" }
                .Select(s => new CultureInfo(s)).ToList();

            //Get the default culture based on the interface culture.
            var defaultCulture = supportedLanguages.FirstOrDefault(x => x.Equals(AppConfig.GetUiCulture()))
                ?? supportedLanguages.ElementAt(0);

            //Load the supported cultures in the combo box and select the default culture.
            ComboHelper.LoadComboBox<CultureInfo>(cmbLanguage, supportedLanguages, (t) => StringExtensions.Capitalize(t.NativeName), defaultCulture, false);
            //Load the settings values for this control.
            LoadSettingsInControls();
        }

        /// <summary>
        /// Copies the control states into Settings.Default before asking the main window to reload
        /// types, reapply the selection filter and refresh totals, so those calls run after the new
        /// currency symbol and formats are stored.
        /// </summary>
        public override void OnBeforeLoad()
        {
            // The 12-hour choice is not stored on its own. It is only the complement of rbHour24,
            // and LoadSettingsInControls restores it that way.
            SOLMERENRoster.Properties.Settings.Default.Use24HTime = rbHour24.Checked;
            // A non-empty separator is stored with a leading colon. For example, typing 'h' stores
            // ':h', which LoadSettingsInControls strips back to 'h' with Substring(1). An empty
            // box stores an empty string.
            SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator = txtHourMinutesSeparator.Text != string.Empty ?
                ":" + txtHourMinutesSeparator.Text : string.Empty;
            // The symbol is stored as typed, without trimming. TryGetError rejects only a symbol
            // that is blank after trimming.
            SOLMERENRoster.Properties.Settings.Default.CurrencySymbol = txtCurrencySymbol.Text;
            // UseAmericanDate takes rbDateMDY's state, and LoadSettingsInControls reads it back
            // into rbDateMDY, so the pair round-trips unchanged.
            SOLMERENRoster.Properties.Settings.Default.UseAmericanDate = rbDateMDY.Checked;

            //Reload the program's types when the currency symbol is changed.
            MainForm.GetInstance().GetRosterView().LoadTypesFromSettings();
            //Update the current selection.
            if (MainForm.GetInstance().GetSelection() != null)
                MainForm.GetInstance().GetSelection().ApplyFilter();
            //Close the preview.
            PreviewManager.ClosePreview();
            //Refresh the totals.
            MainForm.GetInstance().RefreshTotals();

            //If the interface has changed, save the new language.
            var newInstallCulture = ComboHelper.GetSelectedValue<CultureInfo>(cmbLanguage);
            // The language setting is written only when the selected culture differs from
            // AppConfig.GetCurrentCulture(). For example, with en current, selecting cy stores
            // 'cy', while keeping en leaves Language untouched.
            if (!newInstallCulture.Equals(AppConfig.GetCurrentCulture()))
                SOLMERENRoster.Properties.Settings.Default.Language = newInstallCulture.Name;
        }

        public override void OnBeforeSave()
        {
            // Refills the controls from Settings.Default, so whatever the settings hold at this
            // point replaces what is shown.
            LoadSettingsInControls();
        }

        public override bool TryGetError(out string errorMessage)
        {
            // Trimming first lets a symbol made only of spaces fall into the error branch, while
            // '€' or ' $ ' clear the message.
            if (!StringExtensions.IsBlank(txtCurrencySymbol.Text.Trim()))
                errorMessage = string.Empty;
            else
                errorMessage = LocalizedText.GetText("settingsCurrencySymbolNumberErr", new string[0]);

            // Returns true when no error was found, meaning the currency symbol is acceptable and
            // errorMessage is empty.
            return StringExtensions.IsBlank(errorMessage);
        }

        /// <summary>
        /// Each radio pair is assigned as complements, so exactly one of rbHour24/rbHour12 and one
        /// of rbDateMDY/rbDateDMY ends up checked, whatever their previous state.
        /// </summary>
        private void LoadSettingsInControls()
        {
            rbHour24.Checked = SOLMERENRoster.Properties.Settings.Default.Use24HTime;
            rbHour12.Checked = !rbHour24.Checked;
            rbDateMDY.Checked = SOLMERENRoster.Properties.Settings.Default.UseAmericanDate;
            rbDateDMY.Checked = !rbDateMDY.Checked;

            // When the stored separator is empty, the text box keeps its current text instead of
            // being cleared. Otherwise the leading character is dropped, so ':h' shows 'h'.
            if (SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator != string.Empty)
                txtHourMinutesSeparator.Text = SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator.Substring(1);
            txtCurrencySymbol.Text = SOLMERENRoster.Properties.Settings.Default.CurrencySymbol;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // componentContainer is disposed only on an explicit dispose, and base.Dispose runs in
            // both cases.
            if (disposing & componentContainer != null)
            {
                componentContainer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponents()
        {
            // Builds the controls from this class's resources. Text, placement and tool tips come
            // from keys named after each control, such as 'rbHour24.ToolTip'.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsPage));
            this.gbHourSeparator = new System.Windows.Forms.GroupBox();
            this.txtHourMinutesSeparator = new System.Windows.Forms.TextBox();
            this.lblHourMinutesSeparator = new System.Windows.Forms.Label();
            this.rbHour12 = new System.Windows.Forms.RadioButton();
            this.rbHour24 = new System.Windows.Forms.RadioButton();
            this.txtCurrencySymbol = new System.Windows.Forms.TextBox();
            this.lblCurrencySymbol = new System.Windows.Forms.Label();
            this.pnlGeneralSettings = new System.Windows.Forms.Panel();
            this.lblLanguageNote = new System.Windows.Forms.Label();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.gbDates = new System.Windows.Forms.GroupBox();
            this.rbDateDMY = new System.Windows.Forms.RadioButton();
            this.rbDateMDY = new System.Windows.Forms.RadioButton();
            this.gbCurrency = new System.Windows.Forms.GroupBox();
            // Layout is suspended on every container before children are added and resumed at the
            // end, so each container lays out once instead of on every Add.
            this.gbHourSeparator.SuspendLayout();
            this.pnlGeneralSettings.SuspendLayout();
            this.gbDates.SuspendLayout();
            this.gbCurrency.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbHourSeparator
            // 
            resources.ApplyResources(this.gbHourSeparator, "gbHourSeparator");
            // The hour format radios share gbHourSeparator with the separator box and its label,
            // so rbHour12 and rbHour24 behave as one radio group.
            this.gbHourSeparator.Controls.Add(this.txtHourMinutesSeparator);
            this.gbHourSeparator.Controls.Add(this.lblHourMinutesSeparator);
            this.gbHourSeparator.Controls.Add(this.rbHour12);
            this.gbHourSeparator.Controls.Add(this.rbHour24);
            this.gbHourSeparator.Name = "gbHourSeparator";
            this.gbHourSeparator.TabStop = false;
            // Every control gets its tool tip through toolTip, which this class uses but does not
            // declare, so it comes from TooltipBaseForm.
            this.toolTip.SetToolTip(this.gbHourSeparator, resources.GetString("gbHourSeparator.ToolTip"));
            // 
            // txtHourMinutesSeparator
            // 
            resources.ApplyResources(this.txtHourMinutesSeparator, "txtHourMinutesSeparator");
            this.txtHourMinutesSeparator.Name = "txtHourMinutesSeparator";
            this.toolTip.SetToolTip(this.txtHourMinutesSeparator, resources.GetString("txtHourMinutesSeparator.ToolTip"));
            // 
            // lblHourMinutesSeparator
            // 
            resources.ApplyResources(this.lblHourMinutesSeparator, "lblHourMinutesSeparator");
            this.lblHourMinutesSeparator.Name = "lblHourMinutesSeparator";
            this.toolTip.SetToolTip(this.lblHourMinutesSeparator, resources.GetString("lblHourMinutesSeparator.ToolTip"));
            // 
            // rbHour12
            // 
            resources.ApplyResources(this.rbHour12, "rbHour12");
            this.rbHour12.Name = "rbHour12";
            this.rbHour12.TabStop = true;
            this.toolTip.SetToolTip(this.rbHour12, resources.GetString("rbHour12.ToolTip"));
            this.rbHour12.UseVisualStyleBackColor = true;
            // 
            // rbHour24
            // 
            resources.ApplyResources(this.rbHour24, "rbHour24");
            this.rbHour24.Name = "rbHour24";
            this.rbHour24.TabStop = true;
            this.toolTip.SetToolTip(this.rbHour24, resources.GetString("rbHour24.ToolTip"));
            this.rbHour24.UseVisualStyleBackColor = true;
            // 
            // txtCurrencySymbol
            // 
            resources.ApplyResources(this.txtCurrencySymbol, "txtCurrencySymbol");
            this.txtCurrencySymbol.Name = "txtCurrencySymbol";
            this.toolTip.SetToolTip(this.txtCurrencySymbol, resources.GetString("txtCurrencySymbol.ToolTip"));
            // 
            // lblCurrencySymbol
            // 
            resources.ApplyResources(this.lblCurrencySymbol, "lblCurrencySymbol");
            this.lblCurrencySymbol.Name = "lblCurrencySymbol";
            this.toolTip.SetToolTip(this.lblCurrencySymbol, resources.GetString("lblCurrencySymbol.ToolTip"));
            // 
            // pnlGeneralSettings
            // 
            resources.ApplyResources(this.pnlGeneralSettings, "pnlGeneralSettings");
            // The language controls and the three group boxes all sit on pnlGeneralSettings, which
            // is the only control added to the page itself.
            this.pnlGeneralSettings.Controls.Add(this.lblLanguageNote);
            this.pnlGeneralSettings.Controls.Add(this.cmbLanguage);
            this.pnlGeneralSettings.Controls.Add(this.lblLanguage);
            this.pnlGeneralSettings.Controls.Add(this.gbDates);
            this.pnlGeneralSettings.Controls.Add(this.gbCurrency);
            this.pnlGeneralSettings.Controls.Add(this.gbHourSeparator);
            this.pnlGeneralSettings.Name = "pnlGeneralSettings";
            this.toolTip.SetToolTip(this.pnlGeneralSettings, resources.GetString("pnlGeneralSettings.ToolTip"));
            // 
            // lblLanguageNote
            // 
            resources.ApplyResources(this.lblLanguageNote, "lblLanguageNote");
            this.lblLanguageNote.Name = "lblLanguageNote";
            this.toolTip.SetToolTip(this.lblLanguageNote, resources.GetString("lblLanguageNote.ToolTip"));
            // 
            // cmbLanguage
            // 
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            // DropDownList stops free typing, so the selection can only be one of the cultures
            // loaded in the constructor.
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.Name = "cmbLanguage";
            this.toolTip.SetToolTip(this.cmbLanguage, resources.GetString("cmbLanguage.ToolTip"));
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            this.toolTip.SetToolTip(this.lblLanguage, resources.GetString("lblLanguage.ToolTip"));
            // 
            // gbDates
            // 
            resources.ApplyResources(this.gbDates, "gbDates");
            // rbDateDMY and rbDateMDY share gbDates, which makes them a radio group separate from
            // the hour format pair.
            this.gbDates.Controls.Add(this.rbDateDMY);
            this.gbDates.Controls.Add(this.rbDateMDY);
            this.gbDates.Name = "gbDates";
            this.gbDates.TabStop = false;
            this.toolTip.SetToolTip(this.gbDates, resources.GetString("gbDates.ToolTip"));
            // 
            // rbDateDMY
            // 
            resources.ApplyResources(this.rbDateDMY, "rbDateDMY");
            this.rbDateDMY.Name = "rbDateDMY";
            this.rbDateDMY.TabStop = true;
            this.toolTip.SetToolTip(this.rbDateDMY, resources.GetString("rbDateDMY.ToolTip"));
            this.rbDateDMY.UseVisualStyleBackColor = true;
            // 
            // rbDateMDY
            // 
            resources.ApplyResources(this.rbDateMDY, "rbDateMDY");
            this.rbDateMDY.Name = "rbDateMDY";
            this.rbDateMDY.TabStop = true;
            this.toolTip.SetToolTip(this.rbDateMDY, resources.GetString("rbDateMDY.ToolTip"));
            this.rbDateMDY.UseVisualStyleBackColor = true;
            // 
            // gbCurrency
            // 
            resources.ApplyResources(this.gbCurrency, "gbCurrency");
            this.gbCurrency.Controls.Add(this.txtCurrencySymbol);
            this.gbCurrency.Controls.Add(this.lblCurrencySymbol);
            this.gbCurrency.Name = "gbCurrency";
            this.gbCurrency.TabStop = false;
            this.toolTip.SetToolTip(this.gbCurrency, resources.GetString("gbCurrency.ToolTip"));
            // 
            // SettingsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGeneralSettings);
            this.Name = "SettingsGeneral";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.gbHourSeparator.ResumeLayout(false);
            this.gbHourSeparator.PerformLayout();
            this.pnlGeneralSettings.ResumeLayout(false);
            this.pnlGeneralSettings.PerformLayout();
            this.gbDates.ResumeLayout(false);
            this.gbDates.PerformLayout();
            this.gbCurrency.ResumeLayout(false);
            this.gbCurrency.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// lblLanguageNote is created and placed on pnlGeneralSettings in InitializeComponents, and
        /// no other member of the class reads or changes it.
        /// </summary>
        private Label lblLanguageNote;
    }
