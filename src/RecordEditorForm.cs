/*
 * Lists report filters sorted by owner name and edits the selected one in an embedded edit form;
 * in cache mode it instead offers creating a new record or importing entries from a cache list.
 * The edit form reports edits through MarkPending via the IEditorView and Controller members,
 * which set pendingChanges and pendingButtons flags and enable the button from GetHelpButton.
 * SelectRecord switches records after asking whether to save modified data. SaveChanges writes
 * through the edit form into an ItemSource that is then recorded in CommandHistory. isUpdating
 * must be true while records load so that those programmatic changes are not counted as edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

[MappingAttribute(DiagnosticLevel.Records, "WIZ0005")]
internal sealed class RecordEditorForm : ValidatedUserControl, IEditorView, Controller
{
	/// <summary>
	/// Last committed list index; restored when the user cancels or a save fails, so the list never
	/// shows a record other than the one loaded.
	/// </summary>
	private int previousIndex;

	/// <summary>
	/// ChangeKind flags collected since the last load or save; Modified triggers the save prompt in
	/// SelectRecord and makes SaveChanges do work.
	/// </summary>
	private ChangeKind pendingChanges;

	/// <summary>
	/// ButtonState flags; ListChanged makes SaveChanges refill the list and title.
	/// </summary>
	private ButtonState pendingButtons;

	/// <summary>
	/// Commands of the current edit session; replaced by ResetChangeSource after each save or
	/// record switch.
	/// </summary>
	private ItemSource changeSource;

	/// <summary>
	/// True while the code itself changes recordList.SelectedIndex, so the SelectedIndexChanged
	/// handler does not call SelectRecord again.
	/// </summary>
	private bool suppressSelection;

	private bool useCache;

	private CacheListForm cacheList;

	private Label emptyLabel;

	private IContainer components;

	private ListBox recordList;

	private RecordEditForm editForm;

	private FlowLayoutPanel buttonPanel;

	private Button newButton;

	private Button deleteButton;

	private RadioButton createRadio;

	private RadioButton importRadio;

	private FlowLayoutPanel contentPanel;

	private Button reportButton;

	private RosterGroup currentSlot;

	/// <summary>
	/// While true, MarkPending ignores calls, so loading a record into editForm is not counted as
	/// an edit.
	/// </summary>
	private bool isUpdating;

	private ReportFilter currentEmployee;

	/// <summary>
	/// Both delegates are created on the first FillList call and reused afterwards.
	/// </summary>
	private static Comparison<ReportFilter> sortComparison;

	private static Func<ReportFilter, SelectableItem<ReportFilter>> itemSelector;

	public RosterGroup CurrentSlot()
	{
		return currentSlot;
	}

	private void SetCurrentSlot(RosterGroup value)
	{
		currentSlot = value;
	}

	public bool IsUpdating()
	{
		return isUpdating;
	}

	public void SetUpdating(bool value)
	{
		isUpdating = value;
	}

	public ReportFilter CurrentEmployee()
	{
		return currentEmployee;
	}

	private void SetCurrentEmployee(ReportFilter value)
	{
		currentEmployee = value;
	}

	public ToolTip GetToolTip3()
	{
		return GetToolTip2();
	}

	public Document2 GetRepository()
	{
		return GetConfiguration();
	}

	public IChangeTracker GetChangeTracker()
	{
		return changeSource;
	}

	/// <summary>
	/// Each explicit interface member forwards to a public accessor or to MarkPending.
	/// </summary>
	RosterGroup IEditorView.GetSchedule() { return CurrentSlot(); }
	ToolTip IEditorView.GetToolTip() { return GetToolTip3(); }
	void IEditorView.AddPendingChanges(ChangeKind kind, ButtonState state) { MarkPending(kind, state); }
	ReportFilter Controller.CurrentItem() { return CurrentEmployee(); }
	ReportFilter Controller.GetCurrentRecord() { return CurrentEmployee(); }
	RosterGroup Controller.Schedule() { return CurrentSlot(); }
	RosterGroup Controller.GetWorkspace() { return CurrentSlot(); }
	Document2 Controller.Host() { return GetRepository(); }
	Document2 Controller.GetDocument() { return GetRepository(); }
	ItemSource Controller.GetCommandProcessor() { return changeSource; }
	void Controller.AddPendingChanges(ChangeKind kind, ButtonState state) { MarkPending(kind, state); }
	void Controller.MarkChanged(ChangeKind kind, ButtonState state) { MarkPending(kind, state); }

	public RecordEditorForm(bool cacheMode)
	{
		InitializeComponent();
		HiddenLayout.Place(this);
		useCache = cacheMode;
		// The slot is null when GetConfiguration returns null.
		SetCurrentSlot(GetConfiguration() != null ? GetConfiguration().GetCurrentGroup() : null);
		changeSource = new ItemSource(ResourceStrings.grv(2000392929));
		editForm.SetController(this);
		editForm.RegisterHelpTexts(GetTooltipTexts());
		recordList.SelectedIndexChanged += delegate
		{
			if (!suppressSelection)
			{
				SelectRecord(false);
			}
		};
		// Setup runs with updating set, so initial loads do not mark pending changes.
		SetUpdating(true);
		if (useCache)
		{
			cacheList = new CacheListForm(CurrentSlot());
			cacheList.AddSelectionChanged(delegate(object sender, ValueEventArgs<bool> args)
			{
				Button button = GetHelpButton();
				button.Enabled = args.GetValue();
			});
			cacheList.Visible = false;
			newButton.Visible = (deleteButton.Visible = false);
			createRadio.Checked = true;
			recordList.Visible = false;
			contentPanel.Controls.Add(cacheList);
			// Loads an empty record, as the cache mode starts on creating a new one.
			SelectRecord(true);
			buttonPanel.Padding = new Padding(15, 0, 0, 0);
		}
		else
		{
			// Filling runs with selection suppressed; setting SelectedIndex below then raises the
			// handler once, which loads the first record.
			suppressSelection = true;
			FillList();
			suppressSelection = false;
			importRadio.Visible = (createRadio.Visible = false);
			if (GetConfiguration().GetReportFilters().Length > 0)
			{
				recordList.SelectedIndex = 0;
			}
			else
			{
				editForm.Hide();
				ShowEmptyLabel(true);
			}
		}
		deleteButton.Visible = (!useCache && GetConfiguration().GetReportFilters().Length > 0);
		reportButton.Visible = !useCache;
		// Disables the button after setup so the dialog starts with nothing to save.
		ClearPending();
		if (AppState.GetIsActive())
		{
			buttonPanel.Hide();
		}
		SetUpdating(false);
		SetActiveControl(editForm);
		editForm.Focus();
		GetTooltipTexts().Add(newButton, ResourceStrings.grv(2000392726));
		GetTooltipTexts().Add(deleteButton, ResourceStrings.grv(2000392704));
	}

	/// <summary>
	/// Flags are OR-ed in, so they only accumulate until cleared; a None kind merges button flags
	/// without enabling the button.
	/// </summary>
	public void MarkPending(ChangeKind kind, ButtonState state)
	{
		if (IsUpdating())
		{
			return;
		}
		pendingChanges |= kind;
		pendingButtons |= state;
		if (kind != ChangeKind.None)
		{
			GetHelpButton().Enabled = true;
		}
	}

	protected override void OnWindowShown()
	{
		base.OnWindowShown();
		// SaveChanges returns true without work when nothing is modified and import is not
		// checked, so the button starts disabled; otherwise it stays enabled only if the save
		// failed.
		GetHelpButton().Enabled = !SaveChanges(false);
		if (editForm.Visible)
		{
			editForm.Focus();
		}
	}

	/// <summary>
	/// On OK, a failed save cancels the close, unless the app is active and editForm has its
	/// required fields, in which case the close proceeds without saving. Any commands left in
	/// changeSource are recorded once the close goes ahead.
	/// </summary>
	protected override void OnWindowClosing(FormClosingEventArgs args)
	{
		base.OnWindowClosing(args);
		if (GetDialogResult() == DialogResult.OK)
		{
			if (AppState.GetIsActive() && editForm.HasRequiredFields())
			{
				args.Cancel = false;
			}
			else if (!SaveChanges(true))
			{
				args.Cancel = true;
			}
		}
		if (!args.Cancel && changeSource.ItemCount() > 0)
		{
			CommandHistory.GetInstance().Record(changeSource);
		}
	}

	/// <summary>
	/// newRecord true loads a blank record; false takes the list selection and returns early when
	/// it is empty or already current.
	/// </summary>
	private void SelectRecord(bool newRecord)
	{
		ReportFilter employee = null;
		if (!newRecord)
		{
			SelectableItem<ReportFilter> item = recordList.SelectedItem as SelectableItem<ReportFilter>;
			if (item == null || item.GetValue() == null || item.GetValue() == CurrentEmployee())
			{
				return;
			}
			employee = item.GetValue();
		}
		// Validating first lets the focused control commit its value so it is counted in
		// pendingChanges before the check below.
		GetWindow().Validate();
		if (ObjectExtensions.HasFlag(pendingChanges, ChangeKind.Modified))
		{
			DialogResult dialogResult = MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000309313), MessageBoxButtons.YesNoCancel, new string[0]);
			if (dialogResult == DialogResult.Cancel)
			{
				if (!newRecord)
				{
					suppressSelection = true;
					// Moves the list back without re-entering this method.
					recordList.SelectedIndex = previousIndex;
					suppressSelection = false;
				}
				return;
			}
			if (dialogResult == DialogResult.Yes)
			{
				if (!SaveChanges(false))
				{
					if (!newRecord)
					{
						suppressSelection = true;
						recordList.SelectedIndex = previousIndex;
						suppressSelection = false;
					}
					return;
				}
				if (changeSource.ItemCount() > 0)
				{
					CommandHistory.GetInstance().Record(changeSource);
				}
			}
			else if (dialogResult == DialogResult.No)
			{
				ClearPending();
			}
		}
		// The record loads with updating set, so LoadFromRecord does not mark changes.
		SetUpdating(true);
		SetCurrentEmployee(employee);
		if (!newRecord)
		{
			previousIndex = recordList.SelectedIndex;
		}
		editForm.LoadFromRecord();
		SetUpdating(false);
		UpdateTitle();
		// A fresh ItemSource and cleared flags give the newly loaded record its own session.
		ResetChangeSource();
		pendingButtons = ButtonState.None;
		ClearPending();
		deleteButton.Visible = (CurrentEmployee() != null);
	}

	/// <summary>
	/// The session name includes the current owner name, or uses a generic text for a new record.
	/// </summary>
	private void ResetChangeSource()
	{
		if (CurrentEmployee() != null)
		{
			changeSource = new ItemSource(FormatMessage(ResourceStrings.grv(2000392726), new string[]
			{
				CurrentEmployee().GetOwnerName()
			}));
			return;
		}
		changeSource = new ItemSource(FormatMessage(ResourceStrings.grv(2000392704), new string[0]));
	}

	private void ClearPending()
	{
		pendingChanges = ChangeKind.None;
		GetHelpButton().Enabled = false;
	}

	/// <summary>
	/// Copies the filters, sorts them by owner name and wraps each in a SelectableItem showing that
	/// name; BeginUpdate and EndUpdate batch the repaint.
	/// </summary>
	private void FillList()
	{
		recordList.BeginUpdate();
		recordList.Items.Clear();
		List<ReportFilter> list = new List<ReportFilter>(GetConfiguration().GetReportFilters());
		if (RecordEditorForm.sortComparison == null)
		{
			RecordEditorForm.sortComparison = new Comparison<ReportFilter>(RecordEditorForm.CompareByOwner);
		}
		list.Sort(RecordEditorForm.sortComparison);
		if (RecordEditorForm.itemSelector == null)
		{
			RecordEditorForm.itemSelector = new Func<ReportFilter, SelectableItem<ReportFilter>>(RecordEditorForm.CreateItem);
		}
		recordList.Items.AddRange(list.Select(RecordEditorForm.itemSelector).ToArray<SelectableItem<ReportFilter>>());
		recordList.EndUpdate();
	}

	private void UpdateTitle()
	{
		if (CurrentEmployee() != null)
		{
			MasterFormTitle = FormatMessage(ResourceStrings.grv(2000392754), new string[]
			{
				CurrentEmployee().GetOwnerName()
			});
			return;
		}
		if (useCache)
		{
			MasterFormTitle = FormatMessage(ResourceStrings.grv(2000392764), new string[0]);
			return;
		}
		MasterFormTitle = FormatMessage(ResourceStrings.grv(2000392750), new string[0]);
	}

	/// <summary>
	/// The label is built once and reused; hiding detaches it by clearing Parent.
	/// </summary>
	private void ShowEmptyLabel(bool show)
	{
		if (!show)
		{
			if (emptyLabel != null)
			{
				emptyLabel.Parent = null;
			}
		}
		else
		{
			if (emptyLabel == null)
			{
				AutoHeightLabel label = new AutoHeightLabel();
				label.Text = FormatMessage(ResourceStrings.grv(2000392792), new string[0]);
				label.AutoSize = false;
				label.Anchor = AnchorStyles.None;
				// Starts at half the panel height, for example y 150 for a 300 pixel panel.
				label.Location = new Point(0, contentPanel.Height / 2);
				label.Margin = new Padding(20, 3, 3, 3);
				label.Width = 300;
				this.emptyLabel = label;
				contentPanel.MinimumSize = new Size(400, 0);
			}
			contentPanel.Controls.Add(emptyLabel);
		}
	}

	/// <summary>
	/// In cache import mode the selected cache entries are imported and the save always counts as
	/// successful; otherwise editForm.TrySave decides. closing true skips the list refresh and
	/// reload done after a save that stays open.
	/// </summary>
	private bool SaveChanges(bool closing)
	{
		if (!ObjectExtensions.HasFlag(pendingChanges, ChangeKind.Modified) && !importRadio.Checked)
		{
			return true;
		}
		bool saved;
		if (!useCache || createRadio.Checked)
		{
			saved = editForm.TrySave(changeSource);
		}
		else
		{
			cacheList.ImportSelectedEntries();
			saved = true;
		}
		// Worked out before SetCurrentEmployee below changes the current record.
		bool isNew = CurrentEmployee() == null && !importRadio.Checked;
		SetUpdating(true);
		if (saved)
		{
			if (isNew)
			{
				SetCurrentEmployee(editForm.GetLoadedRecord());
				// A record newly created in cache mode gets an ActivationSession; activation is
				// only asked about when the slot has a parent, and is false otherwise.
				if (useCache && createRadio.Checked)
				{
					bool activate = false;
					if (CurrentSlot().GetParent() != null)
					{
						activate = (MessageDialogs.ConfirmWarning(ResourceStrings.grv(2000314587), new string[0]) == DialogResult.Yes);
					}
					ActivationSession injector = new ActivationSession(CurrentEmployee(), CurrentSlot(), activate);
					changeSource.Add(injector);
				}
			}
		}
		// The refresh also runs after a failed save, even when closing.
		if (!closing || !saved)
		{
			if (ObjectExtensions.HasFlag(pendingButtons, ButtonState.ListChanged))
			{
				if (!useCache)
				{
					FillList();
					UpdateTitle();
				}
			}
			pendingButtons = ButtonState.None;
		}
		SetUpdating(false);
		if (saved)
		{
			// Recording and replacing the source makes the next edits start a new command group.
			pendingChanges = ChangeKind.None;
			CommandHistory.GetInstance().Record(changeSource);
			ResetChangeSource();
		}
		if (saved && !closing)
		{
			LoadWindowData();
			if (isNew)
			{
				if (!useCache)
				{
					// Selects the new record in the list; in cache mode the editor is instead
					// cleared for another new record.
					ComboHelper.SelectListBoxItem(recordList, CurrentEmployee());
				}
				else
				{
					SelectRecord(true);
				}
				if (useCache)
				{
					SetWindowMessageText(ResourceStrings.grv(2000392754));
				}
				else
				{
					SetWindowMessageText(ResourceStrings.grv(2000392704));
				}
				deleteButton.Visible = (GetConfiguration().GetReportFilters().Length > 0 && !useCache);
			}
			else if (importRadio.Checked)
			{
				SetWindowMessageText(ResourceStrings.grv(2000392750));
			}
			else
			{
				SetWindowMessageText(ResourceStrings.grv(2000392726));
			}
		}
		return saved;
	}

	/// <summary>
	/// Shows the editor when the empty label had replaced it, then loads a blank record, which may
	/// prompt to save current edits.
	/// </summary>
	private void NewButton_Click(object sender, EventArgs e)
	{
		if (!editForm.Visible)
		{
			editForm.Show();
			ShowEmptyLabel(false);
		}
		SelectRecord(true);
		editForm.Focus();
		GetWindow().Invalidate(true);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the controls. editForm gets a null controller here, and the constructor
	/// sets the real one afterwards. Delete asks for confirmation, runs a RelationshipRemover
	/// through CommandHistory, refills the list and selects the first record or shows the empty
	/// label. Report saves first and refills the list when the report completes and after it
	/// closes. The create radio switches between editForm and the cache list.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(RecordEditorForm));
		this.recordList = new ListBox();
		this.editForm = new RecordEditForm();
		this.buttonPanel = new FlowLayoutPanel();
		this.newButton = new Button();
		this.deleteButton = new Button();
		this.reportButton = new Button();
		this.createRadio = new RadioButton();
		this.importRadio = new RadioButton();
		this.contentPanel = new FlowLayoutPanel();
		this.buttonPanel.SuspendLayout();
		this.contentPanel.SuspendLayout();
		base.SuspendLayout();
		this.recordList.FormattingEnabled = true;
		resources.ApplyResources(this.recordList, ResourceStrings.grv(2000399592));
		this.recordList.Name = ResourceStrings.grv(2000399592);
		resources.ApplyResources(this.editForm, ResourceStrings.grv(2000392820));
		this.editForm.BackColor = Color.Transparent;
		this.editForm.Name = ResourceStrings.grv(2000392820);
		this.editForm.SetController(null);
		this.buttonPanel.Controls.Add(this.newButton);
		this.buttonPanel.Controls.Add(this.deleteButton);
		this.buttonPanel.Controls.Add(this.reportButton);
		this.buttonPanel.Controls.Add(this.createRadio);
		this.buttonPanel.Controls.Add(this.importRadio);
		resources.ApplyResources(this.buttonPanel, ResourceStrings.grv(2000315485));
		this.buttonPanel.Name = ResourceStrings.grv(2000315485);
		this.newButton.Image = ImageResources.ResourceBitmap73();
		resources.ApplyResources(this.newButton, ResourceStrings.grv(2000392814));
		this.newButton.Name = ResourceStrings.grv(2000392814);
		this.newButton.UseVisualStyleBackColor = true;
		this.newButton.Click += new EventHandler(this.NewButton_Click);
		this.deleteButton.Image = ImageResources.ResourceBitmap31();
		resources.ApplyResources(this.deleteButton, ResourceStrings.grv(2000392582));
		this.deleteButton.Name = ResourceStrings.grv(2000392582);
		this.deleteButton.UseVisualStyleBackColor = true;
		this.deleteButton.Click += delegate
		{
			if (this.CurrentEmployee() != null && MessageDialogs.ShowWithButtons(ResourceStrings.grv(2000392778), MessageBoxButtons.OKCancel, new string[]
			{
				this.CurrentEmployee().GetOwnerName()
			}) == DialogResult.OK)
			{
				RelationshipRemover injector = new RelationshipRemover(this.CurrentEmployee(), this.GetConfiguration());
				CommandHistory.GetInstance().Execute(injector);
				this.pendingChanges = ChangeKind.None;
				this.pendingButtons = ButtonState.None;
				this.FillList();
				this.UpdateTitle();
				if (this.GetConfiguration().GetReportFilters().Length > 0)
				{
					this.recordList.SelectedIndex = 0;
				}
				else
				{
					this.editForm.Hide();
					this.ShowEmptyLabel(true);
				}
			}
			this.deleteButton.Visible = (this.GetConfiguration().GetReportFilters().Length > 0 && !this.useCache);
			this.GetWindow().Invalidate(true);
		};
		this.reportButton.Image = ImageResources.ResourceBitmap76();
		resources.ApplyResources(this.reportButton, ResourceStrings.grv(2000392638));
		this.reportButton.Name = ResourceStrings.grv(2000392638);
		this.reportButton.UseVisualStyleBackColor = true;
		this.reportButton.Click += delegate
		{
			if (this.SaveChanges(false))
			{
				using (ReportForm2 reportForm = new ReportForm2(DataKind.Employees))
				{
					reportForm.AddCompleted(delegate
					{
						this.FillList();
					});
					reportForm.ShowWindowDialog();
				}
				this.FillList();
			}
		};
		resources.ApplyResources(this.createRadio, ResourceStrings.grv(2000392663));
		this.createRadio.Name = ResourceStrings.grv(2000392663);
		this.createRadio.TabStop = true;
		this.createRadio.UseVisualStyleBackColor = true;
		this.createRadio.CheckedChanged += delegate
		{
			if (this.createRadio.Checked)
			{
				this.editForm.Visible = true;
				this.editForm.LoadFromRecord();
				this.cacheList.Visible = false;
				this.editForm.Focus();
			}
			else if (this.importRadio.Checked)
			{
				this.editForm.Visible = false;
				this.cacheList.Visible = true;
			}
			this.GetWindow().RefreshLayout();
			this.GetHelpButton().Enabled = false;
			this.UpdateTitle();
			this.GetWindow().Invalidate(true);
		};
		resources.ApplyResources(this.importRadio, ResourceStrings.grv(2000392655));
		this.importRadio.Name = ResourceStrings.grv(2000392655);
		this.importRadio.TabStop = true;
		this.importRadio.UseVisualStyleBackColor = true;
		resources.ApplyResources(this.contentPanel, ResourceStrings.grv(2000392680));
		this.contentPanel.Controls.Add(this.recordList);
		this.contentPanel.Controls.Add(this.editForm);
		this.contentPanel.Name = ResourceStrings.grv(2000392680);
		resources.ApplyResources(this, ResourceStrings.grv(2000292391));
		this.AutoScaleMode = AutoScaleMode.Font;
		base.Controls.Add(this.contentPanel);
		base.Controls.Add(this.buttonPanel);
		this.Name = ResourceStrings.grv(2000392474);
		this.buttonPanel.ResumeLayout(false);
		this.buttonPanel.PerformLayout();
		this.contentPanel.ResumeLayout(false);
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	/// <summary>
	/// Uses string.CompareTo, a culture-sensitive comparison of owner names.
	/// </summary>
	private static int CompareByOwner(ReportFilter x, ReportFilter y)
	{
		return x.GetOwnerName().CompareTo(y.GetOwnerName());
	}

	/// <summary>
	/// The item shows the owner name and carries the filter as its value.
	/// </summary>
	static SelectableItem<ReportFilter> CreateItem(ReportFilter filter)
	{
		SelectableItem<ReportFilter> item = new SelectableItem<ReportFilter>();
		item.SetValue(filter);
		item.Description = filter.GetOwnerName();
		return item;
	}
}
