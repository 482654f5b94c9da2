/*
 * Lists up to three recent roster files whose paths come from application settings, newest first,
 * in a single-select list where the user can open one or save a copy elsewhere. The constructor
 * builds the controls, sets up the host form, fills the list and only then sets button state, so
 * the buttons start disabled until a row is picked. Opening goes through the main form, which must
 * close the current document first. Copy failures and other notices go through MessageDialogs,
 * whose static helpers show MessageBox dialogs captioned with the application name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SOLMERENRoster.Properties;

internal sealed class RecentFilesForm : ValidatingUserControl
{
	private IContainer container;

	/// <summary>
	/// Each item's Tag holds the FileInfo that the open and copy actions read back; MultiSelect is
	/// off, so SelectedItems[0] is the only possible selection.
	/// </summary>
	private OwnerDrawListView vlvLastFilesOpened;

	private ColumnHeader columnHeader1;

	private ColumnHeader columnHeader2;

	private ColumnHeader columnHeader3;

	private Label label1;

	/// <summary>
	/// Holds the list and both buttons, so hiding it when no file exists hides all of them
	/// together.
	/// </summary>
	private Panel pnlOpenFavorite;

	private Button btnSaveCopy;

	private Button btnOpen;

	public RecentFilesForm()
	{
		InitializeComponent();

		// The host form is fetched through GetHostForm on every use, and its settings are applied
		// before the list is filled.
		GetHostForm().AcceptButton = GetCancelButton();
		GetHostForm().ShowInTaskbar = true;
		GetHostForm().TopMost = true;

		SetHostText(Localizations.LastFilesOpened);
		// Must follow InitializeComponent because it adds items to the list created there; the
		// button update after it disables both buttons, since no row is selected yet.
		this.LoadRecentFiles();
		this.EnableDisableFavoritesButtons();
		GetHostForm().Shown += HostShown;

		GetHelpButton().Visible = false;
		GetOkButton().Visible = false;

		GetCancelButton().Text = Localizations.NoFavoritesMessage;
		SetHostStatus(Localizations.NoFilesOpenedYetMessage);

		// A count of zero here means none of the three settings paths pointed to an existing file.
		if (this.vlvLastFilesOpened.Items.Count == 0)
		{
			GetHostForm().hcs(new Size(450, 0));
		}
		GetHelpStrings().Add(btnSaveCopy, "btnSaveFavorite");
		GetHelpStrings().Add(btnOpen, "btnDeleteFavorite");

		SplashForm.RequestClose();
	}

	/// <summary>
	/// Builds one row per settings path that exists on disk, shows the name, a label and the last
	/// write time, sorts the rows and appends them to whatever the list already holds.
	/// </summary>
	public void LoadRecentFiles()
	{
		string text = SOLMERENRoster.Properties.Settings.Default.LastCopyOfFileSavedByUser;
		string text2 = SOLMERENRoster.Properties.Settings.Default.LastFileSavedByAutoSave;
		string text3 = SOLMERENRoster.Properties.Settings.Default.LastFileSavedByUser;
		var list = new List<ListViewItem>();

		// A missing file is skipped silently, so if only the auto-save file exists the list gets
		// exactly one row.
		if (File.Exists(text3))
		{
			FileInfo fileInfo = new FileInfo(text3);
			ListViewItem item = new ListViewItem(new string[]
			{
				fileInfo.Name,
				Localizations.LastSavedByUserMessage,
				fileInfo.LastWriteTime.ToString(Localizations.DateTimeFormat)});
			list.Add(item);
			item.Tag = fileInfo;
		}
		if (File.Exists(text2))
		{
			FileInfo fileInfo2 = new FileInfo(text2);
			string text4 = fileInfo2.Name;
			// Shows only the part of the name before the first underscore, so "Roster_1.xml" is
			// listed as "Roster".
			string[] array = text4.Split(new string[]
			{
				"_"
			}, StringSplitOptions.None);
			// Split always returns at least one element; the first is empty only when the name
			// starts with an underscore, as in "_a.xml", and then the full name is kept.
			if (array.Length > 0 && !string.IsNullOrEmpty(array[0]))
			{
				text4 = array[0];
			}
			var item2 = new ListViewItem(new string[]
			{
				text4,
				Localizations.LastBackupMessage,
				fileInfo2.LastWriteTime.ToString(Localizations.DateTimeFormat)
			});
			item2.Tag = fileInfo2;
			list.Add(item2);
		}
		if (File.Exists(text))
		{
			FileInfo fileInfo3 = new FileInfo(text);
			string text5 = fileInfo3.Name;
			string[] array2 = text5.Split(new string[]
			{
				"_"
			}, StringSplitOptions.None);
			if (array2.Length > 0 && !string.IsNullOrEmpty(array2[0]))
			{
				text5 = array2[0];
			}
			var item3 = new ListViewItem(new string[]
					{
						text5,
						Localizations.LastBackupMessage,
						fileInfo3.LastWriteTime.ToString(Localizations.DateTimeFormat)
					});
			item3.Tag = fileInfo3;
			list.Add(item3);
		}
		// The comparer compares the second item to the first, giving descending order: a file
		// written at 12:00 is listed above one written at 10:00.
		list.Sort((ListViewItem a, ListViewItem e) => (e.Tag as FileInfo).LastWriteTime.CompareTo((a.Tag as FileInfo).LastWriteTime));
		list.ForEach(delegate(ListViewItem lvi)
		{
			vlvLastFilesOpened.Items.Add(lvi);
		});

		if (this.vlvLastFilesOpened.Items.Count == 0)
		{
			this.pnlOpenFavorite.Visible = false;
		}
	}

	/// <summary>
	/// Returns true only when a row is selected, the current document closes and the selected file
	/// opens; any other outcome returns false and leaves the host open.
	/// </summary>
	private bool OpenProject()
	{
		if (this.vlvLastFilesOpened.SelectedIndices.Count > 0)
		{
			string fullName = (this.vlvLastFilesOpened.SelectedItems[0].Tag as FileInfo).FullName;
			// The && short-circuits, so OpenFile is never called when CloseDocument returns false.
			if (MainForm.GetInstance().CloseDocument() && MainForm.GetInstance().OpenFile(fullName))
			{
				// Files other than the last user save, such as the auto-save or copied file, get
				// chw, chu and chm called with true on the newly opened document.
				if (fullName != SOLMERENRoster.Properties.Settings.Default.LastFileSavedByUser)
				{
					MainForm.GetCurrentDocument().chw(true);
					MainForm.GetCurrentDocument().chu(true);
					MainForm.GetCurrentDocument().chm(true);
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Both buttons act on the selected row, so they are enabled only while one exists.
	/// </summary>
	private void EnableDisableFavoritesButtons()
	{
		bool enabled = this.vlvLastFilesOpened.SelectedItems.Count > 0;
		this.btnSaveCopy.Enabled = enabled;
		this.btnOpen.Enabled = enabled;
	}

	/// <summary>
	/// Copies the selected file to a path picked in a save dialog and shows a warning naming the
	/// destination if the copy fails.
	/// </summary>
	private void SaveFavoritesClick(object sender, EventArgs e)
	{
		if (this.vlvLastFilesOpened.SelectedIndices.Count == 0)
		{
			return;
		}
		string sourceFileName = (this.vlvLastFilesOpened.SelectedItems[0].Tag as FileInfo).FullName;
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		try
		{
			saveFileDialog.Filter = string.Format(Localizations.FileFilter, Localizations.AppName, Localizations.FileExtension);
			saveFileDialog.Title = Localizations.SaveSavedFilesCopyTooltip;
			saveFileDialog.DefaultExt = "xml";
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				string text = string.Empty;

				// The file may have been removed since the list was loaded, which is reported as
				// not found.
				if (File.Exists(sourceFileName))
				{
					// PathTooLongException derives from IOException, so its clause must stay ahead
					// of the IOException clause, with the general Exception clause last.
					try
					{
						// Passing true overwrites an existing destination; SaveFileDialog asks
						// before overwriting by default.
						File.Copy(sourceFileName, saveFileDialog.FileName, true);
					}
					catch (UnauthorizedAccessException ex)
					{
						ErrorLogger.LogError(ex);
						text = Localizations.SaveFileCopyErrorMessage2_UnauthorizedAccess;
					}
					catch (PathTooLongException ex2)
					{
						ErrorLogger.LogError(ex2);
						text = Localizations.SaveFileCopyErrorMessage2_PathTooLong;
					}
					catch (IOException ex3)
					{
						ErrorLogger.LogError(ex3);
						text = Localizations.SaveFileCopyErrorMessage2_IOException;
					}
					catch (Exception ex4)
					{
						ErrorLogger.LogError(ex4);
						text = Localizations.SaveFileCopyErrorMessage2_GeneralException;
					}
				}
				else
				{
					text = Localizations.SaveFileCopyErrorMessage2_FileNotFound;
				}

				// An empty text means the copy succeeded and no warning is shown.
				if (text != string.Empty)
				{
					MessageDialogs.ShowFormattedWarning(text, new string[]
					{
						saveFileDialog.FileName
					});
				}
			}
		}
		finally
		{
			saveFileDialog.Dispose();
		}
	}

	/// <summary>
	/// The host closes only on a successful open; on failure the list stays up for another choice.
	/// </summary>
	private void OpenFileClick(object sender, EventArgs e)
	{
		if (this.OpenProject())
		{
			CloseHost();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.container != null)
		{
			this.container.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the list, the column headers, the label and the two buttons inside one panel, with
	/// layout suspended until all are added. Changing the selection refreshes button state, and
	/// double-clicking a row performs a click on the open button, so both routes run the same open
	/// path.
	/// </summary>
	private void InitializeComponent()
	{
		vlvLastFilesOpened = new OwnerDrawListView();
		columnHeader1 = new System.Windows.Forms.ColumnHeader();
		columnHeader3 = new System.Windows.Forms.ColumnHeader();
		columnHeader2 = new System.Windows.Forms.ColumnHeader();
		label1 = new System.Windows.Forms.Label();
		pnlOpenFavorite = new System.Windows.Forms.Panel();
		btnOpen = new System.Windows.Forms.Button();
		btnSaveCopy = new System.Windows.Forms.Button();
		pnlOpenFavorite.SuspendLayout();
		SuspendLayout();

		//
		// vlvLastFilesOpened
		//
		vlvLastFilesOpened.SetAutoSizeSuppressed(false);
		vlvLastFilesOpened.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
					this.columnHeader1,
					this.columnHeader3,
					this.columnHeader2});
		vlvLastFilesOpened.SetDrawFlags(ListViewStyle.ProportionalReflectSize);
		vlvLastFilesOpened.FullRowSelect = true;
		vlvLastFilesOpened.SetSmallImages(null);
		vlvLastFilesOpened.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		vlvLastFilesOpened.Location = new System.Drawing.Point(23, 39);
		vlvLastFilesOpened.MultiSelect = false;
		vlvLastFilesOpened.Name = "vlvLastFilesOpened";
		vlvLastFilesOpened.OwnerDraw = true;
		vlvLastFilesOpened.Size = new System.Drawing.Size(422, 123);
		vlvLastFilesOpened.TabIndex = 2;
		vlvLastFilesOpened.UseCompatibleStateImageBehavior = false;
		vlvLastFilesOpened.View = System.Windows.Forms.View.Details;
		vlvLastFilesOpened.SelectedIndexChanged += delegate(object p0, EventArgs p1)
		{
			this.EnableDisableFavoritesButtons();
		};
		vlvLastFilesOpened.DoubleClick += delegate(object p0, EventArgs p1)
		{
			this.btnOpen.PerformClick();
		};

		//
		// columnHeader1
		//
		columnHeader1.Text = Localizations.FileNameColumnHeader;
		columnHeader1.Width = 157;
		//
		// columnHeader3
		//
		columnHeader3.Text = Localizations.ModifiedColumnHeader;
		columnHeader3.Width = 98;
		//
		// columnHeader2
		//
		columnHeader2.Text = Localizations.FilePathColumnHeader;
		columnHeader2.Width = 146;

		//
		// label1
		//
		label1.AutoSize = true;
		label1.BackColor = Color.Transparent;
		label1.Location = new System.Drawing.Point(20, 11);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(334, 13);
		label1.TabIndex = 4;
		label1.Text = "";
		//
		// pnlOpenFavorite
		//
		pnlOpenFavorite.BackColor = Color.Transparent;
		pnlOpenFavorite.Controls.Add(btnOpen);
		pnlOpenFavorite.Controls.Add(btnSaveCopy);
		pnlOpenFavorite.Controls.Add(vlvLastFilesOpened);
		pnlOpenFavorite.Controls.Add(label1);
		pnlOpenFavorite.Location = new System.Drawing.Point(3, 0);
		pnlOpenFavorite.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
		pnlOpenFavorite.Name = "pnlOpenFavorite";
		pnlOpenFavorite.Size = new System.Drawing.Size(498, 169);
		pnlOpenFavorite.TabIndex = 5;
		//
		// btnOpen
		//
		btnOpen.Image = Resources2.LoadBitmap40();
		btnOpen.Location = new System.Drawing.Point(451, 80);
		btnOpen.Name = "btnSaveFavorite";
		btnOpen.Size = new System.Drawing.Size(34, 25);
		btnOpen.TabIndex = 6;
		btnOpen.UseVisualStyleBackColor = true;
		btnOpen.Click += new System.EventHandler(OpenFileClick);
		//
		// btnSaveCopy
		//
		btnSaveCopy.Image = Resources2.LoadBitmap33();
		btnSaveCopy.Location = new System.Drawing.Point(451, 49);
		btnSaveCopy.Name = "btnDeleteFavorite";
		btnSaveCopy.Size = new System.Drawing.Size(34, 25);
		btnSaveCopy.TabIndex = 5;
		btnSaveCopy.UseVisualStyleBackColor = true;
		btnSaveCopy.Click += new System.EventHandler(SaveFavoritesClick);
		//
		// RecentFilesForm
		//
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(pnlOpenFavorite);
		Name = "frmLastFilesOpened";
		Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
		Size = new System.Drawing.Size(519, 172);
		pnlOpenFavorite.ResumeLayout(false);
		pnlOpenFavorite.PerformLayout();
		ResumeLayout(false);
	}

	/// <summary>
	/// Once the host is shown, this control is brought to the front and the host window activated.
	/// </summary>
	private void HostShown(object sender, EventArgs e)
	{
		this.BringToFront();
		GetHostForm().Activate();
	}
}

internal static class MessageDialogs
{
	public static void ShowCollectionMessage(ResultLog log)
	{
		// When messages exist, only they are shown as an error and records are skipped; records
		// are shown as a warning only when there are no messages.
		if (log.HasMessages())
		{
			StringBuilder errors = new StringBuilder();
			foreach (ErrorMessage message in log.GetMessages())
			{
				// Each entry becomes one line of the dialog text.
				errors.AppendLine(MessageFormatter.FormatValidationInfoMessage(message));
			}
			ShowErrorMessage(errors.ToString());
			return;
		}
		if (log.HasRecords())
		{
			StringBuilder warnings = new StringBuilder();
			foreach (ErrorInfo info in log.GetRecords())
			{
				warnings.AppendLine(MessageFormatter.FormatErrorInfoMessage(info));
			}
			ShowWarningMessage(warnings.ToString());
		}
	}

	public static void ShowErrorMessage(string text)
	{
		MessageBox.Show(text, Localizations.AppName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	public static void ShowFormattedError(string general, string[] p)
	{
		ShowErrorMessage(MessageFormatter.FormatWithArgs(general, p));
	}

	public static void ShowFormattedInfo(string general, string[] p)
	{
		ShowInfoMessage(MessageFormatter.FormatPrimaryResourceMessage(general, false, p));
	}

	public static void ShowInfoMessage(string text)
	{
		MessageBox.Show(text, Localizations.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
	}

	public static void ShowWarningMessage(string text)
	{
		MessageBox.Show(text, Localizations.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public static void ShowFormattedWarning(string general, string[] p)
	{
		ShowWarningMessage(MessageFormatter.FormatWithArgs(general, p));
	}

	/// <summary>
	/// Returns DialogResult.Yes or DialogResult.No from the two-button box.
	/// </summary>
	public static DialogResult ConfirmFormatted(string text, string[] p)
	{
		string messageText = MessageFormatter.FormatPrimaryResourceMessage(text, false, p);
		return MessageBox.Show(messageText, Localizations.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
	}

	public static DialogResult ShowQuestion(string text, MessageBoxButtons buttons, string[] p)
	{
		string messageText = MessageFormatter.FormatPrimaryResourceMessage(text, false, p);
		string caption = Localizations.AppName;
		return MessageBox.Show(messageText, caption, buttons, MessageBoxIcon.Exclamation);
	}

	/// <summary>
	/// Formats through FormatResourceMessage, whereas ConfirmFormatted uses
	/// FormatPrimaryResourceMessage; the dialog otherwise looks the same.
	/// </summary>
	public static DialogResult ConfirmYesNo(string text, string[] p)
	{
		string messageText = MessageFormatter.FormatResourceMessage(text, false, p);
		return MessageBox.Show(messageText, Localizations.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
	}
}
