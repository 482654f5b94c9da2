/// <summary>
/// A user control that lists the staff rosters for a tracked item in an owner-drawn list view,
/// marks each row by three yes/no checks with colors and icons, and lets the user narrow the rows
/// by checking catalog rules in a pop-up form. LoadItems must run first. It stores the catalog,
/// fills both the list and the master row list, selects a row, and then sets loading, which the
/// selection and rule-check handlers wait for before they act. Changing the selection raises
/// GeneTranscriptChanged with the chosen roster; listeners attach through AddSelectionListener and
/// RemoveSelectionListener. Rule filtering rebuilds the visible rows from the master list through
/// FindListViewSubItems.
/// </summary>
sealed class ItemBrowser : System.Windows.Forms.UserControl
{
	public ItemBrowser()
	{
		this.InitializeComponent();
		this.loading = false;
		this.listViewItems = new System.Collections.Generic.List<System.Windows.Forms.ListViewItem>();
		this.keggs = new System.Collections.Generic.List<CatalogItem>();
	}

	/// <summary>
	/// Adds the listener without a lock. It combines the listener with the delegate it read and
	/// swaps the result in only if the field still holds that value; if another thread changed the
	/// field meanwhile, CompareExchange returns the newer value and the loop retries on it.
	/// </summary>
	public void AddSelectionListener(ScheduleChangedHandler listener)
	{
		ScheduleChangedHandler current = this.GeneTranscriptChanged;
		ScheduleChangedHandler previous;
		do
		{
			previous = current;
			ScheduleChangedHandler value = (ScheduleChangedHandler)System.Delegate.Combine(previous, listener);
			current = System.Threading.Interlocked.CompareExchange<ScheduleChangedHandler>(ref this.GeneTranscriptChanged, value, previous);
		}
		while (current != previous);
	}

	/// <summary>
	/// Uses the same compare-and-swap loop as AddSelectionListener, but removes the listener;
	/// removing one that was never added leaves the delegate unchanged.
	/// </summary>
	public void RemoveSelectionListener(ScheduleChangedHandler listener)
	{
		ScheduleChangedHandler current = this.GeneTranscriptChanged;
		ScheduleChangedHandler previous;
		do
		{
			previous = current;
			ScheduleChangedHandler value = (ScheduleChangedHandler)System.Delegate.Remove(previous, listener);
			current = System.Threading.Interlocked.CompareExchange<ScheduleChangedHandler>(ref this.GeneTranscriptChanged, value, previous);
		}
		while (current != previous);
	}

	public void LoadItems(TrackedItem item, StaffRoster selected, EntityCatalog catalog)
	{
		this.database = catalog;
		System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
		imageList.Images.Add(Resources2.LoadBitmap01());
		imageList.Images.Add(Resources2.LoadBitmap61());
		imageList.Images.Add(Resources2.LoadBitmap30());
		imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.pControl.SetSmallImages(imageList);
		this.pControl.SmallImageList = imageList;
		this.pControl.SetDrawFlags((ListViewStyle)36);
		this.pControl.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.PControlDrawSubItem);
		this.pControl.BeginUpdate();
		this.pControl.Visible = true;
		int num = 0;
		int num2 = 0;
		// Only rosters that are not already children of the item become rows. num counts the rows
		// added, so num2 ends as the row index of selected, or 0 when selected is not among them,
		// which selects the first row.
		foreach (StaffRoster j in item.Source().dfv().dbu())
		{
			if (!item.ContainsChild(j))
			{
				bool flag = j.GetContract().eyg(item);
				TimeRange timeRange = j.GetConflicts().gdr(item);
				bool flag2 = timeRange.IsEmpty();
				bool flag3 = !item.Source().dfv().dbv() && j.GetEmployee().gjc(item.Style());
				// The columns hold the name, an empty cell drawn as a lock icon, a marker string
				// for each of flag, flag2 and flag3, and the availability text. The drawing
				// handler reads the marker text back to pick icons, so the two marker strings must
				// stay distinct.
				string[] items = new string[]
				{
					j.GetEmployeeName(),
					string.Empty,
					flag ? Strings.atg(607466387) : Strings.atg(607466395),
					flag2 ? Strings.atg(607466387) : Strings.atg(607466395),
					flag3 ? Strings.atg(607466387) : Strings.atg(607466395),
					j.GetAvailability().har()
				};
				System.Windows.Forms.ListViewItem listViewItem = new System.Windows.Forms.ListViewItem(items);
				// A locked roster or a true flag2 or flag3 turns the whole row red; otherwise a
				// false flag turns only the third cell orange.
				if (j.GetIsLocked() || flag2 || flag3)
				{
					listViewItem.ForeColor = System.Drawing.Color.Red;
				}
				else if (!flag)
				{
					listViewItem.SubItems[2].ForeColor = System.Drawing.Color.Orange;
				}
				// Tag carries the roster for the drawing, selection and filter code.
				listViewItem.Tag = j;
				this.pControl.Items.Add(listViewItem);
				if (selected == j)
				{
					num2 = num;
				}
				num++;
				this.listViewItems.Add(listViewItem);
			}
		}
		this.pControl.EndUpdate();
		// With no rows the method throws after EndUpdate, leaving loading false so the handlers
		// stay inactive.
		if (this.pControl.Items.Count > 0)
		{
			this.pControl.Items[num2].Selected = true;
		}
		else
		{
			throw new System.InvalidOperationException(Strings.atg(607466379));
		}
		this.loading = true;
		// The rule button is enabled only when the catalog has active rules.
		this.buttonKeggs.Enabled = (this.database.GetActiveRules().Length > 0);
	}

	/// <summary>
	/// Custom-draws rows whose Tag is a StaffRoster; other rows fall back to default drawing. A
	/// selected row is painted in the highlight color only when both the row and the list have
	/// focus, otherwise in a fixed beige tone.
	/// </summary>
	private void PControlDrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
	{
		System.Drawing.Image image = null;
		StaffRoster roster = e.Item.Tag as StaffRoster;
		if (roster != null)
		{
			e.DrawDefault = false;
			e.DrawBackground();
			if (e.Item.Selected && e.Item.Focused && this.pControl.Focused)
			{
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
			}
			else if (e.Item.Selected)
			{
				e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(236, 233, 216)), e.Bounds);
			}
			// Column 1 shows image 0 only for locked rosters. Columns 2 to 4 show image 1 or image
			// 2 by comparing the cell text with the marker strings. Any other column draws its
			// text.
			switch (e.ColumnIndex)
			{
			case 1:
				if (roster.GetIsLocked())
				{
					image = this.pControl.SmallImageList.Images[0];
				}
				break;
			case 2:
				if (e.SubItem.Text == Strings.atg(607466387))
				{
					image = this.pControl.SmallImageList.Images[1];
				}
				else
				{
					image = this.pControl.SmallImageList.Images[2];
				}
				break;
			case 3:
			case 4:
				if (e.SubItem.Text == Strings.atg(607466395))
				{
					image = this.pControl.SmallImageList.Images[1];
				}
				else
				{
					image = this.pControl.SmallImageList.Images[2];
				}
				break;
			default:
				e.DrawText();
				return;
			}
			if (image != null)
			{
				// Centers the icon horizontally: for a cell at X 100 with width 58 and a 16-pixel
				// image, the icon is drawn at 100 + (58 - 16) / 2 = 121.
				int num = (int)((double)e.SubItem.Bounds.X + ((double)e.SubItem.Bounds.Width - (double)image.Width) / 2.0);
				e.Graphics.DrawImage(image, num, e.SubItem.Bounds.Y);
				return;
			}
		}
		e.DrawDefault = true;
	}

	private void ButtonKeggsClick(object sender, System.EventArgs e)
	{
		// The form is rebuilt when it is absent or disposed, as it is after the user closes it; an
		// already visible window is only brought to the front.
		if (this.formKeggs == null || this.formKeggs.IsDisposed)
		{
			this.ShowKeggsForm();
		}
		if (this.formKeggs.Visible)
		{
			this.formKeggs.BringToFront();
			return;
		}
		this.formKeggs.Show(this);
	}

	/// <summary>
	/// Builds the rule pop-up but does not show it. Each active rule is listed as checked if it is
	/// already in keggs, so a rebuilt form restores the earlier choices.
	/// </summary>
	private void ShowKeggsForm()
	{
		this.formKeggs = new System.Windows.Forms.Form();
		this.formKeggs.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.formKeggs.Text = Strings.atg(607466440);
		this.formKeggs.AutoSize = true;
		this.formKeggs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		System.Windows.Forms.CheckedListBox checkedListBox = new System.Windows.Forms.CheckedListBox();
		checkedListBox.CheckOnClick = true;
		checkedListBox.Size = new System.Drawing.Size(200, 300);
		this.formKeggs.Controls.Add(checkedListBox);
		checkedListBox.BeginUpdate();
		checkedListBox.Items.Clear();
		foreach (CatalogItem rule in this.database.GetActiveRules())
		{
			checkedListBox.Items.Add(new ComboItem<CatalogItem>(rule, rule.har()), this.keggs.Contains(rule));
		}
		checkedListBox.EndUpdate();
		// ItemCheck fires before the check changes, so e.NewValue gives the new state. Each change
		// updates keggs and refills the list from the full listViewItems, so rows hidden by a rule
		// come back when that rule is unchecked.
		checkedListBox.ItemCheck += delegate(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if (!this.loading)
			{
				return;
			}
			ComboItem<CatalogItem> comboItem = (sender as System.Windows.Forms.CheckedListBox).Items[e.Index] as ComboItem<CatalogItem>;
			if (e.NewValue == System.Windows.Forms.CheckState.Checked)
			{
				this.keggs.Add(comboItem.hvw());
			}
			else
			{
				this.keggs.Remove(comboItem.hvw());
			}
			System.Collections.Generic.List<System.Windows.Forms.ListViewItem> list = this.listViewItems.FindAll(new System.Predicate<System.Windows.Forms.ListViewItem>(this.FindListViewSubItems));
			this.pControl.BeginUpdate();
			this.pControl.Items.Clear();
			this.pControl.Items.AddRange(list.ToArray());
			this.pControl.EndUpdate();
		};
	}

	protected override void Dispose(bool disp)
	{
		if (disp && this.components != null)
		{
			this.components.Dispose();
		}
		// formKeggs is not held in components, so it is disposed separately.
		if (disp && this.formKeggs != null && !this.formKeggs.IsDisposed)
		{
			this.formKeggs.Dispose();
		}
		base.Dispose(disp);
	}

	/// <summary>
	/// Builds the six-column list and the rule button. The selection handler acts only once loading
	/// is true, and it passes null to GeneTranscriptChanged when no row is selected.
	/// </summary>
	private void InitializeComponent()
	{
		this.pControl = new OwnerDrawListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
		this.buttonKeggs = new System.Windows.Forms.Button();
		base.SuspendLayout();
		this.pControl.SetAutoSizeSuppressed(false);
		this.pControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
		{
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5,
			this.columnHeader6
		});
		this.pControl.SetDrawFlags((ListViewStyle)12);
		this.pControl.FullRowSelect = true;
		this.pControl.SetSmallImages(null);
		this.pControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.pControl.HideSelection = false;
		this.pControl.Location = new System.Drawing.Point(0, 40);
		this.pControl.MultiSelect = false;
		this.pControl.Name = Strings.atg(607476504);
		this.pControl.OwnerDraw = true;
		this.pControl.Size = new System.Drawing.Size(423, 362);
		this.pControl.TabIndex = 15;
		this.pControl.UseCompatibleStateImageBehavior = false;
		this.pControl.View = System.Windows.Forms.View.Details;
		this.pControl.SelectedIndexChanged += new System.EventHandler(delegate(object sender, System.EventArgs e)
		{
			if (this.loading)
			{
				StaffRoster selected = null;
				if (this.pControl.SelectedIndices.Count > 0)
				{
					StaffRoster item = this.pControl.SelectedItems[0].Tag as StaffRoster;
					selected = item;
				}
				if (this.GeneTranscriptChanged != null)
				{
					this.GeneTranscriptChanged(this, new SelectionArgs<StaffRoster>(selected));
				}
			}
		});
		this.columnHeader1.Text = Strings.atg(607478474);
		this.columnHeader1.Width = 83;
		this.columnHeader2.Text = Strings.atg(607465672);
		this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.columnHeader2.Width = 51;
		this.columnHeader3.Text = Strings.atg(607468431);
		this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.columnHeader3.Width = 58;
		this.columnHeader4.Text = Strings.atg(607466482);
		this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.columnHeader4.Width = 72;
		this.columnHeader5.Text = Strings.atg(607466470);
		this.columnHeader6.Text = Strings.atg(607505397);
		this.buttonKeggs.Location = new System.Drawing.Point(3, 11);
		this.buttonKeggs.Name = Strings.atg(607466007);
		this.buttonKeggs.Size = new System.Drawing.Size(75, 23);
		this.buttonKeggs.TabIndex = 16;
		this.buttonKeggs.Text = Strings.atg(607465991);
		this.buttonKeggs.UseVisualStyleBackColor = true;
		this.buttonKeggs.Click += new System.EventHandler(this.ButtonKeggsClick);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.buttonKeggs);
		base.Controls.Add(this.pControl);
		base.Name = Strings.atg(607466025);
		base.Size = new System.Drawing.Size(447, 402);
		base.ResumeLayout(false);
	}

	/// <summary>
	/// Keeps a row only if, for every checked rule, the roster's employee has some assignment whose
	/// dxr equals that rule; with no checked rules every row is kept.
	/// </summary>
	private bool FindListViewSubItems(System.Windows.Forms.ListViewItem listItem)
	{
		CatalogItem2 k = (listItem.Tag as StaffRoster).GetEmployee();
		System.Func<Assignment, bool> func = null;
		using (System.Collections.Generic.List<CatalogItem>.Enumerator enumerator = this.keggs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ItemBrowser.FilterState filterState = new ItemBrowser.FilterState();
				filterState.selectedFilter = enumerator.Current;
				Assignment[] array = k.gin();
				func = new System.Func<Assignment, bool>(filterState.Matches);
				if (!System.Linq.Enumerable.Any<Assignment>(array, func))
				{
					return false;
				}
			}
		}
		return true;
	}

	private System.ComponentModel.IContainer components;


	/// <summary>
	/// Every row built by LoadItems, including the ones the filter hides.
	/// </summary>
	private System.Collections.Generic.List<System.Windows.Forms.ListViewItem> listViewItems;

	/// <summary>
	/// The checked catalog rules, kept across rebuilds of the pop-up.
	/// </summary>
	private System.Collections.Generic.List<CatalogItem> keggs;

	private EntityCatalog database;

	private System.Windows.Forms.Form formKeggs;

	private OwnerDrawListView pControl;

	private System.Windows.Forms.ColumnHeader columnHeader1;

	private System.Windows.Forms.ColumnHeader columnHeader2;

	private System.Windows.Forms.ColumnHeader columnHeader3;

	private System.Windows.Forms.ColumnHeader columnHeader4;

	private System.Windows.Forms.ColumnHeader columnHeader5;

	private System.Windows.Forms.ColumnHeader columnHeader6;

	private System.Windows.Forms.Button buttonKeggs;

	private ScheduleChangedHandler GeneTranscriptChanged;

	/// <summary>
	/// False until LoadItems has selected a row, so the initial selection raises no event.
	/// </summary>
	bool loading;

	/// <summary>
	/// Holds one rule for the Any predicate in FindListViewSubItems.
	/// </summary>
	private sealed class FilterState
	{
		public CatalogItem selectedFilter;

		public bool Matches(Assignment assignment)
		{
			return assignment.dxr() == this.selectedFilter;
		}
	}
}
