/*
 * Runs a roster search on a background worker from a dialog where the user sets a round count, a
 * variation timeout and two options, then shows progress and a result message. BtnStartClick locks
 * the inputs, turns autosave off and starts the worker. DoWork builds settings from the inputs and
 * stores the search result in _result. RunWorkerCompleted reports that result, executes any
 * returned rule through CommandHistory, and then either closes the window or resets the inputs.
 * The _closing flag decides which of those two happens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ProgressDialog : ValidatedUserControl
{
  /// <summary>
  /// Set by the host window's cancel button. Once set, completion closes the window and shows no
  /// messages.
  /// </summary>
  private bool _closing = false;
  private ReportState _result;
  /// <summary>
  /// True only when autosave was on at start, so closing turns it back on only in that case.
  /// </summary>
  private bool _restoreAutoSave;
  private IContainer components = (IContainer) null;
  private BackgroundWorker bw;
  private Panel label4;
  private Label lblRecords;
  private Label label2;
  private Label lblTime;
  private Label label1;
  private PictureBox picReport;
  private Label label3;
  private ProgressBar progressBar1;
  private Panel panelInput;
  private Button btnStart;
  private Label label5;
  private Button btnCancel;
  private NumericUpDown numRounds;
  private NumericUpDown numVariationTimeout;
  private Label lblRoundCount;
  private Label lblVariationTimeout;
  private TableLayoutPanel tableLayoutPanel1;
  private CheckBox chkGroup;
  private CheckBox chkSame;

  public ProgressDialog()
  {
    this.InitializeComponent();
    this.GetWindow().AcceptButton = (IButtonControl) this.btnStart;
    this.GetWindow().CancelButton = (IButtonControl) null;
    this.lblTime.Text = ResourceStrings.lblGeneratingRoster;
    this.lblRecords.Text = MessageTexts.MessageTextEight;
    this.label4.Visible = false;
    this.btnCancel.Enabled = false;
    this.GetOkButton().Visible = false;
    this.GetHelpButton().Visible = false;
    this.MasterFormTitle = this.FormatMessage(ResourceStrings.lblGenerateRoster, new string[0]);
    this.GetWindow().AddButton(this.btnStart, 0);
    this.GetWindow().AddButton(this.btnCancel, 1);
    // While the worker runs, this only requests cancellation, and RunWorkerCompleted closes the
    // window later. When idle, it closes at once.
    this.GetCancelButton().Click += (EventHandler) ((a, e) =>
    {
      this._closing = true;
      if (this.bw.IsBusy)
      {
        this.bw.CancelAsync();
      }
      else
      {
        this.CloseWindow();
      }
    });
  }

  private void BtnStartClick(object a, EventArgs e)
  {
    // Passing true puts the controls in the running state: Start and all inputs are disabled, and
    // Cancel is enabled.
    this.SetControlsEnabled(true);
    // For example, 3 rounds gives a Maximum of 180, the same value DoWork passes to SetPageSize.
    this.progressBar1.Maximum = (int) (this.numRounds.Value * 60M);
    this.tableLayoutPanel1.SuspendLayout();
    this.label4.Visible = true;
    if (AutoSaveService.IsEnabled())
    {
      this._restoreAutoSave = true;
      AutoSaveService.SetEnabled(false);
    }
    InputFilters.Initialize();
    this.bw.RunWorkerAsync();
    this._result = null;
    this.lblTime.Text = ResourceStrings.lblGeneratingRoster;
    this.lblRecords.Text = MessageTexts.MessageTextEight;
    this.tableLayoutPanel1.ResumeLayout();
    this.GetWindow().RefreshLayout();
    this.GetWindow().Invalidate(true);
  }

  private void Bw_ProgressChanged(object a, ProgressChangedEventArgs e)
  {
    ElapsedCounter userState = (ElapsedCounter) e.UserState;
    // Setting ProgressBar.Value above Maximum throws, so larger counts leave the bar at its last
    // value.
    if (userState.GetCount() <= progressBar1.Maximum)
      progressBar1.Value = userState.GetCount();
    lblTime.Text = new DateTime(userState.GetLastMillis()).ToString(ResourceStrings.lblTimeFormat);
    this.lblRecords.Text = userState.GetStartMillis().ToString();
  }

  private void SetControlsEnabled(bool a)
  {
    this.btnStart.Enabled = !a;
    this.btnCancel.Enabled = a;
    this.numRounds.Enabled = !a;
    this.numVariationTimeout.Enabled = !a;
    this.chkGroup.Enabled = !a;
    this.chkSame.Enabled = !a;
  }

  private void BtnCancelClick(object a, EventArgs e)
  {
    // CancelAsync only requests a stop. RunWorkerCompleted re-enables the controls afterwards.
    if (!this.bw.IsBusy)
      return;
    this.bw.CancelAsync();
    this.btnCancel.Enabled = false;
  }

  protected override void OnWindowClosing(FormClosingEventArgs a)
  {
    base.OnWindowClosing(a);
    try
    {
      // A close attempted mid-run clicks the cancel button and keeps the window open until the
      // worker finishes.
      if (!this._closing && this.bw.IsBusy)
      {
        this.GetCancelButton().PerformClick();
        a.Cancel = true;
      }
    }
    finally
    {
      // Runs whether or not the close was cancelled.
      if (this._restoreAutoSave)
        AutoSaveService.SetEnabled(true);
    }
  }

  protected override void Dispose(bool a)
  {
    if (a && this.components != null)
      this.components.Dispose();
    base.Dispose(a);
  }

  /// <summary>
  /// Limits numRounds to 1–1000 with a default of 1, and caps numVariationTimeout at 10000.
  /// </summary>
  private void InitializeComponent()
  {
    ComponentResourceManager res = new ComponentResourceManager(typeof (ProgressDialog));
    this.bw = new BackgroundWorker();
    this.label4 = new Panel();
    this.lblRecords = new Label();
    this.label2 = new Label();
    this.lblTime = new Label();
    this.label1 = new Label();
    this.picReport = new PictureBox();
    this.label3 = new Label();
    this.progressBar1 = new ProgressBar();
    this.panelInput = new Panel();
    this.chkGroup = new CheckBox();
    this.chkSame = new CheckBox();
    this.btnCancel = new Button();
    this.label5 = new Label();
    this.btnStart = new Button();
    this.numVariationTimeout = new NumericUpDown();
    this.numRounds = new NumericUpDown();
    this.lblVariationTimeout = new Label();
    this.lblRoundCount = new Label();
    this.tableLayoutPanel1 = new TableLayoutPanel();
    this.label4.SuspendLayout();
    ((ISupportInitialize) this.picReport).BeginInit();
    this.panelInput.SuspendLayout();
    ((ISupportInitialize) this.numVariationTimeout).BeginInit();
    ((ISupportInitialize) this.numRounds).BeginInit();
    this.tableLayoutPanel1.SuspendLayout();
    this.SuspendLayout();
    this.bw.WorkerReportsProgress = true;
    this.bw.WorkerSupportsCancellation = true;
    this.bw.DoWork += (DoWorkEventHandler) ((a, e) =>
    {
      PageSettings settings = new PageSettings();
      settings.SetPageSize((int) (this.numRounds.Value * 60M));
      settings.SetPageCount((int) this.numVariationTimeout.Value);
      settings.SetIsPrintable(this.chkSame.Checked);
      settings.SetIsVisible(this.chkGroup.Checked);
      this._result = new RosterOptimizer(this.GetTheme(), settings).RunSearch(this.bw, e);
    });
    this.bw.ProgressChanged += new ProgressChangedEventHandler(Bw_ProgressChanged);
    this.bw.RunWorkerCompleted += (RunWorkerCompletedEventHandler) ((a, e) =>
    {
      GC.Collect();
      label4.Visible = false;
      lblTime.Text = ResourceStrings.lblGeneratingRoster;
      lblRecords.Text = MessageTexts.MessageTextEight;
      if (e.Error != null)
      {
        ErrorLog.LogException(e.Error);
        if (!this._closing)
          this.GetWindow().ShowMessage(MessageKind.Error, ResourceStrings.errGeneratingRoster);
      }
      if (this._result != null && !this._closing)
      {
        string str = LocalizedText.LookupText(ResourceStrings.msgRosterGenerationResult, false, new string[0]);
        string bodyKey = string.Empty;
        MessageKind kind = MessageKind.Information;
        switch (this._result.GetContent())
        {
          case ReportBody.TimedOut:
            bodyKey = ResourceStrings.msgResultTimedOut;
            kind = MessageKind.Warning;
            break;
          case ReportBody.Cancelled:
            bodyKey = ResourceStrings.msgResultCancelled;
            break;
          case ReportBody.Partial:
            bodyKey = ResourceStrings.msgResultPartial;
            kind = MessageKind.Warning;
            break;
          case ReportBody.NoSolution:
            bodyKey = ResourceStrings.msgResultNoSolution;
            kind = MessageKind.Warning;
            break;
          case ReportBody.Complete:
            bodyKey = ResourceStrings.msgResultComplete;
            break;
          case ReportBody.Improved:
            bodyKey = ResourceStrings.msgResultImproved;
            break;
          default:
            bodyKey = ResourceStrings.msgResultFailed;
            kind = MessageKind.Error;
            break;
        }
        str = string.Format("{0}\r\n{1}\r\n\r\n{2}{3}", (object) str, (object) LocalizedText.LookupText(bodyKey, false, new string[0]), (object) LocalizedText.LookupText(ResourceStrings.msgChoiceSatisfaction, false, new string[1] { this._result.GetTimeoutMs().ToString() }), (object) (this._result.GetIsEnabled() ? string.Empty : "\r\n" + LocalizedText.LookupText(ResourceStrings.msgRosterGenerationRound, false, new string[0])));
        this.GetWindow().ShowMessage(kind, str);
        if (this._result.GetFormatRule() != null)
          CommandHistory.GetInstance().Execute(this._result.GetFormatRule());
      }
      if (this._closing)
      {
        this.CloseWindow();
        return;
      }
      SetControlsEnabled(false);
      this.progressBar1.Value = 0;
      this.GetWindow().Invalidate(true);
      this.GetWindow().Activate();
    });
    this.label4.BackColor = Color.Transparent;
    this.label4.Controls.Add((Control) this.lblRecords);
    this.label4.Controls.Add((Control) this.label2);
    this.label4.Controls.Add((Control) this.lblTime);
    this.label4.Controls.Add((Control) this.label1);
    this.label4.Controls.Add((Control) this.picReport);
    this.label4.Controls.Add((Control) this.label3);
    this.label4.Controls.Add((Control) this.progressBar1);
    res.ApplyResources((object) this.label4, "panelStatus");
    this.label4.Name = "panelStatus";
    res.ApplyResources((object) this.lblRecords, "lblTableRecords");
    this.lblRecords.Name = "lblTableRecords";
    res.ApplyResources((object) this.label2, "lblGeneratingRoster");
    this.label2.Name = "lblGeneratingRoster";
    res.ApplyResources((object) this.lblTime, "lblElapsed");
    this.lblTime.Name = "lblElapsed";
    res.ApplyResources((object) this.label1, "lblTimeRemaining");
    this.label1.Name = "lblTimeRemaining";
    res.ApplyResources((object) this.picReport, "picWarning");
    this.picReport.BackColor = Color.Transparent;
    this.picReport.Image = (Image) ImageResources.ResourceBitmap05();
    this.picReport.Name = "picWarning";
    this.picReport.TabStop = false;
    res.ApplyResources((object) this.label3, "lblDoNotTerminate");
    this.label3.Name = "lblDoNotTerminate";
    res.ApplyResources((object) this.progressBar1, "progressBar1");
    this.progressBar1.Name = "progressBar1";
    res.ApplyResources((object) this.panelInput, "panelInput");
    this.panelInput.BackColor = Color.Transparent;
    this.panelInput.Controls.Add((Control) this.chkGroup);
    this.panelInput.Controls.Add((Control) this.chkSame);
    this.panelInput.Controls.Add((Control) this.btnCancel);
    this.panelInput.Controls.Add((Control) this.label5);
    this.panelInput.Controls.Add((Control) this.btnStart);
    this.panelInput.Controls.Add((Control) this.numVariationTimeout);
    this.panelInput.Controls.Add((Control) this.numRounds);
    this.panelInput.Controls.Add((Control) this.lblVariationTimeout);
    this.panelInput.Controls.Add((Control) this.lblRoundCount);
    this.panelInput.Name = "panelInput";
    res.ApplyResources((object) this.chkGroup, "chkGroup");
    this.chkGroup.Name = "chkGroup";
    this.chkGroup.UseVisualStyleBackColor = true;
    res.ApplyResources((object) this.chkSame, "chkChangeSame");
    this.chkSame.Name = "chkChangeSame";
    this.chkSame.UseVisualStyleBackColor = true;
    res.ApplyResources((object) this.btnCancel, "btnCancel");
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.UseVisualStyleBackColor = true;
    this.btnCancel.Click += new EventHandler(BtnCancelClick);
    res.ApplyResources((object) this.label5, "lblOr");
    this.label5.BackColor = Color.Transparent;
    this.label5.Name = "lblOr";
    res.ApplyResources((object) this.btnStart, "btnGenerate");
    this.btnStart.Name = "btnGenerate";
    this.btnStart.UseVisualStyleBackColor = true;
    this.btnStart.Click += new EventHandler(BtnStartClick);
    res.ApplyResources((object) this.numVariationTimeout, "numVariationTimeout");
    NumericUpDown numVariationTimeout1 = this.numVariationTimeout;
    int[] bits1 = new int[4];
    bits1[0] = 10000;
    int[] bits2 = bits1;
    numVariationTimeout1.Maximum = new Decimal(bits2);
    this.numVariationTimeout.Name = "numVariationTimeout";
    res.ApplyResources((object) this.numRounds, "numRounds");
    this.numRounds.Maximum = new Decimal(new int[4]
    {
      1000,
      0,
      0,
      0
    });
    this.numRounds.Minimum = new Decimal(new int[4]
    {
      1,
      0,
      0,
      0
    });
    this.numRounds.Name = "numRounds";
    this.numRounds.Value = new Decimal(new int[4]
    {
      1,
      0,
      0,
      0
    });
    res.ApplyResources((object) this.lblVariationTimeout, "lblVariationTimeout");
    this.lblVariationTimeout.BackColor = Color.Transparent;
    this.lblVariationTimeout.Name = "lblVariationTimeout";
    res.ApplyResources((object) this.lblRoundCount, "lblRoundCount");
    this.lblRoundCount.BackColor = Color.Transparent;
    this.lblRoundCount.Name = "lblRoundCount";
    res.ApplyResources((object) this.tableLayoutPanel1, "tableLayoutPanel1");
    this.tableLayoutPanel1.BackColor = Color.Transparent;
    this.tableLayoutPanel1.Controls.Add((Control) this.panelInput, 0, 0);
    this.tableLayoutPanel1.Controls.Add((Control) this.label4, 0, 1);
    this.tableLayoutPanel1.Name = "tableLayoutPanel1";
    res.ApplyResources((object) this, "$this");
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add((Control) this.tableLayoutPanel1);
    this.Name = "FrmLoader";
    this.label4.ResumeLayout(false);
    this.label4.PerformLayout();
    ((ISupportInitialize) this.picReport).EndInit();
    this.panelInput.ResumeLayout(false);
    this.panelInput.PerformLayout();
    ((ISupportInitialize) this.numVariationTimeout).EndInit();
    ((ISupportInitialize) this.numRounds).EndInit();
    this.tableLayoutPanel1.ResumeLayout(false);
    this.tableLayoutPanel1.PerformLayout();
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
