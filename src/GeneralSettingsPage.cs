/*
 * Holds an exception that carries a detail string, a metric that scores runs of consecutive
 * flagged shifts, two settings pages, and an undoable command that takes a booking off its day.
 * The settings pages move values between their controls and Properties.Settings.Default:
 * LoadSettings copies the stored values into the controls at construction and in OnBeforeSave, and
 * OnBeforeLoad writes the control values back. StreakScorer.GetVersion must run before BuildKey,
 * because BuildKey reads the counters that GetVersion fills. ProxyCommand records the affected
 * days or groups in context when it is built; OnBegin removes the booking and OnEnd puts it back.
 */
#pragma warning disable CS1591

using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The constructor sets only the message, so GetDetailText returns null until SetDetailText has
/// stored a value.
/// </summary>
internal sealed class DetailedException : Exception
{
	private string detailText;

	public DetailedException(string message) : base(message)
	{
	}

	/// <summary>
	/// Gets the detail text associated with the exception.
	/// </summary>
	/// <returns></returns>
	public string GetDetailText()
	{
		return this.detailText;
	}

	private void SetDetailText(string value)
	{
		detailText = value;
	}
}

[MetadataAttribute("CSTD0016", "CSTW0016", "CST0019", Priority = 16)]
internal sealed class StreakScorer : MetricBase
{
	/// <summary>
	/// Number of separate runs that went past the limit; it goes up once per run, when the run
	/// reaches limit + 1.
	/// </summary>
	private int nbSqlRestOpGreaterThanMaxCache;

	/// <summary>
	/// Number of shifts past the limit, summed over all runs; it drives both the score and the
	/// message.
	/// </summary>
	private int maxConsecutiveSqlRestOp;

	public StreakScorer(EmployeeRosterItem owner, ElementState filter) : base(owner, filter)
	{
	}

	/// <summary>
	/// Counts the days that go beyond the allowed run of consecutive flagged days.
	/// </summary>
	/// <returns>Something bigger than 0 if the validation fails; 0 otherwise.</returns>
	public override uint GetVersion()
	{
		// The allowed run length, also kept in count so that BuildKey can show it.
		var numberOfSqlRest = this.filter.GetFirstValue();
		this.count = numberOfSqlRest;
		this.isEnabled = true;
		this.version = new uint?(0U);
		var simulation_list = this.filter.GetExtras()[0] as RosterGroup;
		this.maxConsecutiveSqlRestOp = 0;
		this.nbSqlRestOpGreaterThanMaxCache = 0;
		var zero = 0;
		// Example with limit 2 and shifts F F F F - F F F: the first run counts one run and 2
		// excess shifts, the second makes 2 runs and 3 excess shifts, so the score is 3 times the
		// duration.
		foreach (var cell in simulation_list.GetShifts())
		{
			if (this.owner.GetTemplate().HasEntryFor(cell))
			{
				zero++;
				if (zero == numberOfSqlRest + 1)
				{
					this.nbSqlRestOpGreaterThanMaxCache++;
				}

				if (zero > numberOfSqlRest)
				{
					this.maxConsecutiveSqlRestOp++;
				}
			}
			else
			{
				// Any shift without a template entry ends the current run, so runs are never
				// joined across a gap.
				zero = 0;
			}
		}

		if (this.maxConsecutiveSqlRestOp > 0)
		{
			// isEnabled set to false marks a failed check; BuildKey only builds a message in that
			// state.
			this.version = new uint?((uint)(this.maxConsecutiveSqlRestOp * this.filter.GetDuration()));
			this.isEnabled = false;
		}

		// The score stays 0 when no shift went past the limit.
		return this.version.Value;
	}

	protected override string BuildKey()
	{
		if (this.isEnabled)
		{
			return string.Empty;
		}

		// The format receives the limit, the number of runs over it, and the number of excess
		// shifts, in that order.
		var format = ResourceStrings.GetString(2000306047);
		var array = new string[3];
		array[0] = this.count.ToString();
		array[1] = this.nbSqlRestOpGreaterThanMaxCache.ToString();
		array[2] = this.maxConsecutiveSqlRestOp.ToString();
		return FormatKey(format, array);
	}
}

internal sealed class GeneralSettingsPage : TooltipBaseForm
{
	private readonly IContainer components;

	private global::System.Windows.Forms.Label maxNumberOfRecentFilesLabel;

	private global::System.Windows.Forms.NumericUpDown numericUpDownMaxNbRecent;

	private global::System.Windows.Forms.GroupBox groupBoxMaximumNumber;

	private GroupBox groupBoxGeneral;

	private global::System.Windows.Forms.NumericUpDown numericUpDownCommand;

	private global::System.Windows.Forms.Label labelCommand;

	private CheckBox checkBoxAutoUpdate;

	private Panel panelMain;

	/// <summary>
	/// Initializes a new instance of the <see cref="GeneralSettingsPage" /> class.
	/// 
	/// </summary>
	public GeneralSettingsPage()
		: base(false)
	{
		// The checkbox text is set after InitializeComponent, whose ApplyResources call would
		// otherwise overwrite it.
		this.InitializeComponent();
		var checkBox = this.checkBoxAutoUpdate;
		string format = ResourceStrings.GetString(2000312561);
		string[] array = new string[1];
		array[0] = ResourceStrings.GetString(2000336770);
		checkBox.Text = this.FormatLabel(format, array);
		this.LoadSettings();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		var componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsPage));
		this.maxNumberOfRecentFilesLabel = new global::System.Windows.Forms.Label();
		this.numericUpDownMaxNbRecent = new global::System.Windows.Forms.NumericUpDown();
		this.groupBoxMaximumNumber = new global::System.Windows.Forms.GroupBox();
		this.groupBoxGeneral = new global::System.Windows.Forms.GroupBox();
		this.numericUpDownCommand = new global::System.Windows.Forms.NumericUpDown();
		this.labelCommand = new global::System.Windows.Forms.Label();
		this.checkBoxAutoUpdate = new global::System.Windows.Forms.CheckBox();
		this.panelMain = new global::System.Windows.Forms.Panel();
		((global::System.ComponentModel.ISupportInitialize)this.numericUpDownMaxNbRecent).BeginInit();
		this.groupBoxMaximumNumber.SuspendLayout();
		this.groupBoxGeneral.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.numericUpDownCommand).BeginInit();
		this.panelMain.SuspendLayout();
		this.SuspendLayout();
		componentResourceManager.ApplyResources(this.maxNumberOfRecentFilesLabel, ResourceStrings.GetString(2000292361));
		this.maxNumberOfRecentFilesLabel.Name = ResourceStrings.GetString(2000292361);
		componentResourceManager.ApplyResources(this.numericUpDownMaxNbRecent, ResourceStrings.GetString(2000312547));
		this.numericUpDownMaxNbRecent.Maximum = new decimal(new int[]
		{
			10,
			0,
			0,
			0
		});
		this.numericUpDownMaxNbRecent.Name = ResourceStrings.GetString(2000312547);
		this.toolTip.SetToolTip(this.numericUpDownMaxNbRecent, componentResourceManager.GetString(ResourceStrings.GetString(2000312345)));
		this.groupBoxMaximumNumber.Controls.Add(this.numericUpDownMaxNbRecent);
		this.groupBoxMaximumNumber.Controls.Add(this.maxNumberOfRecentFilesLabel);
		componentResourceManager.ApplyResources(this.groupBoxMaximumNumber, ResourceStrings.GetString(2000318713));
		this.groupBoxMaximumNumber.Name = ResourceStrings.GetString(2000318713);
		this.groupBoxMaximumNumber.TabStop = false;
		this.groupBoxGeneral.Controls.Add(this.numericUpDownCommand);
		this.groupBoxGeneral.Controls.Add(this.labelCommand);
		componentResourceManager.ApplyResources(this.groupBoxGeneral, ResourceStrings.GetString(2000318577));
		this.groupBoxGeneral.Name = ResourceStrings.GetString(2000318577);
		this.groupBoxGeneral.TabStop = false;
		componentResourceManager.ApplyResources(this.numericUpDownCommand, ResourceStrings.GetString(2000312383));
		this.numericUpDownCommand.Maximum = new decimal(new int[]
		{
			300,
			0,
			0,
			0
		});
		this.numericUpDownCommand.Name = ResourceStrings.GetString(2000312383);
		this.toolTip.SetToolTip(this.numericUpDownCommand, componentResourceManager.GetString(ResourceStrings.GetString(2000312400)));
		componentResourceManager.ApplyResources(this.labelCommand, ResourceStrings.GetString(2000322553));
		this.labelCommand.Name = ResourceStrings.GetString(2000322553);
		componentResourceManager.ApplyResources(this.checkBoxAutoUpdate, ResourceStrings.GetString(2000312397));
		this.checkBoxAutoUpdate.Name = ResourceStrings.GetString(2000312397);
		this.toolTip.SetToolTip(this.checkBoxAutoUpdate, componentResourceManager.GetString(ResourceStrings.GetString(2000312425)));
		this.checkBoxAutoUpdate.UseVisualStyleBackColor = true;
		componentResourceManager.ApplyResources(this.panelMain, ResourceStrings.GetString(2000292244));
		this.panelMain.Controls.Add(this.groupBoxGeneral);
		this.panelMain.Controls.Add(this.groupBoxMaximumNumber);
		this.panelMain.Controls.Add(this.checkBoxAutoUpdate);
		this.panelMain.Name = ResourceStrings.GetString(2000292244);
		componentResourceManager.ApplyResources(this, ResourceStrings.GetString(2000292391));
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panelMain);
		this.Name = ResourceStrings.GetString(2000308109);
		((global::System.ComponentModel.ISupportInitialize)this.numericUpDownMaxNbRecent).EndInit();
		this.groupBoxMaximumNumber.ResumeLayout(false);
		this.groupBoxMaximumNumber.PerformLayout();
		this.groupBoxGeneral.ResumeLayout(false);
		this.groupBoxGeneral.PerformLayout();
		((global::System.ComponentModel.ISupportInitialize)this.numericUpDownCommand).EndInit();
		this.panelMain.ResumeLayout(false);
		this.panelMain.PerformLayout();
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Control values go into the settings first, then the recent-document list and the command
	/// history are trimmed.
	/// </summary>
	public override void OnBeforeLoad()
	{
		global::SOLMERENRoster.Properties.Settings.Default.MaxNbRecentFiles = (int)this.numericUpDownMaxNbRecent.Value;
		global::SOLMERENRoster.Properties.Settings.Default.MaxNbCommands = (int)this.numericUpDownCommand.Value;
		global::SOLMERENRoster.Properties.Settings.Default.CheckForLatestVersion = this.checkBoxAutoUpdate.Checked;
		SettingsManager.TrimRecentDocuments();
		CommandHistory.GetInstance().Trim();
	}

	public override void OnBeforeSave()
	{
		this.LoadSettings();
	}

	/// <summary>
	/// Configure le Dialog avec les paramètres enregistrés.
	/// </summary>
	private void LoadSettings()
	{
		// NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum..Maximum,
		// so a stored value above 10 or 300 makes this fail.
		this.numericUpDownMaxNbRecent.Value = (decimal)global::SOLMERENRoster.Properties.Settings.Default.MaxNbRecentFiles;
		this.numericUpDownCommand.Value = (decimal)global::SOLMERENRoster.Properties.Settings.Default.MaxNbCommands;
		this.checkBoxAutoUpdate.Checked = global::SOLMERENRoster.Properties.Settings.Default.CheckForLatestVersion;
	}
}

internal sealed class ProxySettingsPage : TooltipBaseForm
{
	/// <summary>
	/// Guards textBoxProxy_TextChanged against re-entry, because setting textBoxProxyHost.Text
	/// inside that handler raises TextChanged again.
	/// </summary>
	private bool isNormalizingHost;

	private readonly IContainer components;

	private global::System.Windows.Forms.Button buttonLoginEmployeeIdFile;

	private global::System.Windows.Forms.Label labelPasswordEmployeeIdFile;

	private global::System.Windows.Forms.TextBox textBoxUserName;

	private global::System.Windows.Forms.Panel panelTestOfflineOnline;

	private global::System.Windows.Forms.Button buttonLoginEmployeeIdWeb;

	private global::System.Windows.Forms.Label labelTestOfflineOnline;

	private global::System.Windows.Forms.TextBox labelTestOfflineOnlineValue;

	private global::System.Windows.Forms.Label labelTestOfflineOnlineUrl;

	private global::System.Windows.Forms.GroupBox groupBox1;

	private global::System.Windows.Forms.Label label2;

	private global::System.Windows.Forms.TextBox textBoxProxyPort;

	private global::System.Windows.Forms.Label labelProxyHost;

	private global::System.Windows.Forms.TextBox textBoxProxyHost;

	private Button buttonTestProxy;

	public ProxySettingsPage()
		: base(false)
	{
		this.InitializeComponent();
		this.LoadSettings();
	}

	private void LoadSettings()
	{
		// The credentials panel is hidden in debug mode.
		this.panelTestOfflineOnline.Visible = !AppConfig.GetDebugMode();
		this.textBoxProxyHost.Text = global::SOLMERENRoster.Properties.Settings.Default.ProxyHost;
		var portTextBox = this.textBoxProxyPort;
		string text;
		// A port of 0 or less shows as an empty box; OnBeforeLoad stores 0 for an empty box, so
		// the two round-trip.
		if (global::SOLMERENRoster.Properties.Settings.Default.ProxyPort <= 0)
		{
			text = string.Empty;
		}
		else
		{
			var num = global::SOLMERENRoster.Properties.Settings.Default.ProxyPort;
			text = num.ToString();
		}
		portTextBox.Text = text;
	}

	public override void OnBeforeSave()
	{
		this.LoadSettings();
	}

	/// <summary>
	/// Returns true when there is no error. The error text is set only while the test button is
	/// disabled, which textBoxProxy_TextChanged does for an incomplete or invalid host/port pair.
	/// </summary>
	public override bool TryGetError(out string text)
	{
		string value = this.buttonTestProxy.Enabled ? string.Empty : LocalizedText.GetText(ResourceStrings.GetString(2000307357), new string[0]);
		text = value;
		return StringExtensions.IsBlank(text);
	}

	public override void OnBeforeLoad()
	{
		int num = 0;
		// Empty or non-numeric port text is stored as 0.
		global::SOLMERENRoster.Properties.Settings.Default.ProxyPort = int.TryParse(this.textBoxProxyPort.Text, out num) ? num : 0;
		global::SOLMERENRoster.Properties.Settings.Default.ProxyHost = this.textBoxProxyHost.Text;
	}

	private void buttonLoginEmployeeIdFile_Click(object sender, EventArgs e)
	{
		using (var logViewerForm = new LogViewerForm())
		{
			logViewerForm.ShowWindowDialog();
		}
	}

	private void buttonLoginEmployeeIdWeb_Click(object sender, EventArgs e)
	{
		// The panel is hidden only when the credentials were saved.
		if (CredentialStore.SaveCredentials(this.textBoxUserName.Text, this.labelTestOfflineOnlineValue.Text))
		{
			this.panelTestOfflineOnline.Visible = false;
		}
	}

	private void textBoxEmployeeIdFile_TextChanged(object sender, EventArgs e)
	{
		// Shared by both credential text boxes; the button is enabled only when both hold
		// non-whitespace text.
		this.buttonLoginEmployeeIdWeb.Enabled = !string.IsNullOrWhiteSpace(this.labelTestOfflineOnlineValue.Text) && !string.IsNullOrWhiteSpace(this.textBoxUserName.Text);
	}

	private void buttonTestProxy_Click(object sender, EventArgs e)
	{
		int num = 0;
		// A failed parse leaves num at 0, and 0 is still passed to TestConnection.
		int.TryParse(this.textBoxProxyPort.Text, out num);
		// The button stays disabled for the whole synchronous test, so a second click cannot start
		// another test, and it is enabled again afterwards.
		this.buttonTestProxy.Enabled = false;
		bool connected = UpdateClient.TestConnection(this.textBoxProxyHost.Text, num);
		if (connected)
		{
			MessageDialogs.ShowInformationFormatted(ResourceStrings.GetString(2000307343), new string[0]);
		}
		else
		{
			MessageDialogs.ShowWarningFormatted(ResourceStrings.GetString(2000307385), new string[0]);
		}
		this.buttonTestProxy.Enabled = true;
	}

	private void textBoxProxy_TextChanged(object sender, EventArgs e)
	{
		int num;
		var flag = int.TryParse(this.textBoxProxyPort.Text, out num) && num > 0;
		if (!this.isNormalizingHost)
		{
			this.isNormalizingHost = true;
			// Strips two resource strings from the host. The nested TextChanged this raises skips
			// this block because of the flag and only recomputes Enabled.
			this.textBoxProxyHost.Text = this.textBoxProxyHost.Text.Replace(ResourceStrings.GetString(2000307371), string.Empty).Replace(ResourceStrings.GetString(2000307418), string.Empty);
			this.isNormalizingHost = false;
		}
		// Enabled when both boxes are empty, or both are filled and the port parses as a positive
		// number; host "h" with port "0" gives false, and TryGetError then reports an error.
		this.buttonTestProxy.Enabled = (ComboHelper.IsTextEmpty(this.textBoxProxyHost) && ComboHelper.IsTextEmpty(this.textBoxProxyPort)) || (!ComboHelper.IsTextEmpty(this.textBoxProxyHost) && !ComboHelper.IsTextEmpty(this.textBoxProxyPort) && flag);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		var componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(ProxySettingsPage));
		this.buttonLoginEmployeeIdFile = new global::System.Windows.Forms.Button();
		this.labelPasswordEmployeeIdFile = new global::System.Windows.Forms.Label();
		this.textBoxUserName = new global::System.Windows.Forms.TextBox();
		this.panelTestOfflineOnline = new global::System.Windows.Forms.Panel();
		this.labelTestOfflineOnlineUrl = new global::System.Windows.Forms.Label();
		this.labelTestOfflineOnline = new global::System.Windows.Forms.Label();
		this.labelTestOfflineOnlineValue = new global::System.Windows.Forms.TextBox();
		this.buttonLoginEmployeeIdWeb = new global::System.Windows.Forms.Button();
		this.groupBox1 = new global::System.Windows.Forms.GroupBox();
		this.buttonTestProxy = new System.Windows.Forms.Button();
		this.label2 = new global::System.Windows.Forms.Label();
		this.textBoxProxyPort = new global::System.Windows.Forms.TextBox();
		this.labelProxyHost = new global::System.Windows.Forms.Label();
		this.textBoxProxyHost = new global::System.Windows.Forms.TextBox();
		this.panelTestOfflineOnline.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		componentResourceManager.ApplyResources(this.buttonLoginEmployeeIdFile, ResourceStrings.GetString(2000307396));
		this.buttonLoginEmployeeIdFile.Name = ResourceStrings.GetString(2000307396);
		this.toolTip.SetToolTip(this.buttonLoginEmployeeIdFile, componentResourceManager.GetString(ResourceStrings.GetString(2000307454)));
		this.buttonLoginEmployeeIdFile.UseVisualStyleBackColor = true;
		this.buttonLoginEmployeeIdFile.Click += new global::System.EventHandler(this.buttonLoginEmployeeIdFile_Click);
		componentResourceManager.ApplyResources(this.labelPasswordEmployeeIdFile, ResourceStrings.GetString(2000292361));
		this.labelPasswordEmployeeIdFile.Name = ResourceStrings.GetString(2000292361);
		this.toolTip.SetToolTip(this.labelPasswordEmployeeIdFile, componentResourceManager.GetString(ResourceStrings.GetString(2000321858)));
		componentResourceManager.ApplyResources(this.textBoxUserName, ResourceStrings.GetString(2000307224));
		this.textBoxUserName.Name = ResourceStrings.GetString(2000307224);
		this.toolTip.SetToolTip(this.textBoxUserName, componentResourceManager.GetString(ResourceStrings.GetString(2000307251)));
		this.textBoxUserName.TextChanged += new global::System.EventHandler(this.textBoxEmployeeIdFile_TextChanged);
		componentResourceManager.ApplyResources(this.panelTestOfflineOnline, ResourceStrings.GetString(2000307282));
		this.panelTestOfflineOnline.Controls.Add(this.labelTestOfflineOnlineUrl);
		this.panelTestOfflineOnline.Controls.Add(this.labelTestOfflineOnline);
		this.panelTestOfflineOnline.Controls.Add(this.labelTestOfflineOnlineValue);
		this.panelTestOfflineOnline.Controls.Add(this.buttonLoginEmployeeIdWeb);
		this.panelTestOfflineOnline.Controls.Add(this.labelPasswordEmployeeIdFile);
		this.panelTestOfflineOnline.Controls.Add(this.textBoxUserName);
		this.panelTestOfflineOnline.Name = ResourceStrings.GetString(2000307282);
		this.toolTip.SetToolTip(this.panelTestOfflineOnline, componentResourceManager.GetString(ResourceStrings.GetString(2000307270)));
		componentResourceManager.ApplyResources(this.labelTestOfflineOnlineUrl, ResourceStrings.GetString(2000292410));
		this.labelTestOfflineOnlineUrl.Name = ResourceStrings.GetString(2000292410);
		this.toolTip.SetToolTip(this.labelTestOfflineOnlineUrl, componentResourceManager.GetString(ResourceStrings.GetString(2000321531)));
		componentResourceManager.ApplyResources(this.labelTestOfflineOnline, ResourceStrings.GetString(2000322553));
		this.labelTestOfflineOnline.Name = ResourceStrings.GetString(2000322553);
		this.toolTip.SetToolTip(this.labelTestOfflineOnline, componentResourceManager.GetString(ResourceStrings.GetString(2000321911)));
		componentResourceManager.ApplyResources(this.labelTestOfflineOnlineValue, ResourceStrings.GetString(2000307298));
		this.labelTestOfflineOnlineValue.Name = ResourceStrings.GetString(2000307298);
		this.toolTip.SetToolTip(this.labelTestOfflineOnlineValue, componentResourceManager.GetString(ResourceStrings.GetString(2000307308)));
		this.labelTestOfflineOnlineValue.TextChanged += new global::System.EventHandler(this.textBoxEmployeeIdFile_TextChanged);
		componentResourceManager.ApplyResources(this.buttonLoginEmployeeIdWeb, ResourceStrings.GetString(2000307078));
		this.buttonLoginEmployeeIdWeb.Name = ResourceStrings.GetString(2000307078);
		this.toolTip.SetToolTip(this.buttonLoginEmployeeIdWeb, componentResourceManager.GetString(ResourceStrings.GetString(2000307124)));
		this.buttonLoginEmployeeIdWeb.UseVisualStyleBackColor = true;
		this.buttonLoginEmployeeIdWeb.Click += new global::System.EventHandler(this.buttonLoginEmployeeIdWeb_Click);
		componentResourceManager.ApplyResources(this.groupBox1, ResourceStrings.GetString(2000318713));
		this.groupBox1.Controls.Add(this.buttonTestProxy);
		this.groupBox1.Controls.Add(this.label2);
		this.groupBox1.Controls.Add(this.textBoxProxyPort);
		this.groupBox1.Controls.Add(this.labelProxyHost);
		this.groupBox1.Controls.Add(this.textBoxProxyHost);
		this.groupBox1.Name = ResourceStrings.GetString(2000318713);
		this.groupBox1.TabStop = false;
		this.toolTip.SetToolTip(this.groupBox1, componentResourceManager.GetString(ResourceStrings.GetString(2000320985)));
		componentResourceManager.ApplyResources(this.buttonTestProxy, ResourceStrings.GetString(2000320915));
		this.buttonTestProxy.Name = ResourceStrings.GetString(2000320915);
		this.toolTip.SetToolTip(this.buttonTestProxy, componentResourceManager.GetString(ResourceStrings.GetString(2000320925)));
		this.buttonTestProxy.UseVisualStyleBackColor = true;
		this.buttonTestProxy.Click += new global::System.EventHandler(this.buttonTestProxy_Click);
		componentResourceManager.ApplyResources(this.label2, ResourceStrings.GetString(2000322495));
		this.label2.Name = ResourceStrings.GetString(2000322495);
		this.toolTip.SetToolTip(this.label2, componentResourceManager.GetString(ResourceStrings.GetString(2000321150)));
		componentResourceManager.ApplyResources(this.textBoxProxyPort, ResourceStrings.GetString(2000307154));
		this.textBoxProxyPort.Name = ResourceStrings.GetString(2000307154);
		this.toolTip.SetToolTip(this.textBoxProxyPort, componentResourceManager.GetString(ResourceStrings.GetString(2000307164)));
		this.textBoxProxyPort.TextChanged += new global::System.EventHandler(this.textBoxProxy_TextChanged);
		componentResourceManager.ApplyResources(this.labelProxyHost, ResourceStrings.GetString(2000322068));
		this.labelProxyHost.Name = ResourceStrings.GetString(2000322068);
		this.toolTip.SetToolTip(this.labelProxyHost, componentResourceManager.GetString(ResourceStrings.GetString(2000320769)));
		componentResourceManager.ApplyResources(this.textBoxProxyHost, ResourceStrings.GetString(2000314832));
		this.textBoxProxyHost.Name = ResourceStrings.GetString(2000314832);
		this.toolTip.SetToolTip(this.textBoxProxyHost, componentResourceManager.GetString(ResourceStrings.GetString(2000307190)));
		this.textBoxProxyHost.TextChanged += new global::System.EventHandler(this.textBoxProxy_TextChanged);
		componentResourceManager.ApplyResources(this, ResourceStrings.GetString(2000292391));
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.panelTestOfflineOnline);
		this.Controls.Add(this.buttonLoginEmployeeIdFile);
		this.Name = ResourceStrings.GetString(2000307183);
		this.toolTip.SetToolTip(this, componentResourceManager.GetString(ResourceStrings.GetString(2000321674)));
		this.panelTestOfflineOnline.ResumeLayout(false);
		this.panelTestOfflineOnline.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);
	}
}

internal sealed class ProxyCommand : ProcessorBase
{
	private readonly Booking2 booking;

	private readonly AppointmentActivation activation;

	private readonly DayRecord nextDay;

	public ProxyCommand(Booking2 booking)
	{
		this.booking = booking;
		this.activation = new AppointmentActivation(booking);
		// The command name is built before the removed check, so it is already set when the
		// exception is thrown.
		var x = this;
		string format = ResourceStrings.GetString(2000335302);
		var strings = new string[2];
		strings[0] = booking.GetTitle();
		strings[1] = booking.GetSchedule().GetDateLabel();
		x.name = FormatText(format, strings);
		if (booking.IsRemoved())
		{
			throw new InvalidOperationException(string.Format(ResourceStrings.GetString(2000335344), booking.GetTitle(), booking.GetSchedule().GetDateLabel()));
		}
		// A next day exists only when the period's start day is set; the booking then also sits in
		// that day's entry list.
		this.nextDay = this.booking.GetPeriod().IsStartDaySet() ? this.booking.GetSchedule().GetNextDay() : null;
		if (this.nextDay == null)
		{
			context.AddChangedDay(this.booking.GetSchedule());
		}
		else
		{
			context.GetChangedDays().Add(this.booking.GetSchedule());
			// A next day in another group marks that whole group as changed; in the same group
			// only the day is added.
			if (!ReferenceEquals(this.nextDay.GetGroup(), this.booking.GetSchedule().GetGroup()))
			{
				context.GetChangedGroups().Add(this.nextDay.GetGroup());
			}
			else
			{
				context.GetChangedDays().Add(this.nextDay);
			}
		}
		context.SetModified(true);
	}

	protected override int OnBegin()
	{
		// The activation begins before the booking leaves its day; OnEnd ends it before adding the
		// booking back.
		this.activation.Begin();
		this.booking.GetSchedule().RemoveEntry(this.booking);
		if (this.nextDay != null)
		{
			// Removes the copy listed on the next day, so the booking disappears from both days.
			this.nextDay.GetAllEntries().Remove(this.booking);
		}
		this.isActive = true;
		return 0;
	}

	protected override int OnEnd()
	{
		this.activation.End();
		this.booking.GetSchedule().AddEntry(this.booking);
		if (this.nextDay != null)
		{
			// Mirrors OnBegin, so an OnBegin then OnEnd pair leaves both day lists as they were.
			this.nextDay.GetAllEntries().Add(this.booking);
		}
		this.isActive = false;
		return 0;
	}
}
