using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

[ChoiceItem(Severity.Error, "WIZ0003", false)]
sealed partial class ProfileEditForm : ValidatingUserControl
{
	private ScheduleEntry currShift;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label nameLbl;
	private System.Windows.Forms.TextBox nameBox;
	private System.Windows.Forms.TextBox codeBox;
	private System.Windows.Forms.Label codeLbl;
	private DateRangePanel timePair;
	private System.Windows.Forms.Label colorLbl;
	private System.Windows.Forms.Label colorButton;
	private System.Windows.Forms.CheckBox sunPlusChb;
	private System.Windows.Forms.RadioButton optShiftIsPartOf;
	private System.Windows.Forms.RadioButton optPartOfMustStaff;
	private System.Windows.Forms.Panel sunPlusPanel;
	private System.Windows.Forms.CheckedListBox chklMustStaff;
	private System.Windows.Forms.CheckedListBox chklSunPlus;
	private System.Windows.Forms.Label typeLabel;
	private System.Windows.Forms.ComboBox cbType;
	private System.Windows.Forms.Button btnRenew;
	private System.Windows.Forms.Label cupHoursLbl;
	private System.Windows.Forms.NumericUpDown cupHoursBox;
	private System.Windows.Forms.Label cupHLabel;
	private System.Windows.Forms.CheckBox nightchBox;

	public ProfileEditForm(ScheduleEntry current) : this()
	{
		this.currShift = current;

		SetHostText(Res.STR0179);

		timePair.SetRange(current.GetTeacher());
		nameBox.Text = current.GetName();
		codeBox.Text = current.GetCode();
		colorButton.BackColor = current.GetHighlightColor();
		cupHoursBox.Value = (decimal)current.GetMinutes();
		nightchBox.Checked = current.IsLocked();

		timePair.RefreshOptions();
		loadLists();
		ControlExtensions.SelectItemByValue<Category>(cbType, currShift.GetSubject());
	}

	protected override void OnHostClosing(FormClosingEventArgs e)
	{
		base.OnHostClosing(e);
		if (GetDialogResult() == System.Windows.Forms.DialogResult.OK)
		{
			e.Cancel = !addShift();
		}
	}

	private bool addShift()
	{
		if (!timePair.HasMinimumSpan())
		{
			string errMessage = Res.STR0184;
			int minMinutes = 15;
			string[] par = new string[1] { minMinutes.ToString() };
			SetHostFooter(MessageFormatter.FormatWithArgs(errMessage, par));
			return false;
		}
		else if (!IsFormValid())
			return false;

		List<Tier> sunPlusShifts, mustStaffShifts;
		sunPlusShifts = new List<Tier>();
		mustStaffShifts = new List<Tier>();
		if (sunPlusChb.Checked)
		{
			if (optShiftIsPartOf.Checked)
			{
				foreach (object obj in chklSunPlus.CheckedItems)
					sunPlusShifts.Add((Tier)obj);
			}
			else
			{
				foreach (object obj in chklMustStaff.CheckedItems)
					mustStaffShifts.Add((Tier)obj);
			}
		}

		ItemEditCommand2 calData = new ItemEditCommand2(nameBox.Text.Trim(), codeBox.Text.Trim(), timePair.GetRange(),
			colorButton.BackColor, currShift, ControlExtensions.GetSelectedValue<Category>(cbType), (int)cupHoursBox.Value, sunPlusShifts.ToArray(),
			mustStaffShifts.ToArray(), nightchBox.Checked, GetSession());

		CommandHistory.GetInstance().ExecuteCommand(calData);
		return true;
	}

	protected override bool ValidateField(Control rControl, out string inMem2Add)
	{
		string res = string.Empty;
		ScheduleEntry rShift;
		inMem2Add = null;
		if (rControl == nameBox && ControlExtensions.IsTextEmpty(nameBox)) //Name Validation
		{
			res = Res.InptRqr;
		}
		else if (rControl == codeBox && ControlExtensions.IsTextEmpty(codeBox))
		{
			res = Res.STR0183;
		}
		else if (rControl == cupHoursBox && (float)cupHoursBox.Value >= timePair.GetRange().GetTotalMinutes())
		{
			res = Res.STR0187;
		}
		else if (rControl != sunPlusChb)
		{
			inMem2Add = Res.STR0319;
			rShift = GetSession().GetEntries().FirstOrDefault(entl => entl.GetName().ToLower() == nameBox.Text.Trim().ToLower());

			if (rShift != null && rShift != currShift)
			{
				res = Res.STR0188;
			}
			else
			{
				rShift = GetSession().GetEntries().FirstOrDefault(entl => entl.GetCode().ToLower() == codeBox.Text.Trim().ToLower());

				if (rShift != null && rShift != currShift)
					res = Res.STR0323;
			}
		}
		else if (rControl == sunPlusChb)
		{
			if (sunPlusChb.Checked)
			{
				if (optShiftIsPartOf.Checked && chklSunPlus.CheckedIndices.Count == 0)
				{
					res = Res.STR0189;
				}
				else if (optPartOfMustStaff.Checked && chklMustStaff.CheckedIndices.Count == 0)
				{
					res = Res.STR0186;
				}
			}
		}
		if (res != string.Empty)
		{
			string res1 = res;
			string[] par = new string[1] { inMem2Add };
			inMem2Add = MessageFormatter.FormatWithArgs(res1, par);
			return false;
		}
		inMem2Add = string.Empty;
		return true;
	}

	private void onBtnColorClick(object sender, EventArgs e)
	{
		ColorDialog cdlg = new ColorDialog();
		try
		{
			if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				colorButton.BackColor = cdlg.Color;
		}
		finally
		{
			cdlg.Dispose();
		}
	}

	private void loadLists()
	{
		if (GetSession().GetTiers().Length == 0)
		{
			sunPlusChb.Visible = false;
			return;
		}
		else if (currShift != null)
		{
			if (currShift.GetSlots().Count > 0)
			{
				sunPlusChb.Checked = true;
				optShiftIsPartOf.Checked = true;
			}
			else if (currShift.GetConflicts().Count > 0)
			{
				sunPlusChb.Checked = true;
				optPartOfMustStaff.Checked = true;
			}
		}
		chklSunPlus.Items.Clear();
		chklMustStaff.Items.Clear();
		foreach (Tier sp in GetSession().GetTiers())
		{
			chklSunPlus.Items.Add(sp, currShift != null && currShift.GetSlots().Contains(sp));
			chklMustStaff.Items.Add(sp, currShift != null && currShift.GetConflicts().Contains(sp));
		}
	}

	private void onSunPlusCheckedChanged(object sender, EventArgs e)
	{
		bool chk = optShiftIsPartOf.Checked;
		chklMustStaff.Enabled = !chk;
		chklSunPlus.Enabled = chk;
		foreach (int selSpIndx in chklSunPlus.CheckedIndices)
		{
			chklSunPlus.SetItemChecked(selSpIndx, false);
		}
		foreach (int selMIndx in chklMustStaff.CheckedIndices)
		{
			chklMustStaff.SetItemChecked(selMIndx, false);
		}
	}

	private void setcbType(Category type)
	{
		ProfileEditForm owner = this;
		ControlExtensions.BindComboBoxEntities<Category>(owner.cbType, GetSession().GetCategories().ToList(), type, true);
	}

	#region VS Generated Methods Designer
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
		this.nameLbl = new System.Windows.Forms.Label();
		this.nameBox = new System.Windows.Forms.TextBox();
		this.codeBox = new System.Windows.Forms.TextBox();
		this.codeLbl = new System.Windows.Forms.Label();
		this.timePair = new DateRangePanel();
		this.colorButton = new System.Windows.Forms.Label();
		this.colorLbl = new System.Windows.Forms.Label();
		this.sunPlusChb = new System.Windows.Forms.CheckBox();
		this.optShiftIsPartOf = new System.Windows.Forms.RadioButton();
		this.optPartOfMustStaff = new System.Windows.Forms.RadioButton();
		this.sunPlusPanel = new System.Windows.Forms.Panel();
		this.chklMustStaff = new System.Windows.Forms.CheckedListBox();
		this.chklSunPlus = new System.Windows.Forms.CheckedListBox();
		this.typeLabel = new System.Windows.Forms.Label();
		this.cbType = new System.Windows.Forms.ComboBox();
		this.btnRenew = new System.Windows.Forms.Button();
		this.cupHoursLbl = new System.Windows.Forms.Label();
		this.cupHoursBox = new System.Windows.Forms.NumericUpDown();
		this.cupHLabel = new System.Windows.Forms.Label();
		this.nightchBox = new System.Windows.Forms.CheckBox();
		this.sunPlusPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.cupHoursBox)).BeginInit();
		this.SuspendLayout();
		// 
		// nameLbl
		// 
		this.nameLbl.AutoSize = true;
		this.nameLbl.BackColor = System.Drawing.Color.Transparent;
		this.nameLbl.Location = new System.Drawing.Point(15, 13);
		this.nameLbl.Name = "nameLbl";
		this.nameLbl.Size = new System.Drawing.Size(39, 13);
		this.nameLbl.TabIndex = 3;
		this.nameLbl.Text = "Name:";
		// 
		// nameBox
		// 
		this.nameBox.Location = new System.Drawing.Point(118, 10);
		this.nameBox.MaxLength = 20;
		this.nameBox.Name = "nameBox";
		this.nameBox.Size = new System.Drawing.Size(100, 20);
		this.nameBox.TabIndex = 0;
		// 
		// codeBox
		// 
		this.codeBox.Location = new System.Drawing.Point(118, 44);
		this.codeBox.MaxLength = 7;
		this.codeBox.Name = "codeBox";
		this.codeBox.Size = new System.Drawing.Size(100, 20);
		this.codeBox.TabIndex = 1;
		// 
		// codeLbl
		// 
		this.codeLbl.AutoSize = true;
		this.codeLbl.BackColor = System.Drawing.Color.Transparent;
		this.codeLbl.Location = new System.Drawing.Point(15, 47);
		this.codeLbl.Name = "codeLbl";
		this.codeLbl.Size = new System.Drawing.Size(70, 13);
		this.codeLbl.TabIndex = 5;
		this.codeLbl.Text = "Short code:";
		// 
		// timePair
		// 
		this.timePair.SetHasTimeSlots(true);
		this.timePair.BackColor = System.Drawing.Color.Transparent;
		this.timePair.SetPeriodKind(PeriodKind.None);
		this.timePair.Location = new System.Drawing.Point(238, 0);
		this.timePair.SetMinimumMinutes(0);
		this.timePair.Name = "timePair";
		this.timePair.SetCurrentDay(new System.DateTime(0L));
		this.timePair.Size = new System.Drawing.Size(212, 73);
		this.timePair.TabIndex = 4;
		// 
		// colorButton
		// 
		this.colorButton.BackColor = System.Drawing.Color.RoyalBlue;
		this.colorButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.colorButton.Location = new System.Drawing.Point(118, 84);
		this.colorButton.Name = "colorButton";
		this.colorButton.Size = new System.Drawing.Size(35, 13);
		this.colorButton.TabIndex = 2;
		this.colorButton.Click += new System.EventHandler(this.onBtnColorClick);
		// 
		// colorLbl
		// 
		this.colorLbl.AutoSize = true;
		this.colorLbl.BackColor = System.Drawing.Color.Transparent;
		this.colorLbl.Location = new System.Drawing.Point(15, 84);
		this.colorLbl.Name = "colorLbl";
		this.colorLbl.Size = new System.Drawing.Size(37, 13);
		this.colorLbl.TabIndex = 10;
		this.colorLbl.Text = "Color:";
		// 
		// sunPlusChb
		// 
		this.sunPlusChb.AutoSize = true;
		this.sunPlusChb.BackColor = System.Drawing.Color.Transparent;
		this.sunPlusChb.Location = new System.Drawing.Point(18, 168);
		this.sunPlusChb.Name = "sunPlusChb";
		this.sunPlusChb.Size = new System.Drawing.Size(154, 17);
		this.sunPlusChb.TabIndex = 7;
		this.sunPlusChb.Text = "Is or Must Staff operation";
		this.sunPlusChb.UseVisualStyleBackColor = false;
		this.sunPlusChb.CheckedChanged +=
			new System.EventHandler(
			delegate(object a, EventArgs e)
			{
				this.sunPlusPanel.Visible = sunPlusChb.Checked;
				if (!optShiftIsPartOf.Checked && !optPartOfMustStaff.Checked)
					optShiftIsPartOf.Checked = true;
				Invalidate(true);
			});
		/* 
		 * optShiftIsPartOf
		 */
		this.optShiftIsPartOf.AutoSize = true;
		this.optShiftIsPartOf.Location = new System.Drawing.Point(18, 7);
		this.optShiftIsPartOf.Name = "optShiftIsPartOf";
		this.optShiftIsPartOf.Size = new System.Drawing.Size(160, 17);
		this.optShiftIsPartOf.TabIndex = 0;
		this.optShiftIsPartOf.TabStop = true;
		this.optShiftIsPartOf.Text = "Shift is part of operation:";
		this.optShiftIsPartOf.UseVisualStyleBackColor = true;
		this.optShiftIsPartOf.CheckedChanged += new System.EventHandler(this.onSunPlusCheckedChanged);
		/* 
		 * optPartOfMustStaff
		 */
		this.optPartOfMustStaff.AutoSize = true;
		this.optPartOfMustStaff.Location = new System.Drawing.Point(222, 7);
		this.optPartOfMustStaff.Name = "optPartOfMustStaff";
		this.optPartOfMustStaff.Size = new System.Drawing.Size(137, 17);
		this.optPartOfMustStaff.TabIndex = 2;
		this.optPartOfMustStaff.TabStop = true;
		this.optPartOfMustStaff.Text = "Is part of must staff ops:";
		this.optPartOfMustStaff.UseVisualStyleBackColor = true;
		this.optPartOfMustStaff.CheckedChanged += new System.EventHandler(this.onSunPlusCheckedChanged);
		/* 
		 * sunPlusPanel
		 */
		this.sunPlusPanel.BackColor = System.Drawing.Color.Transparent;
		this.sunPlusPanel.Controls.Add(this.chklMustStaff);
		this.sunPlusPanel.Controls.Add(this.chklSunPlus);
		this.sunPlusPanel.Controls.Add(this.optShiftIsPartOf);
		this.sunPlusPanel.Controls.Add(this.optPartOfMustStaff);
		this.sunPlusPanel.Location = new System.Drawing.Point(0, 202);
		this.sunPlusPanel.Name = "sunPlusPanel";
		this.sunPlusPanel.Size = new System.Drawing.Size(450, 134);
		this.sunPlusPanel.TabIndex = 8;
		this.sunPlusPanel.Visible = false;
		/* 
		 * chklMustStaff
		 */
		this.chklMustStaff.CheckOnClick = true;
		this.chklMustStaff.FormattingEnabled = true;
		this.chklMustStaff.Location = new System.Drawing.Point(222, 30);
		this.chklMustStaff.Name = "chklMustStaff";
		this.chklMustStaff.Size = new System.Drawing.Size(195, 94);
		this.chklMustStaff.TabIndex = 3;
		/* 
		 * chklSunPlus
		 */
		this.chklSunPlus.CheckOnClick = true;
		this.chklSunPlus.FormattingEnabled = true;
		this.chklSunPlus.Location = new System.Drawing.Point(18, 30);
		this.chklSunPlus.Name = "chklSunPlus";
		this.chklSunPlus.Size = new System.Drawing.Size(195, 94);
		this.chklSunPlus.TabIndex = 1;
		/* 
		 * typeLabel
		 */
		this.typeLabel.BackColor = System.Drawing.Color.Transparent;
		this.typeLabel.Location = new System.Drawing.Point(235, 76);
		this.typeLabel.Name = "typeLabel";
		this.typeLabel.Size = new System.Drawing.Size(60, 32);
		this.typeLabel.TabIndex = 17;
		this.typeLabel.Text = "Group:";
		/* 
		 * cbType
		 */
		this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cbType.FormattingEnabled = true;
		this.cbType.Location = new System.Drawing.Point(323, 81);
		this.cbType.Name = "cbType";
		this.cbType.Size = new System.Drawing.Size(127, 21);
		this.cbType.TabIndex = 6;
		/* 
		 * btnRenew
		 */
		this.btnRenew.Image = Resources2.LoadBitmap05();
		this.btnRenew.Location = new System.Drawing.Point(282, 79);
		this.btnRenew.Name = "btnRenew";
		this.btnRenew.Size = new System.Drawing.Size(34, 23);
		this.btnRenew.TabIndex = 5;
		this.btnRenew.UseVisualStyleBackColor = true;
		this.btnRenew.Click +=
				new EventHandler(delegate(object a, EventArgs e)
				{
					Category ot = ControlExtensions.GetSelectedValue<Category>(cbType);
					ItemEditDialog shWz = new ItemEditDialog();
					try
					{
						if (shWz.ShowHostDialog() == System.Windows.Forms.DialogResult.OK)
							setcbType(ot);
					}
					finally
					{
						shWz.Dispose();
					}
				});
		/* 
		 * cupHoursLbl
		 */
		this.cupHoursLbl.AutoSize = true;
		this.cupHoursLbl.BackColor = System.Drawing.Color.Transparent;
		this.cupHoursLbl.Location = new System.Drawing.Point(15, 117);
		this.cupHoursLbl.Name = "cupHoursLbl";
		this.cupHoursLbl.Size = new System.Drawing.Size(103, 13);
		this.cupHoursLbl.TabIndex = 18;
		this.cupHoursLbl.Text = "Coverage Hours:";
		/* 
		 * cupHoursBox
		 */
		this.cupHoursBox.Increment = new decimal(new int[] {
        15,
        0,
        0,
        0});
		this.cupHoursBox.Location = new System.Drawing.Point(118, 115);
		this.cupHoursBox.Maximum = new decimal(new int[] {
        500,
        0,
        0,
        0});
		this.cupHoursBox.Name = "cupHoursBox";
		this.cupHoursBox.Size = new System.Drawing.Size(45, 20);
		this.cupHoursBox.TabIndex = 3;
		/* 
		 * cupHLabel
		 */
		this.cupHLabel.AutoSize = true;
		this.cupHLabel.BackColor = System.Drawing.Color.Transparent;
		this.cupHLabel.Location = new System.Drawing.Point(178, 117);
		this.cupHLabel.Name = "cupHLabel";
		this.cupHLabel.Size = new System.Drawing.Size(23, 13);
		this.cupHLabel.TabIndex = 20;
		this.cupHLabel.Text = "hrs.";
		/* 
		 * nightchBox
		 */
		this.nightchBox.AutoSize = true;
		this.nightchBox.BackColor = System.Drawing.Color.Transparent;
		this.nightchBox.Location = new System.Drawing.Point(18, 141);
		this.nightchBox.Name = "nightchBox";
		this.nightchBox.Size = new System.Drawing.Size(147, 17);
		this.nightchBox.TabIndex = 21;
		this.nightchBox.Text = "Counts as Night shift";
		this.nightchBox.UseVisualStyleBackColor = false;
		/* 
		 * ShiftWz
		 */
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.nightchBox);
		this.Controls.Add(this.cupHLabel);
		this.Controls.Add(this.cupHoursBox);
		this.Controls.Add(this.cupHoursLbl);
		this.Controls.Add(this.btnRenew);
		this.Controls.Add(this.cbType);
		this.Controls.Add(this.typeLabel);
		this.Controls.Add(this.sunPlusChb);
		this.Controls.Add(this.colorButton);
		this.Controls.Add(this.colorLbl);
		this.Controls.Add(this.sunPlusPanel);
		this.Controls.Add(this.timePair);
		this.Controls.Add(this.codeLbl);
		this.Controls.Add(this.nameLbl);
		this.Controls.Add(this.nameBox);
		this.Controls.Add(this.codeBox);
		this.Name = "ShiftWz";
		this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
		this.Size = new System.Drawing.Size(468, 339);
		this.sunPlusPanel.ResumeLayout(false);
		this.sunPlusPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.cupHoursBox)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion
}
