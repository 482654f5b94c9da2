/*
 * Hosts the roster export panel, where the user picks a format (Excel, PDF, HTML or XML), a target
 * file, a view, a report kind and the groups to include, then runs the export on a background
 * worker. The constructor loads saved report settings into _options and fills the controls. The
 * radio-button handlers keep the choices consistent: the format limits the views, the report kind
 * limits the formats, and the group mode enables the draft option. On accept, CanExport validates
 * the input and may delete the target file. BuildRequest captures the control state into an
 * ExportRequest, and Export runs on the worker, marshalling every message back to the UI thread
 * with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace WelvaLin.SOLMERENRoster
{
	/// <summary>
	/// Relies on the base class for validation (ValidateControlCore, IsFormValid) and for the host
	/// window's buttons. OnAccept is the entry point that starts an export.
	/// </summary>
	internal sealed class ExportDialog : ValidatedUserControl
	{
		#region Fields
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtSheetName;
		private System.Windows.Forms.GroupBox grpView;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.RadioButton rbReplaceFile;
		private System.Windows.Forms.RadioButton rbAppendFile;
		private System.Windows.Forms.GroupBox grpFormat;
		private System.Windows.Forms.RadioButton rbExcel;
		private System.Windows.Forms.RadioButton rbPdf;
		private System.Windows.Forms.RadioButton rbHtml;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.PictureBox picIcon1;
		private System.Windows.Forms.PictureBox picIcon2;
		private System.Windows.Forms.PictureBox picIcon3;
		private System.Windows.Forms.GroupBox grpExcel;
		private System.Windows.Forms.RadioButton rbCurrentGroup;
		private System.Windows.Forms.GroupBox grpGroups;
		private System.Windows.Forms.RadioButton rbSelectedGroups;
		private System.Windows.Forms.Panel pnlGroups;
		private System.Windows.Forms.CheckedListBox lstGroups;
		private System.Windows.Forms.GroupBox grpReportKind;
		private System.Windows.Forms.RadioButton rbDetailed;
		private System.Windows.Forms.RadioButton rbStandard;
		private System.Windows.Forms.GroupBox grpDraft;
		private System.Windows.Forms.CheckBox chkDraft;
		private System.Windows.Forms.ComboBox cboView;
		private SymbolBox symFormat;
		private System.Windows.Forms.RadioButton rbXml;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		/// <summary>
		/// Report settings read from the export configuration. A confirmed options dialog replaces
		/// the whole object. BuildRequest then overwrites its path, name, groups and flags on every
		/// export and hands the same instance to the worker.
		/// </summary>
		private ReportRequest _options;
		/// <summary>
		/// Stays false until the constructor ends, so that checking rbExcel during setup does not
		/// run Format_CheckedChanged while cboView is still empty.
		/// </summary>
		private bool _initialized = false;
		#endregion

		#region Constructors
		/// <summary>
		/// The order of steps matters. The controls must exist before anything reads the
		/// configuration, and LoadViews must fill cboView before _initialized lets the format
		/// handlers read the selected view.
		/// </summary>
		public ExportDialog()
		{
			InitializeComponent();
			HiddenLayout.Place(this);

			// The help button becomes the accept button and is relabelled below, while the OK
			// button is hidden.
			GetWindow().AcceptButton = GetHelpButton();

			_options = GetConfiguration().GetExportSettings().GetReportRequest();

			txtSheetName.MaxLength = 21; // El limite de caracteres de Excel...
			// The theme name is sanitized first and then cut to the 21-character sheet limit. For
			// example, a 30-character name keeps only its first 21 characters, and a 10-character
			// name is kept whole.
			string name = InputSanitizer.Sanitize(GetTheme().GetName());
			int length = name.Length;
			if (length > 21)
			{
				length = 21;
			}

			txtSheetName.Text = name.Substring(0, length);

			// Only these two text boxes go through ValidateControlCore.
			GetValidatedControls().Add(txtFile);
			GetValidatedControls().Add(txtSheetName);

			// This fires Format_CheckedChanged, which returns at once because _initialized is
			// still false. UpdateFileOptions then hides the replace/append choice for the empty
			// path.
			rbExcel.Checked = true;
			UpdateFileOptions();
			GetOkButton().Visible = false;
			GetHelpButton().Text = FormatMessage(ResourceStrings.GetString(2000398607), new string[0]);
			btnOptions.Anchor = AnchorStyles.None;
			GetWindow().AddButton(btnOptions, 0);
			// Each configured group becomes a checkable item labelled with its name. BuildRequest
			// later reads the checked items back as SelectableItem<RosterGroup>.
			ComboHelper.FillCheckedList<RosterGroup>(lstGroups, GetConfiguration().GetGroups(), a => a.GetName(), null, false);
			grpDraft.Location = new Point(246, 59);
			// This fires ReportKind_CheckedChanged, which shows the view group, hides the draft
			// group and enables HTML and XML.
			rbStandard.Checked = true;
			GetTooltipTexts().Add(rbStandard, ResourceStrings.GetString(2000301733));
			GetTooltipTexts().Add(rbDetailed, ResourceStrings.GetString(2000301764));
			GetTooltipTexts().Add(lstGroups, ResourceStrings.GetString(2000302016));
			GetTooltipTexts().Add(rbExcel, ResourceStrings.GetString(2000301994));
			GetTooltipTexts().Add(rbPdf, ResourceStrings.GetString(2000301994));
			GetTooltipTexts().Add(rbHtml, ResourceStrings.GetString(2000301994));
			GetTooltipTexts().Add(rbXml, ResourceStrings.GetString(2000301994));
			GetTooltipTexts().Add(rbCurrentGroup, ResourceStrings.GetString(2000302076));
			GetTooltipTexts().Add(rbSelectedGroups, ResourceStrings.GetString(2000302062));
			GetTooltipTexts().Add(txtFile, ResourceStrings.GetString(2000301834));
			GetTooltipTexts().Add(rbReplaceFile, ResourceStrings.GetString(2000301862));
			GetTooltipTexts().Add(rbAppendFile, ResourceStrings.GetString(2000302066));
			GetTooltipTexts().Add(chkDraft, ResourceStrings.GetString(2000302008));
			GetTooltipTexts().Add(txtSheetName, ResourceStrings.GetString(2000301904));

			// Carga las vistas
			LoadViews(ViewKind.EmployeesView);

			// Habilita los eventos de cambio de formato
			_initialized = true;
		}
		#endregion


		#region Destructor
		/// <summary>
		/// Disposes the designer container, which owns notifyIcon.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		#endregion


		#region Windows Forms Designer generated code
		/// <summary>
		/// Designer layout. Every control takes its name and layout from resources. rbReplaceFile
		/// and rbCurrentGroup start checked. The HTML, PDF and Excel buttons are wired to
		/// Format_CheckedChanged; the group buttons, report-kind buttons, txtFile, btnBrowse and
		/// btnOptions are wired to their handlers below.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDialog));
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblName = new System.Windows.Forms.Label();
			this.txtSheetName = new System.Windows.Forms.TextBox();
			this.grpView = new System.Windows.Forms.GroupBox();
			this.cboView = new System.Windows.Forms.ComboBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.rbReplaceFile = new System.Windows.Forms.RadioButton();
			this.rbAppendFile = new System.Windows.Forms.RadioButton();
			this.grpFormat = new System.Windows.Forms.GroupBox();
			this.symFormat = new SymbolBox();
			this.rbXml = new System.Windows.Forms.RadioButton();
			this.picIcon3 = new System.Windows.Forms.PictureBox();
			this.picIcon1 = new System.Windows.Forms.PictureBox();
			this.picIcon2 = new System.Windows.Forms.PictureBox();
			this.rbHtml = new System.Windows.Forms.RadioButton();
			this.rbPdf = new System.Windows.Forms.RadioButton();
			this.rbExcel = new System.Windows.Forms.RadioButton();
			this.btnOptions = new System.Windows.Forms.Button();
			this.grpExcel = new System.Windows.Forms.GroupBox();
			this.rbCurrentGroup = new System.Windows.Forms.RadioButton();
			this.grpGroups = new System.Windows.Forms.GroupBox();
			this.rbSelectedGroups = new System.Windows.Forms.RadioButton();
			this.pnlGroups = new System.Windows.Forms.Panel();
			this.lstGroups = new System.Windows.Forms.CheckedListBox();
			this.grpReportKind = new System.Windows.Forms.GroupBox();
			this.rbDetailed = new System.Windows.Forms.RadioButton();
			this.rbStandard = new System.Windows.Forms.RadioButton();
			this.grpDraft = new System.Windows.Forms.GroupBox();
			this.chkDraft = new System.Windows.Forms.CheckBox();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.grpView.SuspendLayout();
			this.grpFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.symFormat)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon2)).BeginInit();
			this.grpExcel.SuspendLayout();
			this.grpGroups.SuspendLayout();
			this.pnlGroups.SuspendLayout();
			this.grpReportKind.SuspendLayout();
			this.grpDraft.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtFile
			// 
			this.txtFile.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.txtFile, ResourceStrings.GetString(2000398649));
			this.txtFile.Name = ResourceStrings.GetString(2000398649);
			this.txtFile.ReadOnly = true;
			this.txtFile.TabStop = false;
			this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
			// 
			// btnBrowse
			// 
			resources.ApplyResources(this.btnBrowse, ResourceStrings.GetString(2000398638));
			this.btnBrowse.Name = ResourceStrings.GetString(2000398638);
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, ResourceStrings.GetString(2000292361));
			this.lblName.BackColor = System.Drawing.Color.Transparent;
			this.lblName.Name = ResourceStrings.GetString(2000292361);
			// 
			// txtSheetName
			// 
			resources.ApplyResources(this.txtSheetName, ResourceStrings.GetString(2000398657));
			this.txtSheetName.Name = ResourceStrings.GetString(2000398657);
			// 
			// grpView
			// 
			this.grpView.BackColor = System.Drawing.Color.Transparent;
			this.grpView.Controls.Add(this.cboView);
			resources.ApplyResources(this.grpView, ResourceStrings.GetString(2000398708));
			this.grpView.Name = ResourceStrings.GetString(2000398708);
			this.grpView.TabStop = false;
			// 
			// cboView
			// 
			this.cboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboView.FormattingEnabled = true;
			resources.ApplyResources(this.cboView, ResourceStrings.GetString(2000398699));
			this.cboView.Name = ResourceStrings.GetString(2000398699);
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, ResourceStrings.GetString(2000322553));
			this.lblFile.BackColor = System.Drawing.Color.Transparent;
			this.lblFile.Name = ResourceStrings.GetString(2000322553);
			// 
			// rbReplaceFile
			// 
			resources.ApplyResources(this.rbReplaceFile, ResourceStrings.GetString(2000398491));
			this.rbReplaceFile.BackColor = System.Drawing.Color.Transparent;
			this.rbReplaceFile.Checked = true;
			this.rbReplaceFile.Name = ResourceStrings.GetString(2000398491);
			this.rbReplaceFile.TabStop = true;
			this.rbReplaceFile.UseVisualStyleBackColor = false;
			// 
			// rbAppendFile
			// 
			resources.ApplyResources(this.rbAppendFile, ResourceStrings.GetString(2000398477));
			this.rbAppendFile.BackColor = System.Drawing.Color.Transparent;
			this.rbAppendFile.Name = ResourceStrings.GetString(2000398477);
			this.rbAppendFile.TabStop = true;
			this.rbAppendFile.UseVisualStyleBackColor = false;
			// 
			// grpFormat
			// 
			this.grpFormat.BackColor = System.Drawing.Color.Transparent;
			this.grpFormat.Controls.Add(this.symFormat);
			this.grpFormat.Controls.Add(this.rbXml);
			this.grpFormat.Controls.Add(this.picIcon3);
			this.grpFormat.Controls.Add(this.picIcon1);
			this.grpFormat.Controls.Add(this.picIcon2);
			this.grpFormat.Controls.Add(this.rbHtml);
			this.grpFormat.Controls.Add(this.rbPdf);
			this.grpFormat.Controls.Add(this.rbExcel);
			resources.ApplyResources(this.grpFormat, ResourceStrings.GetString(2000318577));
			this.grpFormat.Name = ResourceStrings.GetString(2000318577);
			this.grpFormat.TabStop = false;
			// 
			// symFormat
			// 
			this.symFormat.SetActiveColor(System.Drawing.Color.Black);
			this.symFormat.BackColor = System.Drawing.Color.Transparent;
			this.symFormat.SetSymbol(FileCodes.FileCodeO);
			resources.ApplyResources(this.symFormat, ResourceStrings.GetString(2000398499));
			this.symFormat.SetIdleColor(System.Drawing.Color.Black);
			this.symFormat.Name = ResourceStrings.GetString(2000398499);
			this.symFormat.TabStop = false;
			// 
			// rbXml
			// 
			resources.ApplyResources(this.rbXml, ResourceStrings.GetString(2000398549));
			this.rbXml.Name = ResourceStrings.GetString(2000398549);
			this.rbXml.UseVisualStyleBackColor = true;
			// 
			// picIcon3
			// 
			this.picIcon3.Image = ImageResources.ResourceBitmap47();
			resources.ApplyResources(this.picIcon3, ResourceStrings.GetString(2000314939));
			this.picIcon3.Name = ResourceStrings.GetString(2000314939);
			this.picIcon3.TabStop = false;
			// 
			// picIcon1
			// 
			this.picIcon1.Image = ImageResources.ResourceBitmap59();
			resources.ApplyResources(this.picIcon1, ResourceStrings.GetString(2000317290));
			this.picIcon1.Name = ResourceStrings.GetString(2000317290);
			this.picIcon1.TabStop = false;
			// 
			// picIcon2
			// 
			this.picIcon2.Image = ImageResources.ResourceBitmap57();
			resources.ApplyResources(this.picIcon2, ResourceStrings.GetString(2000398534));
			this.picIcon2.Name = ResourceStrings.GetString(2000398534);
			this.picIcon2.TabStop = false;
			// 
			// rbHtml
			// 
			resources.ApplyResources(this.rbHtml, ResourceStrings.GetString(2000398577));
			this.rbHtml.Name = ResourceStrings.GetString(2000398577);
			this.rbHtml.UseVisualStyleBackColor = true;
			this.rbHtml.CheckedChanged += new System.EventHandler(this.Format_CheckedChanged);
			// 
			// rbPdf
			// 
			resources.ApplyResources(this.rbPdf, ResourceStrings.GetString(2000398563));
			this.rbPdf.Name = ResourceStrings.GetString(2000398563);
			this.rbPdf.UseVisualStyleBackColor = true;
			this.rbPdf.CheckedChanged += new System.EventHandler(this.Format_CheckedChanged);
			// 
			// rbExcel
			// 
			resources.ApplyResources(this.rbExcel, ResourceStrings.GetString(2000398572));
			this.rbExcel.Name = ResourceStrings.GetString(2000398572);
			this.rbExcel.UseVisualStyleBackColor = true;
			this.rbExcel.CheckedChanged += new System.EventHandler(this.Format_CheckedChanged);
			// 
			// btnOptions
			// 
			resources.ApplyResources(this.btnOptions, ResourceStrings.GetString(2000398367));
			this.btnOptions.Name = ResourceStrings.GetString(2000398367);
			this.btnOptions.UseVisualStyleBackColor = true;
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// grpExcel
			// 
			this.grpExcel.BackColor = System.Drawing.Color.Transparent;
			this.grpExcel.Controls.Add(this.rbReplaceFile);
			this.grpExcel.Controls.Add(this.rbAppendFile);
			this.grpExcel.Controls.Add(this.lblName);
			this.grpExcel.Controls.Add(this.txtSheetName);
			resources.ApplyResources(this.grpExcel, ResourceStrings.GetString(2000398349));
			this.grpExcel.Name = ResourceStrings.GetString(2000398349);
			this.grpExcel.TabStop = false;
			// 
			// rbCurrentGroup
			// 
			resources.ApplyResources(this.rbCurrentGroup, ResourceStrings.GetString(2000398379));
			this.rbCurrentGroup.Checked = true;
			this.rbCurrentGroup.Name = ResourceStrings.GetString(2000398379);
			this.rbCurrentGroup.TabStop = true;
			this.rbCurrentGroup.UseVisualStyleBackColor = true;
			this.rbCurrentGroup.CheckedChanged += new System.EventHandler(this.Groups_CheckedChanged);
			// 
			// grpGroups
			// 
			this.grpGroups.Controls.Add(this.rbSelectedGroups);
			this.grpGroups.Controls.Add(this.rbCurrentGroup);
			resources.ApplyResources(this.grpGroups, ResourceStrings.GetString(2000321760));
			this.grpGroups.Name = ResourceStrings.GetString(2000321760);
			this.grpGroups.TabStop = false;
			// 
			// rbSelectedGroups
			// 
			resources.ApplyResources(this.rbSelectedGroups, ResourceStrings.GetString(2000398410));
			this.rbSelectedGroups.Name = ResourceStrings.GetString(2000398410);
			this.rbSelectedGroups.UseVisualStyleBackColor = true;
			this.rbSelectedGroups.CheckedChanged += new System.EventHandler(this.Groups_CheckedChanged);
			// 
			// pnlGroups
			// 
			this.pnlGroups.Controls.Add(this.lstGroups);
			resources.ApplyResources(this.pnlGroups, ResourceStrings.GetString(2000398433));
			this.pnlGroups.Name = ResourceStrings.GetString(2000398433);
			// 
			// lstGroups
			// 
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.FormattingEnabled = true;
			resources.ApplyResources(this.lstGroups, ResourceStrings.GetString(2000394132));
			this.lstGroups.Name = ResourceStrings.GetString(2000394132);
			// 
			// grpReportKind
			// 
			this.grpReportKind.Controls.Add(this.rbDetailed);
			this.grpReportKind.Controls.Add(this.rbStandard);
			resources.ApplyResources(this.grpReportKind, ResourceStrings.GetString(2000394121));
			this.grpReportKind.Name = ResourceStrings.GetString(2000394121);
			this.grpReportKind.TabStop = false;
			// 
			// rbDetailed
			// 
			resources.ApplyResources(this.rbDetailed, ResourceStrings.GetString(2000394168));
			this.rbDetailed.Name = ResourceStrings.GetString(2000394168);
			this.rbDetailed.TabStop = true;
			this.rbDetailed.UseVisualStyleBackColor = true;
			this.rbDetailed.CheckedChanged += new System.EventHandler(this.ReportKind_CheckedChanged);
			// 
			// rbStandard
			// 
			resources.ApplyResources(this.rbStandard, ResourceStrings.GetString(2000394159));
			this.rbStandard.Name = ResourceStrings.GetString(2000394159);
			this.rbStandard.TabStop = true;
			this.rbStandard.UseVisualStyleBackColor = true;
			this.rbStandard.CheckedChanged += new System.EventHandler(this.ReportKind_CheckedChanged);
			// 
			// grpDraft
			// 
			this.grpDraft.BackColor = System.Drawing.Color.Transparent;
			this.grpDraft.Controls.Add(this.chkDraft);
			resources.ApplyResources(this.grpDraft, ResourceStrings.GetString(2000394205));
			this.grpDraft.Name = ResourceStrings.GetString(2000394205);
			this.grpDraft.TabStop = false;
			// 
			// chkDraft
			// 
			resources.ApplyResources(this.chkDraft, ResourceStrings.GetString(2000394229));
			this.chkDraft.Name = ResourceStrings.GetString(2000394229);
			this.chkDraft.UseVisualStyleBackColor = true;
			// 
			// notifyIcon
			// 
			resources.ApplyResources(this.notifyIcon, ResourceStrings.GetString(2000394222));
			// 
			// ExportDialog
			// 
			resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grpDraft);
			this.Controls.Add(this.grpReportKind);
			this.Controls.Add(this.pnlGroups);
			this.Controls.Add(this.grpGroups);
			this.Controls.Add(this.grpExcel);
			this.Controls.Add(this.btnOptions);
			this.Controls.Add(this.grpFormat);
			this.Controls.Add(this.lblFile);
			this.Controls.Add(this.grpView);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtFile);
			this.Name = ResourceStrings.GetString(2000394012);
			this.grpView.ResumeLayout(false);
			this.grpFormat.ResumeLayout(false);
			this.grpFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.symFormat)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picIcon2)).EndInit();
			this.grpExcel.ResumeLayout(false);
			this.grpExcel.PerformLayout();
			this.grpGroups.ResumeLayout(false);
			this.grpGroups.PerformLayout();
			this.pnlGroups.ResumeLayout(false);
			this.grpReportKind.ResumeLayout(false);
			this.grpReportKind.PerformLayout();
			this.grpDraft.ResumeLayout(false);
			this.grpDraft.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Methods

		/// <summary>
		/// Builds the filter, title and allowed-extension list for the checked format. A chosen
		/// file is accepted only if its extension exactly equals one entry of the '|'-separated
		/// list. Otherwise a warning shows the list and txtFile keeps its old value.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			string extensions = ResourceStrings.GetString(2000394103);

			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				if (rbExcel.Checked)
				{
					dialog.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000302036) })
						+ ResourceStrings.GetString(2000394083)
						+ FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000393883) })
						+ ResourceStrings.GetString(2000393868);
					extensions = ResourceStrings.GetString(2000393895);
					dialog.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000302036) });
					// Choosing an existing workbook raises no overwrite prompt here, because the
					// replace/append buttons decide what happens to it.
					dialog.OverwritePrompt = false;
				}
				else if (rbPdf.Checked)
				{
					dialog.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000311468) })
						+ ResourceStrings.GetString(2000393941);
					dialog.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000311468) });
					extensions = ResourceStrings.GetString(2000393934);
				}
				else if (rbHtml.Checked)
				{
					dialog.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000393973) })
						+ ResourceStrings.GetString(2000393952);
					dialog.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000393973) });
					extensions = ResourceStrings.GetString(2000393755);
				}
				else if (rbXml.Checked)
				{
					dialog.Filter = FormatMessage(ResourceStrings.GetString(2000311804), new string[] { ResourceStrings.GetString(2000393735) })
						+ ResourceStrings.GetString(2000393741);
					dialog.Title = FormatMessage(ResourceStrings.GetString(2000311640), new string[] { ResourceStrings.GetString(2000393735) });
					extensions = ResourceStrings.GetString(2000393766);
				}

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					string[] allowed = extensions.Split('|');
					if (allowed.Contains(Path.GetExtension(dialog.FileName)))
					{
						// Setting the text also raises txtFile_TextChanged. The explicit
						// UpdateFileOptions call repeats that refresh after the error mark is
						// cleared.
						txtFile.Text = dialog.FileName;
						ClearErrors(new TextBox[] { txtFile });
						UpdateFileOptions();
					}
					else
					{
						MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000301848), new string[] { extensions });
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the view combo and reselects the requested view. Outside Excel, the schedule
		/// and day views are removed and a request for either falls back to the employees view. For
		/// example, DayView with PDF checked leaves three items, with employees selected.
		/// </summary>
		private void LoadViews(ViewKind view)
		{
			// Construye el combo de selección de salida
			ViewItem employees = new ViewItem();
			employees.SetView(ViewKind.EmployeesView);
			employees.SetText(ResourceStrings.GetString(2000393997));

			ViewItem shift = new ViewItem();
			shift.SetView(ViewKind.ShiftView);
			shift.SetText(ResourceStrings.GetString(2000394047));

			ViewItem shift2 = new ViewItem();
			shift2.SetView(ViewKind.ShiftView2);
			shift2.SetText(ResourceStrings.GetString(2000394025));

			ViewItem day = new ViewItem();
			day.SetView(ViewKind.DayView);
			day.SetText(ResourceStrings.GetString(2000394075));

			ViewItem schedule = new ViewItem();
			schedule.SetView(ViewKind.ScheduleView);
			schedule.SetText(ResourceStrings.GetString(2000394053));

			ViewItem[] items = { employees, shift, shift2, day, schedule };

			// Fuera de Excel filtra algunas vistas
			if (rbExcel.Checked == false)
			{
				if (view == ViewKind.ScheduleView || view == ViewKind.DayView)
				{
					view = ViewKind.EmployeesView;
				}
				items = items.Where(a => a.GetView() != ViewKind.ScheduleView && a.GetView() != ViewKind.DayView).ToArray();
			}
			// First cannot fail here, because every view that could have been removed has already
			// been remapped to EmployeesView.
			ViewItem selected = items.First(a => a.GetView() == view);
			ComboHelper.FillComboBox<ViewItem>(cboView, items, a => LocalizedText.LookupTextOther(a.GetText(), new string[0]), selected, false);
		}

		/// <summary>
		/// Stops if validation, the group check or the file deletion in CanExport fails. Otherwise
		/// it shows the wait cursor, disables the accept and options buttons, and starts the worker
		/// with a request built on the UI thread.
		/// </summary>
		protected override void OnAccept()
		{
			base.OnAccept();

			if (CanExport() == false)
			{
				return;
			}

			Cursor = Cursors.WaitCursor;
			GetHelpButton().Enabled = false;
			btnOptions.Enabled = false;

			try
			{
				BackgroundWorker worker = new BackgroundWorker();
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
				worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
				worker.RunWorkerAsync(BuildRequest());
			}
			catch (Exception ex)
			{
				// Reached only if building or starting the worker throws. The error is logged and
				// shown, and the cursor is reset.
				HandleError(ex);
				Cursor = Cursors.Default;
			}
		}

		// Proceso asincronico de exportación
		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread, so Export must not touch controls directly.
			Export(e.Argument as ExportRequest);
		}

		// Termino asincronico de exportación
		private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs after Export returns. The options button comes back only for non-XML formats,
			// matching Format_CheckedChanged. UpdateFileOptions runs again because the export may
			// have created the file, which makes append available.
			Cursor = Cursors.Default;
			GetHelpButton().Enabled = true;
			btnOptions.Enabled = !rbXml.Checked;
			UpdateFileOptions();
		}

		/// <summary>
		/// Returns true when no error text is set. A file path is always required, while the sheet
		/// name is checked only for Excel: it must be non-empty and must pass
		/// InputSanitizer.IsSanitized.
		/// </summary>
		protected override bool ValidateControlCore(Control control, out string error)
		{
			error = string.Empty;

			if (control == txtFile && ComboHelper.IsEmpty(txtFile))
			{
				error = FormatText(ResourceStrings.GetString(2000301733), new string[] { GetFormatName() });
			}
			else if (control == txtSheetName && rbExcel.Checked)
			{
				if (ComboHelper.IsEmpty(txtSheetName))
				{
					error = FormatText(ResourceStrings.GetString(2000301764), new string[0]);
				}
				else if (InputSanitizer.IsSanitized(txtSheetName.Text) == false)
				{
					error = FormatText(ResourceStrings.GetString(2000301904), new string[0]);
				}
			}

			return error == string.Empty;
		}

		/// <summary>
		/// Checks run in order: control validation, then at least one checked group in
		/// selected-groups mode, then handling of an existing target. The existing file is deleted
		/// unless an Excel export is appending.
		/// </summary>
		private bool CanExport()
		{
			if (IsFormValid() == false)
			{
				return false;
			}

			if (rbSelectedGroups.Checked && lstGroups.CheckedIndices.Count == 0)
			{
				GetWindow().ShowMessage(ResourceStrings.GetString(2000290827));
				return false;
			}

			if (rbExcel.Checked == false || rbReplaceFile.Checked == true)
			{
				string file = txtFile.Text;

				if (File.Exists(file) == true)
				{
					// Evita problemas con win32
					if (file.Length >= 260)
					{
						MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000334584), new string[] { file, "260" });
						return false;
					}

					try
					{
						// Each failure is logged, and a message is chosen by exception type,
						// before the export is cancelled.
						File.Delete(file);
					}
					catch (UnauthorizedAccessException ex)
					{
						ErrorLog.LogException(ex);
						MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000302062), new string[] { file });
						return false;
					}
					catch (IOException ex)
					{
						ErrorLog.LogException(ex);
						MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000302016), new string[] { file });
						return false;
					}
					catch (Exception ex)
					{
						ErrorLog.LogException(ex);
						MessageDialogs.ShowErrorFormatted(ResourceStrings.GetString(2000301994), new string[] { GetFormatName() });
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Logs the exception, shows a generic export error naming the current format, then passes
		/// the exception to ErrorReporter.
		/// </summary>
		private void HandleError(Exception ex)
		{
			ErrorLog.LogException(ex);
			MessageDialogs.ShowErrorFormatted(ResourceStrings.GetString(2000301994), new string[] { GetFormatName() });
			ErrorReporter.ShowErrorMessage(ex);
		}

		/// <summary>
		/// Maps the checked format to its display name. HTML is the final fallback when none of the
		/// other three is checked.
		/// </summary>
		private string GetFormatName()
		{
			return rbExcel.Checked == true ? ResourceStrings.GetString(2000302036) : rbXml.Checked == true ? ResourceStrings.GetString(2000393824)
				: rbPdf.Checked == true ? ResourceStrings.GetString(2000311468) : ResourceStrings.GetString(2000393838);
		}

		// Exporta
		private void Export(ExportRequest request)
		{
			try
			{
				// Aplica la cultura de la aplicación al hilo de la exportación
				Thread.CurrentThread.CurrentUICulture = AppConfig.GetUiCulture();
				Thread.CurrentThread.CurrentCulture = AppConfig.GetUiCulture();

				ReportRequest options = request.GetOptions();
				ReportBase2 report = ReportFactory.Create(request.GetSheetMode(), request.GetFormat(), request.GetViewKind());
				options.SetIsSorted(true);

				ValidationReport result = report.Export(options);

				// When IsDirty is false, the result is shown and its errors are reported. When it
				// is true, only XML exports show an information message.
				if (result.IsDirty() == false)
				{
					Invoke((MethodInvoker)delegate { MessageDialogs.ShowReport(result); ErrorReporter.ReportErrors(result); });
				}
				else
				{
					if (request.GetFormat() == ExportFormat.Xml)
					{
						Invoke((MethodInvoker)delegate { MessageDialogs.ShowInformationFormatted(ResourceStrings.GetString(2000301733), new string[0]); });
					}
				}
			}
			catch (Win32Exception ex)
			{
				Invoke((MethodInvoker)delegate
				{
					// The exception's native code is compared with 0x483 to choose between a
					// format-specific warning and logging plus an information message.
					if (ex.NativeErrorCode == 0x483)
					{
						ErrorLog.LogException(ex);
						MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000302076), new string[] { GetFormatName() });
					}
					else
					{
						ErrorLog.WriteLog(ex, ResourceStrings.GetString(2000393773));
						MessageDialogs.ShowInformationFormatted(ResourceStrings.GetString(2000301733), new string[0]);
					}
				});
			}
			catch (Exception ex)
			{
				Invoke((MethodInvoker)delegate { HandleError(ex); });
			}
		}

		private void txtFile_TextChanged(object sender, EventArgs e)
		{
			UpdateFileOptions();
		}

		/// <summary>
		/// Append only makes sense for an existing file. When the path does not exist, both choices
		/// are hidden and replace is forced.
		/// </summary>
		private void UpdateFileOptions()
		{
			if (File.Exists(txtFile.Text) == true)
			{
				rbAppendFile.Visible = rbReplaceFile.Visible = true;
				rbReplaceFile.Enabled = true;
				rbAppendFile.Enabled = true;
			}
			else
			{
				rbAppendFile.Visible = rbReplaceFile.Visible = false;
				rbReplaceFile.Checked = true;
				rbReplaceFile.Enabled = true;
				rbAppendFile.Enabled = false; /* Si el archivo no existe, no puede usar la plantilla! */
			}
		}

		// Ajusta las opciones segun el formato de salida
		private void Format_CheckedChanged(object sender, EventArgs e)
		{
			// After the early exit, the current view is kept when still allowed, the controls that
			// XML ignores are disabled, and the sheet options appear only for Excel. A non-empty
			// path then has its extension changed to match the format.
			if (_initialized == false)
			{
				return;
			}

			ViewKind view = ComboHelper.GetSelectedItem<ViewItem>(cboView).GetView();
			LoadViews(view);

			grpReportKind.Enabled = !rbXml.Checked;
			grpView.Enabled = !rbXml.Checked;
			btnOptions.Enabled = !rbXml.Checked;

			grpExcel.Visible = rbExcel.Checked;

			Invalidate(true);

			if (string.IsNullOrEmpty(txtFile.Text) == true)
			{
				return;
			}

			try
			{
				if (rbPdf.Checked == true)
				{
					txtFile.Text = Path.ChangeExtension(txtFile.Text, ResourceStrings.GetString(2000393807));
				}
				else if (rbHtml.Checked == true)
				{
					txtFile.Text = Path.ChangeExtension(txtFile.Text, ResourceStrings.GetString(2000300195));
				}
				else if (rbExcel.Checked == true)
				{
					txtFile.Text = Path.ChangeExtension(txtFile.Text, ResourceStrings.GetString(2000393845));
				}
				else if (rbXml.Checked == true)
				{
					txtFile.Text = Path.ChangeExtension(txtFile.Text, ResourceStrings.GetString(2000295674));
				}
			}
			catch (Exception)
			{
				/* La ruta o archivo contiene un caracter inválido. */
				txtFile.Text = string.Empty;
			}

			/* El XML solo se genera con el informe estándar */
			if (sender == rbXml && rbXml.Checked == true)
			{
				rbStandard.Checked = true;
			}
		}

		/// <summary>
		/// Every view other than employees opens the options dialog in shift mode. _options changes
		/// only when the dialog returns OK.
		/// </summary>
		private void btnOptions_Click(object sender, EventArgs e)
		{
			ViewKind view = ComboHelper.GetSelectedItem<ViewItem>(cboView).GetView();

			using (ChoiceDialog dialog = new ChoiceDialog(view == ViewKind.EmployeesView ? ViewKind.EmployeesView : ViewKind.ShiftView, _options, false))
			{
				if (dialog.ShowWindowDialog() == DialogResult.OK)
				{
					_options = dialog.GetResult();
				}
			}
		}

		/// <summary>
		/// Snapshots the controls so the worker never reads them. The current group mode exports
		/// only the theme group, and the selected mode exports the checked list items. Draft is set
		/// only while chkDraft is enabled and checked. Format stays Excel if no format button is
		/// checked.
		/// </summary>
		private ExportRequest BuildRequest()
		{
			List<RosterGroup> groups = new List<RosterGroup>();

			if (rbCurrentGroup.Checked)
			{
				groups.Add(GetTheme());
			}
			else
			{
				foreach (object item in lstGroups.CheckedItems)
				{
					groups.Add((item as SelectableItem<RosterGroup>).GetValue());
				}
			}

			ReportRequest options = _options == null ? new ReportRequest() : _options;

			options.SetOutputPath(txtFile.Text);
			options.SetName(txtSheetName.Text);
			options.SetGroups(groups.ToArray());
			options.SetIsCompact(rbSelectedGroups.Checked);
			options.SetIsDraft(chkDraft.Enabled == true && chkDraft.Checked == true);

			ExportFormat format = ExportFormat.Excel;
			if (rbExcel.Checked == true)
			{
				format = ExportFormat.Excel;
			}
			else if (rbPdf.Checked == true)
			{
				format = ExportFormat.PDF;
			}
			else if (rbHtml.Checked == true)
			{
				format = ExportFormat.Html;
			}
			else if (rbXml.Checked == true)
			{
				format = ExportFormat.Xml;
			}

			ViewItem view = ComboHelper.GetSelectedItem<ViewItem>(cboView);
			ReportKind kind = (rbStandard.Checked == true ? ReportKind.Standard : ReportKind.Detailed);

			ExportRequest request = new ExportRequest();
			request.SetOptions(options);
			request.SetSheetMode(kind);
			request.SetViewKind(view.GetView());
			request.SetFormat(format);
			return request;
		}

		/// <summary>
		/// Shows the group list only in selected-groups mode. Draft is allowed only there, and
		/// leaving that mode clears the draft checkbox.
		/// </summary>
		private void Groups_CheckedChanged(object sender, EventArgs e)
		{
			pnlGroups.Visible = rbSelectedGroups.Checked;
			GetWindow().Invalidate(true);

			chkDraft.Enabled = !rbCurrentGroup.Checked;
			if (!chkDraft.Enabled)
			{
				chkDraft.Checked = false;
			}
		}

		/// <summary>
		/// The standard kind shows the view selector and hides the draft box, while the detailed
		/// kind does the reverse. The detailed kind also disables HTML and XML and moves a checked
		/// one of them to PDF.
		/// </summary>
		private void ReportKind_CheckedChanged(object sender, EventArgs e)
		{
			bool standard = rbStandard.Checked;

			grpView.Visible = standard;
			grpDraft.Visible = !standard;

			rbXml.Enabled = rbHtml.Enabled = standard;
			if (rbHtml.Checked == true || rbXml.Checked == true)
			{
				if (standard == false)
				{
					rbPdf.Checked = true;
				}
			}
		}
		#endregion

		#region Inner classes

		/// <summary>
		/// Pairs a view with its resource text. LoadViews localizes that text when it fills the
		/// combo.
		/// </summary>
		private sealed class ViewItem
		{
			private string _text;
			private ViewKind _view;

			public string GetText()
			{
				return _text;
			}

			public void SetText(string value)
			{
				_text = value;
			}

			public ViewKind GetView()
			{
				return _view;
			}

			public void SetView(ViewKind value)
			{
				_view = value;
			}
		}

		/// <summary>
		/// Carries the options, format, view and report kind from the UI thread to Export as the
		/// worker argument.
		/// </summary>
		private sealed class ExportRequest
		{
			private ReportRequest _options;
			private ExportFormat _format;
			private ViewKind _viewKind;
			private ReportKind _sheetMode;

			public ReportRequest GetOptions()
			{
				return _options;
			}

			public void SetOptions(ReportRequest value)
			{
				_options = value;
			}

			public ExportFormat GetFormat()
			{
				return _format;
			}

			public void SetFormat(ExportFormat value)
			{
				_format = value;
			}

			public ViewKind GetViewKind()
			{
				return _viewKind;
			}

			public void SetViewKind(ViewKind value)
			{
				_viewKind = value;
			}

			public ReportKind GetSheetMode()
			{
				return _sheetMode;
			}

			public void SetSheetMode(ReportKind value)
			{
				_sheetMode = value;
			}
		}
		#endregion
	}
}
