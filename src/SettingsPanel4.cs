/*
 * Edits the time, date and currency display settings. LoadSettings copies the stored values into
 * the controls, ValidateInput requires a currency symbol, and OnInitialized writes the controls
 * back and refreshes the views that show formatted values.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class SettingsPanel4 : TooltipUserControl {
   private IContainer components;
   private GroupBox grpTimeFormat;
   private RadioButton rdo24;
   private RadioButton rdo12;
   private TextBox txtHourMinutesSeparator;
   private Label lblHourMinutesSeparator;
   private TextBox txtCurrency;
   private Label lblCurrency;
   private Panel pnlMain;
   private GroupBox otherGroup;
   private GroupBox grpDateFormat;
   private RadioButton radioAmerican;
   private RadioButton radioBritish;

   public override void OnInitialized() {
      SOLMERENRoster.Properties.Settings.Default.Use24HTime = this.rdo24.Checked;
      // The separator is stored with a leading colon that LoadSettings strips with Substring(1);
      // an empty box stores an empty string.
      SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator = (this.txtHourMinutesSeparator.Text == string.Empty ? string.Empty : ":" + this.txtHourMinutesSeparator.Text);
      SOLMERENRoster.Properties.Settings.Default.CurrencySymbol = this.txtCurrency.Text;
      SOLMERENRoster.Properties.Settings.Default.UseAmericanDate = this.radioAmerican.Checked;
      // These refresh calls come after the settings are written, so they run with the new values
      // already in place.
      MainForm.GetInstance().GetDocumentView().itp();
      if (MainForm.GetInstance().GetDocumentSelection() != null) MainForm.GetInstance().GetDocumentSelection().fjb();
      PreviewManager.ClosePreview();
      MainForm.GetInstance().UpdateCurrencyLabel();
   }

   public override void OnRecordsChanged() {
      this.LoadSettings();
   }

   public override bool ValidateInput(out string message) {
      // Whitespace-only input counts as empty, so a blank symbol fails validation with a message.
      message = (StringExtensions.IsEmpty(this.txtCurrency.Text.Trim()) ? MessageFormatter.FormatStringMessage("Currency symbol") : string.Empty);
      return StringExtensions.IsEmpty(message);
   }

   private void LoadSettings() {
      this.rdo24.Checked = SOLMERENRoster.Properties.Settings.Default.Use24HTime;
      this.rdo12.Checked = !this.rdo24.Checked;
      this.radioAmerican.Checked = SOLMERENRoster.Properties.Settings.Default.UseAmericanDate;
      this.radioBritish.Checked = !this.radioAmerican.Checked;
      // An empty stored separator leaves the text box as it was instead of clearing it.
      if (SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator != string.Empty) {
         this.txtHourMinutesSeparator.Text = SOLMERENRoster.Properties.Settings.Default.HourMinutesSeparator.Substring(1);
      }
      this.txtCurrency.Text = SOLMERENRoster.Properties.Settings.Default.CurrencySymbol;
   }

   protected override void Dispose(bool disposing) {
      if (disposing) if (this.components != null) this.components.Dispose();
      base.Dispose(disposing);
   }

   /// <summary>
   /// Lays out three group boxes in a scrolling panel; the separator box accepts one character and
   /// the currency box three.
   /// </summary>
   private void InitializeComponent() {
      this.grpTimeFormat = new System.Windows.Forms.GroupBox();
      this.txtHourMinutesSeparator = new System.Windows.Forms.TextBox();
      this.lblHourMinutesSeparator = new System.Windows.Forms.Label();
      this.rdo12 = new System.Windows.Forms.RadioButton();
      this.rdo24 = new System.Windows.Forms.RadioButton();
      this.txtCurrency = new System.Windows.Forms.TextBox();
      this.lblCurrency = new System.Windows.Forms.Label();
      this.pnlMain = new System.Windows.Forms.Panel();
      this.grpDateFormat = new System.Windows.Forms.GroupBox();
      this.radioAmerican = new System.Windows.Forms.RadioButton();
      this.radioBritish = new System.Windows.Forms.RadioButton();
      this.otherGroup = new System.Windows.Forms.GroupBox();
      this.grpTimeFormat.SuspendLayout();
      this.pnlMain.SuspendLayout();
      this.grpDateFormat.SuspendLayout();
      this.otherGroup.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpTimeFormat
      // 
      this.grpTimeFormat.Controls.Add(this.txtHourMinutesSeparator);
      this.grpTimeFormat.Controls.Add(this.lblHourMinutesSeparator);
      this.grpTimeFormat.Controls.Add(this.rdo12);
      this.grpTimeFormat.Controls.Add(this.rdo24);
      this.grpTimeFormat.Location = new System.Drawing.Point(16, 85);
      this.grpTimeFormat.Name = "grpTimeFormat";
      this.grpTimeFormat.Size = new System.Drawing.Size(334, 55);
      this.grpTimeFormat.TabIndex = 2;
      this.grpTimeFormat.TabStop = false;
      this.grpTimeFormat.Text = "Time format";
      // 
      // txtHourMinutesSeparator
      // 
      this.txtHourMinutesSeparator.Location = new System.Drawing.Point(276, 23);
      this.txtHourMinutesSeparator.MaxLength = 1;
      this.txtHourMinutesSeparator.Name = "txtHourMinutesSeparator";
      this.txtHourMinutesSeparator.Size = new System.Drawing.Size(21, 20);
      this.txtHourMinutesSeparator.TabIndex = 3;
      // 
      // lblHourMinutesSeparator
      // 
      this.lblHourMinutesSeparator.AutoSize = true;
      this.lblHourMinutesSeparator.Location = new System.Drawing.Point(153, 26);
      this.lblHourMinutesSeparator.Name = "lblHourMinutesSeparator";
      this.lblHourMinutesSeparator.Size = new System.Drawing.Size(123, 13);
      this.lblHourMinutesSeparator.TabIndex = 2;
      this.lblHourMinutesSeparator.Text = "Hour/Minutes Separator";
      // 
      // rdo12
      // 
      this.rdo12.AutoSize = true;
      this.rdo12.Location = new System.Drawing.Point(75, 24);
      this.rdo12.Name = "rdo12";
      this.rdo12.Size = new System.Drawing.Size(46, 17);
      this.rdo12.TabIndex = 1;
      this.rdo12.TabStop = true;
      this.rdo12.Text = "12H";
      this.rdo12.UseVisualStyleBackColor = true;
      // 
      // rdo24
      // 
      this.rdo24.AutoSize = true;
      this.rdo24.Location = new System.Drawing.Point(12, 24);
      this.rdo24.Name = "rdo24";
      this.rdo24.Size = new System.Drawing.Size(46, 17);
      this.rdo24.TabIndex = 0;
      this.rdo24.TabStop = true;
      this.rdo24.Text = "24H";
      this.rdo24.UseVisualStyleBackColor = true;
      // 
      // txtCurrency
      // 
      this.txtCurrency.Location = new System.Drawing.Point(100, 23);
      this.txtCurrency.MaxLength = 3;
      this.txtCurrency.Name = "txtCurrency";
      this.txtCurrency.Size = new System.Drawing.Size(40, 20);
      this.txtCurrency.TabIndex = 3;
      // 
      // lblCurrency
      // 
      this.lblCurrency.AutoSize = true;
      this.lblCurrency.Location = new System.Drawing.Point(9, 26);
      this.lblCurrency.Name = "lblCurrency";
      this.lblCurrency.Size = new System.Drawing.Size(84, 13);
      this.lblCurrency.TabIndex = 2;
      this.lblCurrency.Text = "Currency symbol";
      // 
      // pnlMain
      // 
      this.pnlMain.AutoScroll = true;
      this.pnlMain.Controls.Add(this.grpDateFormat);
      this.pnlMain.Controls.Add(this.otherGroup);
      this.pnlMain.Controls.Add(this.grpTimeFormat);
      this.pnlMain.Location = new System.Drawing.Point(3, 3);
      this.pnlMain.MaximumSize = new System.Drawing.Size(400, 350);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(390, 237);
      this.pnlMain.TabIndex = 5;
      // 
      // grpDateFormat
      // 
      this.grpDateFormat.Controls.Add(this.radioAmerican);
      this.grpDateFormat.Controls.Add(this.radioBritish);
      this.grpDateFormat.Location = new System.Drawing.Point(16, 14);
      this.grpDateFormat.Name = "grpDateFormat";
      this.grpDateFormat.Size = new System.Drawing.Size(334, 55);
      this.grpDateFormat.TabIndex = 4;
      this.grpDateFormat.TabStop = false;
      this.grpDateFormat.Text = "Date format";
      // 
      // radioAmerican
      // 
      this.radioAmerican.AutoSize = true;
      this.radioAmerican.Location = new System.Drawing.Point(129, 24);
      this.radioAmerican.Name = "radioAmerican";
      this.radioAmerican.Size = new System.Drawing.Size(83, 17);
      this.radioAmerican.TabIndex = 1;
      this.radioAmerican.TabStop = true;
      this.radioAmerican.Text = "M/d/yyyy";
      this.radioAmerican.UseVisualStyleBackColor = true;
      // 
      // radioBritish
      // 
      this.radioBritish.AutoSize = true;
      this.radioBritish.Location = new System.Drawing.Point(12, 24);
      this.radioBritish.Name = "radioBritish";
      this.radioBritish.Size = new System.Drawing.Size(83, 17);
      this.radioBritish.TabIndex = 0;
      this.radioBritish.TabStop = true;
      this.radioBritish.Text = "d/M/yyyy";
      this.radioBritish.UseVisualStyleBackColor = true;
      // 
      // otherGroup
      // 
      this.otherGroup.Controls.Add(this.txtCurrency);
      this.otherGroup.Controls.Add(this.lblCurrency);
      this.otherGroup.Location = new System.Drawing.Point(16, 155);
      this.otherGroup.Name = "otherGroup";
      this.otherGroup.Size = new System.Drawing.Size(334, 55);
      this.otherGroup.TabIndex = 3;
      this.otherGroup.TabStop = false;
      this.otherGroup.Text = "Other";
      // 
      // SettingsPanel4
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlMain);
      this.Name = "SettingsPanel4";
      this.Size = new System.Drawing.Size(430, 368);
      this.grpTimeFormat.ResumeLayout(false);
      this.grpTimeFormat.PerformLayout();
      this.pnlMain.ResumeLayout(false);
      this.grpDateFormat.ResumeLayout(false);
      this.grpDateFormat.PerformLayout();
      this.otherGroup.ResumeLayout(false);
      this.otherGroup.PerformLayout();
      this.ResumeLayout(false);

   }
}
