/*
 * A WinForms control that edits one group of schedule entries that clash with each other. It reads
 * the group named by the display options from the context, fills the list and two flag checkboxes,
 * and lets the user add or remove entries and set a severity. BuildResult rebuilds a new GridModel
 * from that on-screen state. Any edit marks the control dirty and is passed on to handlers added
 * through AddChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
///  Name: Manage roster clashes
///  Purpose: Views/edits a group of individuals who clash with one another
/// </summary>
internal sealed class SelectionEditor : UserControl, IListEditor
{
	public SelectionEditor(Context settings, DisplayOptions @group, EntityCatalog elements, bool hideAddRemove)
	{
		// InitializeComponent must run first, because it creates every child control and wires its
		// events.
		InitializeComponent();
		// The context and settings must be set before UpdateView, which reads the group from both.
		SetContext(settings);
		SetSettings(@group);
		Elements = elements;
		DisableEdits = hideAddRemove;
		UpdateView();
		piSeverity.ResetSeverity(settings);
		piSeverity.RefreshSeverity();
		// Cleared last so that loading, and any events it raises, leaves the editor unmodified.
		SetDirty(false);
		piSeverity.Visible = !hideAddRemove;
	}

	private EventHandler __EventModified;
	private EntityCatalog Elements;
	private bool DisableEdits;
	private IContainer components;
	private Label lblTitle;
	private Button btnAdd;
	private Button btnRemove;
	private ListBox lstThisList;
	private SelectorControl piSeverity;
	private TableLayoutPanel tableLayoutPanel1;
	private Panel pnlMembers;
	private OptionPairControl piFlags;

	public void AddChanged(EventHandler value)
	{
		// Lock-free update: the combined delegate is stored only if the field still holds the one
		// it was built from; otherwise the loop retries with the newer value.
		EventHandler evnt = __EventModified;
		EventHandler comparand;
		do
		{
			comparand = evnt;
			EventHandler combined = (EventHandler)Delegate.Combine(comparand, value);
			evnt = Interlocked.CompareExchange(ref __EventModified, combined, comparand);
		} while (evnt != comparand);
	}

	public void RemoveChanged(EventHandler value)
	{
		EventHandler evnt = __EventModified;
		EventHandler comparand;
		do
		{
			comparand = evnt;
			EventHandler remaining = (EventHandler)Delegate.Remove(comparand, value);
			evnt = Interlocked.CompareExchange(ref __EventModified, remaining, comparand);
		} while (evnt != comparand);
	}

	private DisplayOptions __GroupSet;

	public DisplayOptions GetSettings()
	{
		return __GroupSet;
	}

	public void SetSettings(DisplayOptions value)
	{
		__GroupSet = value;
	}

	private bool __FlagModified;

	public bool GetDirty()
	{
		return __FlagModified;
	}

	private void SetDirty(bool value)
	{
		__FlagModified = value;
	}

	private Context __Settings;

	public Context GetContext()
	{
		return __Settings;
	}

	public void SetContext(Context value)
	{
		__Settings = value;
	}

	public void SetToolTip(ToolTip tt)
	{
		tt.SetToolTip(lblTitle, GetSettings().GetToolTipText());
		piSeverity.SetToolTip(tt);
		piFlags.SetTooltips(tt);
	}

	public void Reload(DisplayOptions grpSet, Context settingsSet)
	{
		SetSettings(grpSet);
		SetContext(settingsSet);
		piSeverity.ResetSeverity(settingsSet);
		piSeverity.RefreshSeverity();
		UpdateView();
		SetDirty(false);
	}

	public void BuildResult(out GridModel grpSet, out ApplyScope severity)
	{
		// Row height, row index and priority are copied from the stored group. Only the locked
		// flag, the read-only flag and the cells come from the controls.
		GridModel refVal = GetContext().GetElements().GetReference(GetSettings().GetGroupKey());
		var result = new GridModel();
		result.SetRowHeight(refVal.RowHeight());
		result.SetLocked(piFlags.GetSecondCheck().Checked);
		// The first checkbox means "editable", so it is stored inverted. A checked box gives
		// read-only false.
		result.SetReadOnly(!piFlags.GetFirstCheck().Checked);
		result.SetRowIndex(refVal.RowIndex());
		result.SetPriority(refVal.Priority());
		grpSet = result;
		grpSet.Cells().Clear();
		// Each list item becomes a new CacheRule that points at its ScheduleEntry and that entry's
		// own model element.
		foreach (object item in lstThisList.Items)
		{
			var entry = ((ComboItem<ScheduleEntry>)item).GetModelElement();
			var env = new CacheRule();
			env.SetModelElement(entry.GetModelElement());
			env.SetClashRef("613");
			env.SetElementRef(entry);
			var elem = env;
			grpSet.Cells().Add(elem);
		}
		severity = piSeverity.GetSeverity();
	}

	private void UpdateView()
	{
		lblTitle.Text = GetSettings().GetTitle();
		GridModel selected = null;
		selected = GetContext().GetElements().GetReference(GetSettings().GetGroupKey());
		lstThisList.Items.Clear();
		// Assumes every cell's element reference is a ScheduleEntry, since the cast would throw
		// otherwise.
		foreach (CacheRule member in selected.Cells())
		{
			var item = (ScheduleEntry)member.GetElementRef();
			var listItem = new ComboItem<ScheduleEntry>
			{
				Description = item.GetDescription()
			};
			listItem.SetModelElement(item);
			lstThisList.Items.Add(listItem);
		}
		piFlags.GetSecondCheck().Checked = selected.IsLockedState();
		piFlags.GetFirstCheck().Checked = !selected.IsReadOnlyState();
		// The member controls are enabled only when the group is locked.
		SetMemberPanelEnabled(selected.IsLockedState());
	}

	protected void OnChanged(object sender, EventArgs e)
	{
		if (__EventModified != null)
		{
			__EventModified(sender, e);
		}
	}

	private void PiSeverityOnModified(object sender, EventArgs e)
	{
		// Only the second checkbox changes which controls are enabled. Every source marks the
		// editor dirty and notifies listeners.
		if (sender == piFlags.GetSecondCheck())
		{
			SetMemberPanelEnabled(piFlags.GetSecondCheck().Checked);
		}
		SetDirty(true);
		OnChanged(sender, e);
	}

	private void SetMemberPanelEnabled(bool isUnavoidable)
	{
		piFlags.GetFirstCheck().Enabled = isUnavoidable;
		// Add and Remove need both the flag on and edits allowed. For example, with true and
		// DisableEdits true, both buttons are off, yet the first checkbox stays enabled.
		btnRemove.Enabled = isUnavoidable && !DisableEdits;
		btnAdd.Enabled = btnRemove.Enabled;
	}

	private void Button1Click(object sender, EventArgs e)
	{
		var existingItems = (from x in lstThisList.Items.Cast<ComboItem<ScheduleEntry>>()
							 select x.GetModelElement()).ToList();
		// Offers active links not already listed, sorted by description.
		var selections = (from x in Elements.GetActiveLinks()
						  orderby x.GetDescription()
						  where !existingItems.Contains(x)
						  select x).Select(b =>
						  {
							  var item = new ComboItem<ScheduleEntry>();
							  item.SetModelElement(b);
							  item.Description = b.GetDescription();
							  return item;
						  }).ToArray();
		if (selections.Length == 0)
		{
			MessageDialogs.ShowFormattedWarning("There are no Elements available", new string[0]);
			return;
		}
		var dlg = new SelectionDialog<ScheduleEntry>(selections, "Add Teams to clash");
		try
		{
			if (dlg.ShowHostDialog() == DialogResult.OK)
			{
				// The editor is marked dirty before the chosen entries are added.
				PiSeverityOnModified(this, EventArgs.Empty);
				var resultItems = dlg.GetCheckedEntries();
				lstThisList.Items.AddRange(resultItems.ToArray());
			}
		}
		finally
		{
			dlg.Dispose();
		}
	}

	private void RemoveMembers(object sender, EventArgs e)
	{
		if (lstThisList.SelectedIndices.Count > 0)
		{
			// Only the first selected item is removed. With nothing selected, nothing changes.
			lstThisList.Items.RemoveAt(lstThisList.SelectedIndices[0]);
			PiSeverityOnModified(this, EventArgs.Empty);
		}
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
	/// The four table columns hold, in order, the title (fixed at 255 pixels), the member panel,
	/// the severity selector and the flags. The severity selector starts with no context until the
	/// constructor resets it.
	/// </summary>
	private void InitializeComponent()
	{
		lblTitle = new Label();
		btnAdd = new Button();
		btnRemove = new Button();
		lstThisList = new ListBox();
		tableLayoutPanel1 = new TableLayoutPanel();
		piSeverity = new SelectorControl();
		pnlMembers = new Panel();
		piFlags = new OptionPairControl();
		tableLayoutPanel1.SuspendLayout();
		pnlMembers.SuspendLayout();
		SuspendLayout();
		// 
		// lblTitle
		// 
		lblTitle.AutoSize = true;
		lblTitle.Location = new Point(3, 15);
		lblTitle.Margin = new Padding(3, 15, 3, 0);
		lblTitle.Name = "lblTitle";
		lblTitle.Size = new Size(35, 13);
		lblTitle.TabIndex = 0;
		lblTitle.Text = "Title";
		// 
		// btnAdd
		// 
		btnAdd.Image = Resources2.LoadBitmap05();
		btnAdd.Location = new Point(3, 10);
		btnAdd.Name = "btnAdd";
		btnAdd.Size = new Size(34, 23);
		btnAdd.TabIndex = 12;
		btnAdd.UseVisualStyleBackColor = true;
		btnAdd.Click += Button1Click;
		// 
		// btnRemove
		// 
		btnRemove.Image = Resources2.LoadBitmap30();
		btnRemove.Location = new Point(3, 43);
		btnRemove.Name = "btnRemove";
		btnRemove.Size = new Size(34, 23);
		btnRemove.TabIndex = 13;
		btnRemove.UseVisualStyleBackColor = true;
		btnRemove.Click += RemoveMembers;
		// 
		// lstThisList
		// 
		lstThisList.FormattingEnabled = true;
		lstThisList.Location = new Point(43, 10);
		lstThisList.Name = "lstThisList";
		lstThisList.Size = new Size(90, 56);
		lstThisList.Sorted = true;
		lstThisList.TabIndex = 14;
		// 
		// tableLayoutPanel1
		// 
		tableLayoutPanel1.AutoSize = true;
		tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tableLayoutPanel1.ColumnCount = 4;
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 255f));
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		tableLayoutPanel1.Controls.Add(lblTitle, 0, 0);
		tableLayoutPanel1.Controls.Add(piSeverity, 2, 0);
		tableLayoutPanel1.Controls.Add(pnlMembers, 1, 0);
		tableLayoutPanel1.Controls.Add(piFlags, 3, 0);
		tableLayoutPanel1.Location = new Point(0, 0);
		tableLayoutPanel1.Name = "tableLayoutPanel1";
		tableLayoutPanel1.RowCount = 1;
		tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		tableLayoutPanel1.Size = new Size(663, 79);
		tableLayoutPanel1.TabIndex = 17;
		// 
		// piSeverity
		// 
		piSeverity.ResetSeverity(null);
		piSeverity.Location = new Point(399, 15);
		piSeverity.Margin = new Padding(3, 15, 3, 3);
		piSeverity.Name = "piSeverity";
		piSeverity.Size = new Size(160, 40);
		piSeverity.TabIndex = 15;
		piSeverity.AddModified(PiSeverityOnModified);
		// 
		// pnlMembers
		// 
		pnlMembers.Controls.Add(btnRemove);
		pnlMembers.Controls.Add(lstThisList);
		pnlMembers.Controls.Add(btnAdd);
		pnlMembers.Location = new Point(258, 3);
		pnlMembers.Name = "pnlMembers";
		pnlMembers.Size = new Size(135, 73);
		pnlMembers.TabIndex = 17;
		// 
		// piFlags
		// 
		piFlags.AutoSize = true;
		piFlags.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		piFlags.Location = new Point(565, 15);
		piFlags.Margin = new Padding(3, 15, 3, 3);
		piFlags.Name = "piFlags";
		piFlags.Size = new Size(95, 23);
		piFlags.TabIndex = 18;
		piFlags.AddStateChanged(PiSeverityOnModified);
		// 
		// SelectionEditor
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		AutoSize = true;
		AutoSizeMode = AutoSizeMode.GrowAndShrink;
		Controls.Add(tableLayoutPanel1);
		Name = "SelectionEditor";
		Size = new Size(666, 82);
		tableLayoutPanel1.ResumeLayout(false);
		tableLayoutPanel1.PerformLayout();
		pnlMembers.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
