internal sealed class MainDialog : global::System.Windows.Forms.Form
{
	private System.EventHandler customClickHandler;
	private System.Windows.Forms.FormClosingEventHandler closingHandler;
	private System.Drawing.Color m_FirstColor = System.Drawing.Color.SteelBlue;
	private System.Drawing.Color m_SecondColor = System.Drawing.Color.White;
	private int m_Angle = 45;
	private InfoLabel txtInfoMessage;
	private InfoLabel txtWarningMessage;
	private InfoLabel txtErrorMessage;
	private InfoLabel txtCautionMessage;

	public MainDialog()
	{
		InitializeComponent();
		this.pnlButtons.WrapContents = false;
		this.btnCustom.Visible = true;
		this.txtInfoMessage = new InfoLabel(ItemKind.Info);
		this.txtWarningMessage = new InfoLabel(ItemKind.Warning);
		this.txtErrorMessage = new InfoLabel(ItemKind.Error);
		this.txtCautionMessage = new InfoLabel(ItemKind.Caution);
		if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
		{
			this.pnlMessages.Controls.Add(this.txtInfoMessage, 0, 0);
			this.pnlMessages.Controls.Add(this.txtWarningMessage, 0, 1);
			this.pnlMessages.Controls.Add(this.txtErrorMessage, 0, 2);
			this.pnlMessages.Controls.Add(this.txtCautionMessage, 0, 3);
		}
		this.Load += new System.EventHandler(MainDialog_Load);
		this.Shown += new System.EventHandler(MainDialog_Shown);
		global::SOLMERENRoster.Properties.Settings.Default.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Settings_PropertyChanged);
		this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);
	}

	//Form overrides dispose to clean up the component list.
	[global::System.Diagnostics.DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			global::SOLMERENRoster.Properties.Settings.Default.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Settings_PropertyChanged);
		}
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	//Required by the Windows Form Designer
	private global::System.ComponentModel.IContainer components;

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[global::System.Diagnostics.DebuggerStepThrough()]
	private void InitializeComponent()
	{
		global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(MainDialog));
		this.pnlButtons = new global::System.Windows.Forms.FlowLayoutPanel();
		this.btnOK = new global::System.Windows.Forms.Button();
		this.btnCustom = new global::System.Windows.Forms.Button();
		this.btnCancel = new global::System.Windows.Forms.Button();
		this.btnAction = new global::System.Windows.Forms.Button();
		this.btnActionYes = new global::System.Windows.Forms.Button();
		this.pnlBottom = new global::System.Windows.Forms.Panel();
		this.pnlMessages = new global::System.Windows.Forms.TableLayoutPanel();
		this.pnlContent = new global::System.Windows.Forms.Panel();
		this.pnlDialog = new global::RoundedPanel();
		this.pnlButtons.SuspendLayout();
		this.pnlBottom.SuspendLayout();
		this.pnlContent.SuspendLayout();
		this.SuspendLayout();
		//
		//pnlButtons
		//
		this.pnlButtons.AutoSize = true;
		this.pnlButtons.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.pnlButtons.CausesValidation = false;
		this.pnlButtons.Controls.Add(this.btnOK);
		this.pnlButtons.Controls.Add(this.btnCustom);
		this.pnlButtons.Controls.Add(this.btnCancel);
		this.pnlButtons.Controls.Add(this.btnAction);
		this.pnlButtons.Controls.Add(this.btnActionYes);
		this.pnlButtons.Dock = global::System.Windows.Forms.DockStyle.Right;
		this.pnlButtons.Location = new global::System.Drawing.Point(220, 0);
		this.pnlButtons.Name = "pnlButtons";
		this.pnlButtons.Padding = new global::System.Windows.Forms.Padding(0, 7, 10, 0);
		this.pnlButtons.Size = new global::System.Drawing.Size(450, 45);
		this.pnlButtons.TabIndex = 0;
		this.pnlButtons.WrapContents = false;
		//
		//btnOK
		//
		this.btnOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		this.btnOK.Location = new global::System.Drawing.Point(3, 10);
		this.btnOK.Margin = new global::System.Windows.Forms.Padding(3, 3, 10, 3);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new global::System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 0;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		//
		//btnCustom
		//
		this.btnCustom.Location = new global::System.Drawing.Point(91, 10);
		this.btnCustom.Margin = new global::System.Windows.Forms.Padding(3, 3, 10, 3);
		this.btnCustom.Name = "btnCustom";
		this.btnCustom.Size = new global::System.Drawing.Size(75, 23);
		this.btnCustom.TabIndex = 1;
		this.btnCustom.Text = "Custom";
		this.btnCustom.UseVisualStyleBackColor = true;
		this.btnCustom.Click += new global::System.EventHandler(this.btnCustom_Click);
		//
		//btnCancel
		//
		this.btnCancel.CausesValidation = false;
		this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new global::System.Drawing.Point(179, 10);
		this.btnCancel.Margin = new global::System.Windows.Forms.Padding(3, 3, 10, 3);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new global::System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 2;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		//
		//btnAction
		//
		this.btnAction.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		this.btnAction.Location = new global::System.Drawing.Point(267, 10);
		this.btnAction.Margin = new global::System.Windows.Forms.Padding(3, 3, 10, 3);
		this.btnAction.Name = "btnAction";
		this.btnAction.Size = new global::System.Drawing.Size(75, 23);
		this.btnAction.TabIndex = 3;
		this.btnAction.Text = "Action";
		this.btnAction.UseVisualStyleBackColor = true;
		this.btnAction.Click += new global::System.EventHandler(this.btnAction_Click);
		//
		//btnActionYes
		//
		this.btnActionYes.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		this.btnActionYes.Location = new global::System.Drawing.Point(355, 10);
		this.btnActionYes.Margin = new global::System.Windows.Forms.Padding(3, 3, 10, 3);
		this.btnActionYes.Name = "btnActionYes";
		this.btnActionYes.Size = new global::System.Drawing.Size(75, 23);
		this.btnActionYes.TabIndex = 4;
		this.btnActionYes.Text = "Yes";
		this.btnActionYes.UseVisualStyleBackColor = true;
		this.btnActionYes.Click += new global::System.EventHandler(this.btnAction_Click);
		//
		//pnlBottom
		//
		this.pnlBottom.BackColor = global::System.Drawing.Color.Transparent;
		this.pnlBottom.CausesValidation = false;
		this.pnlBottom.Controls.Add(this.pnlButtons);
		this.pnlBottom.Dock = global::System.Windows.Forms.DockStyle.Bottom;
		this.pnlBottom.Location = new global::System.Drawing.Point(0, 165);
		this.pnlBottom.Margin = new global::System.Windows.Forms.Padding(3, 3, 3, 7);
		this.pnlBottom.Name = "pnlBottom";
		this.pnlBottom.Size = new global::System.Drawing.Size(670, 45);
		this.pnlBottom.TabIndex = 1;
		//
		//pnlMessages
		//
		this.pnlMessages.AutoSize = true;
		this.pnlMessages.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.pnlMessages.BackColor = global::System.Drawing.Color.Transparent;
		this.pnlMessages.ColumnCount = 1;
		this.pnlMessages.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100.0f));
		this.pnlMessages.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.pnlMessages.Location = new global::System.Drawing.Point(0, 0);
		this.pnlMessages.Name = "pnlMessages";
		this.pnlMessages.RowCount = 4;
		this.pnlMessages.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
		this.pnlMessages.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
		this.pnlMessages.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
		this.pnlMessages.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
		this.pnlMessages.Size = new global::System.Drawing.Size(670, 0);
		this.pnlMessages.TabIndex = 0;
		//
		//pnlContent
		//
		this.pnlContent.AutoSize = true;
		this.pnlContent.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.pnlContent.BackColor = global::System.Drawing.Color.Transparent;
		this.pnlContent.Controls.Add(this.pnlDialog);
		this.pnlContent.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.pnlContent.Location = new global::System.Drawing.Point(0, 0);
		this.pnlContent.Name = "pnlContent";
		this.pnlContent.Padding = new global::System.Windows.Forms.Padding(15, 5, 15, 0);
		this.pnlContent.Size = new global::System.Drawing.Size(670, 165);
		this.pnlContent.TabIndex = 2;
		//
		//pnlDialog
		//
		this.pnlDialog.AutoSize = true;
		this.pnlDialog.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.pnlDialog.BackColor = global::System.Drawing.Color.Transparent;
		this.pnlDialog.SetCornerRadius(32);
		this.pnlDialog.SetTransparent(false);
		this.pnlDialog.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.pnlDialog.Location = new global::System.Drawing.Point(15, 5);
		this.pnlDialog.Name = "pnlDialog";
		this.pnlDialog.Size = new global::System.Drawing.Size(640, 160);
		this.pnlDialog.TabIndex = 0;
		//
		//MainDialog
		//
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(6.0f, 13.0f);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.AutoSize = true;
		this.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new global::System.Drawing.Size(670, 210);
		this.Controls.Add(this.pnlContent);
		this.Controls.Add(this.pnlMessages);
		this.Controls.Add(this.pnlBottom);
		this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.Icon = (global::System.Drawing.Icon)(resources.GetObject("$this.Icon"));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "MainDialog";
		this.ShowInTaskbar = false;
		this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "InfoDialog";
		this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler((sender, e) => {
			if (this.closingHandler != null)
				this.closingHandler(sender, e);
			if (e.Cancel && WorkflowController.GetRunning())
				WorkflowController.SetStep(WorkflowController.FlowStep.Stay);
		});
		this.pnlButtons.ResumeLayout(false);
		this.pnlBottom.ResumeLayout(false);
		this.pnlBottom.PerformLayout();
		this.pnlContent.ResumeLayout(false);
		this.pnlContent.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	public void AddCustomClick(System.EventHandler handler) {
		this.customClickHandler = (System.EventHandler)System.Delegate.Combine(customClickHandler, handler);
	}
	public void RemoveCustomClick(System.EventHandler handler) {
		this.customClickHandler = (System.EventHandler)System.Delegate.Remove(customClickHandler, handler);
	}
	public void AddClosing(System.Windows.Forms.FormClosingEventHandler handler) {
		this.closingHandler = (System.Windows.Forms.FormClosingEventHandler)System.Delegate.Combine(closingHandler, handler);
	}
	public void RemoveClosing(System.Windows.Forms.FormClosingEventHandler handler) {
		this.closingHandler = (System.Windows.Forms.FormClosingEventHandler)System.Delegate.Remove(closingHandler, handler);
	}
	public void ShowInfo(string message) {
		if (this.AutoSize) {
			this.txtInfoMessage.SetMessage(message);
			this.txtInfoMessage.Visible = true;
		}
		else {
			MessageDialogs.ShowWarningMessage(message);
		}
	}

	public void ShowFormattedInfo(string message) {
		this.ShowInfo(MessageFormatter.FormatStringMessage(message));
	}

	public void ShowWarning(string message) {
		if (this.AutoSize) {
			this.txtWarningMessage.SetMessage(message);
			this.txtWarningMessage.Visible = true;
		}
		else {
			MessageDialogs.ShowWarningMessage(message);
		}
	}

	public MainDialog HideInfo() {
		this.txtInfoMessage.Visible = false;
		return this;
	}

	public void HideWarning() {
		this.txtWarningMessage.Visible = false;
	}

	public void ShowError(string message) {
		this.txtErrorMessage.SetMessage(message);
		this.txtErrorMessage.Visible = true;
	}

	public void ShowCaution(string message) {
		this.txtCautionMessage.SetMessage(message);
		this.txtCautionMessage.Visible = true;
	}

	public MainDialog HideError() {
		this.txtErrorMessage.Visible = false;
		return this;
	}

	public MainDialog HideCaution() {
		this.txtCautionMessage.Visible = false;
		return this;
	}

	public void HideMessages() {
		this.HideInfo();
		this.HideWarning();
		this.HideError();
		this.HideCaution();
	}

	public void ShowMessage(ItemKind kind, string message) {
		switch (kind) {

			case ItemKind.Info:
				this.ShowInfo(message);
				break;
			case ItemKind.Warning:
				this.ShowWarning(message);
				break;
			case ItemKind.Error:
				this.ShowError(message);
				break;
			case ItemKind.Caution:
				this.ShowCaution(message);
				break;
		}
	}

	public void AddContent(System.Windows.Forms.Control control) {
		this.pnlDialog.Controls.Add(control);
	}

	public void AddButton(System.Windows.Forms.Button button, int index) {
		this.pnlButtons.Controls.Add(button);
		this.pnlButtons.Controls.SetChildIndex(button, index);
	}

	public void HideContent(System.Drawing.Size minimumSize) {
		this.pnlDialog.Visible = false;
		this.MinimumSize = minimumSize;
	}

	public bool GetButtonsVisible() {
		return this.pnlBottom.Visible;
	}

	public void SetButtonsVisible(bool visible) {
		if (!visible)
			this.pnlBottom.Hide();
		this.pnlBottom.Visible = visible;
	}

	public System.Windows.Forms.Button GetCancelButton() {
		return this.btnCancel;
	}

	public System.Windows.Forms.Button GetOkButton() {
		return this.btnOK;
	}

	public System.Windows.Forms.Button GetCustomButton() {
		return this.btnCustom;
	}

	public ValidatingUserControl GetContent() {
		if (this.pnlDialog.HasChildren) {
			return (ValidatingUserControl)this.pnlDialog.Controls[0];
		}
		return null;
	}

	public bool IsTransparent() {
		return this.pnlDialog.GetTransparent();
	}

	public void SetTransparent(bool transparent) {
		if (transparent) {
			this.pnlDialog.BackColor = System.Drawing.Color.Transparent;
		}
		else {
			this.pnlDialog.BackColor = System.Drawing.Color.FromArgb(244, 243, 238);
		}
		pnlDialog.SetTransparent(transparent);
	}

	protected override void OnPaintBackground(global::System.Windows.Forms.PaintEventArgs pe)
	{
		base.OnPaintBackground(pe);
		if (Width != 0 && Height != 0)
		{
			global::System.Drawing.Graphics graphics = pe.Graphics;
			m_FirstColor = global::SOLMERENRoster.Properties.Settings.Default.AppBackColour1;
			m_SecondColor = global::SOLMERENRoster.Properties.Settings.Default.AppBackColour2;
			global::System.Drawing.Brush gradBrush = new global::System.Drawing.Drawing2D.LinearGradientBrush(new global::System.Drawing.Rectangle(0, 0, Width, Height), m_FirstColor, m_SecondColor, m_Angle);
			try
			{
				graphics.FillRectangle(gradBrush, new global::System.Drawing.Rectangle(0, 0, Width, Height));
			}
			finally
			{
				gradBrush.Dispose();
			}
		}
	}

	private void btnCustom_Click(object sender, System.EventArgs e)
	{
		if (customClickHandler != null)
			customClickHandler(sender, e);
	}

	private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == "cac" && Visible && Height > 0)
		{
			if (!this.IsTransparent())
			{
				ValidatingUserControl content = GetContent();
				System.Drawing.Color color = global::SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
				pnlDialog.BackColor = color;
				content.BackColor = color;
			}
		}
	}

	private void btnAction_Click(object sender, System.EventArgs e)
	{
		if (sender == this.btnAction)
		{
			WorkflowController.SetStep(WorkflowController.FlowStep.Skip);
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		else if (sender == this.btnActionYes)
		{
			if (WorkflowController.IsFinished())
				WorkflowController.SetStep(WorkflowController.FlowStep.Finish);
			else
				WorkflowController.SetStep(WorkflowController.FlowStep.Next);
			this.btnOK.PerformClick();
		}
	}

	private void MainDialog_Shown(object sender, System.EventArgs e)
	{
		if (!WorkflowController.GetRunning())
		{
			this.btnAction.Visible = false;
			this.btnActionYes.Visible = false;
		}
		else
		{
			ChoiceItem[] items = AttributeExtensions.GetAttributes<ChoiceItem>(GetContent());
			ChoiceItem item = System.Linq.Enumerable.First(items, IsCurrentItem);
			if (item.IsChoice)
			{
				this.btnOK.Visible = false;
				this.btnCancel.Visible = false;
				this.btnAction.Visible = (int)WorkflowController.GetState() > 3;
				this.AcceptButton = this.btnActionYes;
				if (WorkflowController.GetState() == Severity.Low)
				{
					this.btnActionYes.Text = Strings.Get(607455279);
				}
				else if (WorkflowController.GetState() == Severity.Critical)
				{
					this.btnActionYes.Text = Strings.Get(607442230);
					this.btnActionYes.Focus();
				}
			}
			else
			{
				this.btnActionYes.Visible = this.btnAction.Visible = false;
			}
			if (!string.IsNullOrEmpty(item.Note))
			{
				this.ShowMessage(ItemKind.Caution, MessageFormatter.FormatFallbackMessage(item.Note));
			}
		}
		GetContent().ApplyToolTips();
		GetContent().Focus();
		if (GetContent().GetActiveControl() != null)
			GetContent().GetActiveControl().Focus();
	}

	private void MainDialog_Load(object sender, System.EventArgs e)
	{
		pnlDialog.BackColor = global::SOLMERENRoster.Properties.Settings.Default.AppMiddleColour;
		if (!this.IsTransparent())
		{
			pnlDialog.Padding = new System.Windows.Forms.Padding(5, 10, 5, 10);
		}
		if (!this.GetButtonsVisible())
		{
			System.Windows.Forms.Padding padding = pnlContent.Padding;
			padding.Bottom = 5;
			pnlContent.Padding = padding;
		}
	}

	private static bool IsCurrentItem(ChoiceItem item)
	{
		if (item.State == WorkflowController.GetState())
			return true;
		return !item.IsChoice;
	}

	private global::System.Windows.Forms.FlowLayoutPanel pnlButtons;
	private global::System.Windows.Forms.Panel pnlBottom;
	private global::System.Windows.Forms.Button btnOK;
	private global::System.Windows.Forms.Button btnCustom;
	private global::System.Windows.Forms.Button btnCancel;
	private global::System.Windows.Forms.TableLayoutPanel pnlMessages;
	private global::RoundedPanel pnlDialog;
	private global::System.Windows.Forms.Button btnAction;
	private global::System.Windows.Forms.Button btnActionYes;
	private global::System.Windows.Forms.Panel pnlContent;
}
