using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class EntryListForm : TextFormatPanel {

	#region ComponentModel

	private global::System.ComponentModel.IContainer components;

	#endregion

	#region Controls

	private global::System.Windows.Forms.ColumnHeader colName;
	private global::System.Windows.Forms.ColumnHeader colNote;
	private global::System.Windows.Forms.ColumnHeader colPositions;
	private global::System.Windows.Forms.ContextMenuStrip employeeMenu;
	private global::System.Windows.Forms.ToolStripMenuItem editEmployeeStripMenuItem;
	private global::System.Windows.Forms.ToolStripMenuItem appointEmployeeStripMenuItem;
	private global::System.Windows.Forms.ToolStripSeparator stripSeparator1;
	private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
	private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
	private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private global::System.Windows.Forms.ToolStripMenuItem deleteEmployeeToolStripMenuItem1;
	private OwnerDrawListView lvwEmployees;
	private global::System.Windows.Forms.ToolStripMenuItem copyAppointmentMenuItem;
	private global::System.Windows.Forms.ColumnHeader ViewState;
	private global::System.Windows.Forms.LinkLabel noPreviewViewer;
	private global::System.Windows.Forms.ColumnHeader colTotalHours;
	private WatermarkTextBox txtSearch;
	private SymbolBox moreNote;
	private ListEmployeeSorting m_currentSorting;

	#endregion

	#region ViewEmployees

	public EntryListForm()
	{

		this.InitializeComponent();
		this.m_currentSorting = ListEmployeeSorting.BY_USERNAME;

		/* Add the view's state images & draw-event handler */
		global::System.Windows.Forms.ImageList stateImages = new global::System.Windows.Forms.ImageList();
		stateImages.Images.Add(ImageResources.ResourceBitmap72());
		stateImages.Images.Add(ImageResources.ResourceBitmap75());
		stateImages.Images.Add(ImageResources.ResourceBitmap01());
		stateImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth32Bit;
		this.lvwEmployees.SmallImageList = stateImages;
		this.lvwEmployees.SetImageList(stateImages);
		this.lvwEmployees.Columns[3].ImageIndex = 2;
		this.lvwEmployees.Columns[3].Text = string.Empty;
		this.lvwEmployees.SetDrawFlags(ColumnSizing.FillLastColumn | ColumnSizing.HeaderImages);
		this.lvwEmployees.DrawSubItem += delegate(object sender, global::System.Windows.Forms.DrawListViewSubItemEventArgs e) {

			#region Validation

			if (e.ColumnIndex != this.ViewState.Index) {

				// Let the list draw it
				e.DrawDefault = true;
				return;
			}

			WorkspaceSession acct = e.Item.Tag as WorkspaceSession;
			if (acct == null || acct.IsLocked() == false) {

				// Let the list draw it
				e.DrawDefault = true;
				return;
			}

			#endregion

			global::System.Drawing.Image img = this.lvwEmployees.SmallImageList.Images[2];
			e.DrawDefault = false;
			e.DrawBackground();

			// Fix highlighting issue
			if ((e.ItemState & global::System.Windows.Forms.ListViewItemStates.Selected) != 0)
				e.Graphics.FillRectangle(global::System.Drawing.SystemBrushes.Highlight, e.Bounds);
			e.Graphics.DrawImage(img, e.SubItem.Bounds.Location.X + 3, e.SubItem.Bounds.Location.Y);
		};
	}

	#endregion

	#region Dispose

	protected override void Dispose(global::System.Boolean disposing)
	{

		if (disposing && this.components != null) {
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	#endregion

	#region InitializeComponent

	private void InitializeComponent()
	{
		this.components = new global::System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(EntryListForm));
		this.employeeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.editEmployeeStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.appointEmployeeStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.stripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.copyAppointmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.deleteEmployeeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		this.moreNote = new SymbolBox();
		this.txtSearch = new WatermarkTextBox();
		this.lvwEmployees = new OwnerDrawListView();
		this.colName = new System.Windows.Forms.ColumnHeader();
		this.colNote = new System.Windows.Forms.ColumnHeader();
		this.colPositions = new System.Windows.Forms.ColumnHeader();
		this.ViewState = new System.Windows.Forms.ColumnHeader();
		this.colTotalHours = new System.Windows.Forms.ColumnHeader();
		this.noPreviewViewer = new System.Windows.Forms.LinkLabel();
		this.employeeMenu.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.moreNote)).BeginInit();
		this.SuspendLayout();
		// 
		// employeeMenu
		// 
		resources.ApplyResources(this.employeeMenu, "employeeMenu");
		this.employeeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editEmployeeStripMenuItem,
            this.appointEmployeeStripMenuItem,
            this.stripSeparator1,
            this.copyAppointmentMenuItem,
            this.toolStripMenuItem1,
            this.toolStripMenuItem3,
            this.toolStripSeparator2,
            this.deleteEmployeeToolStripMenuItem1});
		this.employeeMenu.Name = "employeeMenu";
		this.employeeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnMenuOpening);
		// 
		// editEmployeeStripMenuItem
		// 
		resources.ApplyResources(this.editEmployeeStripMenuItem, "editEmployeeStripMenuItem");
		this.editEmployeeStripMenuItem.Image = ImageResources.ResourceBitmap08();
		this.editEmployeeStripMenuItem.Name = "editEmployeeStripMenuItem";
		this.editEmployeeStripMenuItem.Click += new System.EventHandler(delegate(object sender, global::System.EventArgs e) {

			/* Edit the selected account */
			WorkspaceSession wa = this.GetSelectedSession();
			if (wa != null)
				WorkflowActions.ExecuteEmployeeOperation(wa, OpenTarget.PROP_PROFILE);
			return;
		});
		// 
		// appointEmployeeStripMenuItem
		// 
		resources.ApplyResources(this.appointEmployeeStripMenuItem, "appointEmployeeStripMenuItem");
		this.appointEmployeeStripMenuItem.Image = ImageResources.ResourceBitmap18();
		this.appointEmployeeStripMenuItem.Name = "appointEmployeeStripMenuItem";
		this.appointEmployeeStripMenuItem.Click += new System.EventHandler(this.ViewAppointments);
		// 
		// stripSeparator1
		// 
		resources.ApplyResources(this.stripSeparator1, "stripSeparator1");
		this.stripSeparator1.Name = "stripSeparator1";
		// 
		// copyAppointmentMenuItem
		// 
		resources.ApplyResources(this.copyAppointmentMenuItem, "copyAppointmentMenuItem");
		this.copyAppointmentMenuItem.Name = "copyAppointmentMenuItem";
		this.copyAppointmentMenuItem.Click += new System.EventHandler(this.ToggleEmployeeState);
		// 
		// toolStripMenuItem1
		// 
		resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
		this.toolStripMenuItem1.Image = ImageResources.ResourceBitmap76();
		this.toolStripMenuItem1.Name = "toolStripMenuItem1";
		this.toolStripMenuItem1.DropDownOpening += new System.EventHandler(this.PopulateTimeBlockMenu);
		// 
		// toolStripMenuItem3
		// 
		resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
		this.toolStripMenuItem3.Name = "toolStripMenuItem3";
		this.toolStripMenuItem3.Click += new System.EventHandler(this.ApplyShiftChange);
		// 
		// toolStripSeparator2
		// 
		resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		// 
		// deleteEmployeeToolStripMenuItem1
		// 
		resources.ApplyResources(this.deleteEmployeeToolStripMenuItem1, "deleteEmployeeToolStripMenuItem1");
		this.deleteEmployeeToolStripMenuItem1.Image = ImageResources.ResourceBitmap31();
		this.deleteEmployeeToolStripMenuItem1.Name = "deleteEmployeeToolStripMenuItem1";
		this.deleteEmployeeToolStripMenuItem1.Click += new System.EventHandler(delegate(object sender, global::System.EventArgs e) {

			/* Delete the selected employee */
			WorkspaceSession web = this.GetSelectedSession();
			if (web != null)
				WorkflowActions.DeleteEmployee(web);
			return;
		});
		// 
		// moreNote
		// 
		resources.ApplyResources(this.moreNote, "moreNote");
		this.moreNote.SetActiveColor(global::System.Drawing.Color.Black);
		this.moreNote.BackColor = global::System.Drawing.Color.Transparent;
		this.moreNote.SetSymbol(FileCodes.Times);
		this.moreNote.SetIdleColor(global::System.Drawing.Color.Gray);
		this.moreNote.Name = "moreNote";
		this.moreNote.TabStop = false;
		this.moreNote.Click += new System.EventHandler(this.ClearSearch);
		// 
		// txtSearch
		// 
		resources.ApplyResources(this.txtSearch, "txtSearch");
		this.txtSearch.Name = "txtSearch";
		this.txtSearch.SetFocusedColor(global::System.Drawing.Color.Gray);
		this.txtSearch.SetWatermarkFont(new global::System.Drawing.Font(ResourceStrings.Get(2000318658), 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0))));
		this.txtSearch.SetUnfocusedColor(global::System.Drawing.Color.Gray);
		this.txtSearch.TextChanged += new System.EventHandler(delegate(object sender, System.EventArgs e) {

			RosterGroup list = this.GetDocument() != null ? this.GetDocument().GetCurrentGroup() : null;
			this.PopulateList(list);
			return;
		});
		// 
		// lvwEmployees
		// 
		resources.ApplyResources(this.lvwEmployees, "lvwEmployees");
		this.lvwEmployees.SetAutoSizeSuppressed(false);
		this.lvwEmployees.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colNote,
            this.colPositions,
            this.ViewState,
            this.colTotalHours});
		this.lvwEmployees.ContextMenuStrip = this.employeeMenu;
		this.lvwEmployees.Cursor = global::System.Windows.Forms.Cursors.Hand;
		this.lvwEmployees.SetDrawFlags(ColumnSizing.FillLastColumn | ColumnSizing.AutoSizeHeaders);
		this.lvwEmployees.FullRowSelect = true;
		this.lvwEmployees.SetImageList(null);
		this.lvwEmployees.MultiSelect = false;
		this.lvwEmployees.Name = "lvwEmployees";
		this.lvwEmployees.OwnerDraw = true;
		this.lvwEmployees.UseCompatibleStateImageBehavior = false;
		this.lvwEmployees.View = System.Windows.Forms.View.Details;
		this.lvwEmployees.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SortByColumn);
		this.lvwEmployees.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(delegate(object sender, System.Windows.Forms.ItemDragEventArgs e) {
			PreviewManager.HidePreview();

			// Select the dragged item
			SelectionState2.SelectItem(this.lvwEmployees.SelectedItems[0]);
			global::System.Windows.Forms.DragDropEffects result = this.DoDragDrop(e.Item as global::System.Windows.Forms.ListViewItem, global::System.Windows.Forms.DragDropEffects.All);
			if (result == global::System.Windows.Forms.DragDropEffects.None) {

				// Abort
				SelectionState2.ResetDisplay();
			}
			return;
		});
		this.lvwEmployees.SelectedIndexChanged += new System.EventHandler(delegate(object sender, System.EventArgs e) {

			/* Get the selected entry */
			WorkspaceSession acct = this.GetSelectedSession();
			if (acct != null) {

				/* Select its slot */
				ActiveSelection.SelectSlot(acct);

				/* Show its preview */
				PreviewManager.ShowPreview(acct);
			}
			return;
		});
		this.lvwEmployees.MouseClick += new System.Windows.Forms.MouseEventHandler(delegate(object sender, System.Windows.Forms.MouseEventArgs e) {
			WorkspaceSession acct = this.GetSelectedSession();
			if (acct != null) {
				PreviewManager.ShowPreview(acct);
			}
			return;
		});
		this.lvwEmployees.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(delegate(object sender, global::System.Windows.Forms.MouseEventArgs e) {

			/* Get the selected entry */
			WorkspaceSession acct = this.GetSelectedSession();
			if (acct != null) {

				/* Clear the search & open the positions page */
				this.txtSearch.Text = string.Empty;
				WorkflowActions.ExecuteEmployeeOperation(acct, OpenTarget.PROP_POSITIONS);
			}
			return;
		});
		// 
		// colName
		// 
		resources.ApplyResources(this.colName, "colName");
		// 
		// colNote
		// 
		resources.ApplyResources(this.colNote, "colNote");
		// 
		// colPositions
		// 
		resources.ApplyResources(this.colPositions, "colPositions");
		// 
		// ViewState
		// 
		resources.ApplyResources(this.ViewState, "ViewState");
		// 
		// colTotalHours
		// 
		resources.ApplyResources(this.colTotalHours, "colTotalHours");
		// 
		// noPreviewViewer
		// 
		resources.ApplyResources(this.noPreviewViewer, "noPreviewViewer");
		this.noPreviewViewer.BackColor = this.lvwEmployees.BackColor;
		this.noPreviewViewer.Image = ImageResources.ResourceBitmap73();
		this.noPreviewViewer.Name = "noPreviewViewer";
		this.noPreviewViewer.TabStop = true;
		this.noPreviewViewer.MouseClick += new System.Windows.Forms.MouseEventHandler(delegate(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (this.GetDocument().GetCurrentGroup() != null) {

				/* Open the record editor */
				using (RecordEditorForm confirm = new RecordEditorForm(true)) {
					confirm.ShowWindowDialog();

					// Any entries now?
					if (this.GetDocument().GetCurrentGroup().GetEntries().Length > 0) {
						this.HideEmptyNotice();
					}
				}
			} else {

				/* Hide the notice */
				this.HideEmptyNotice();
			}
			return;
		});
		// 
		// ViewEmployees
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.moreNote);
		this.Controls.Add(this.txtSearch);
		this.Controls.Add(this.lvwEmployees);
		this.Name = "ViewEmployees";
		this.employeeMenu.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.moreNote)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion

	#region ViewEmployees

	private ListEmployeeSorting GetSorting()
	{
		return this.m_currentSorting;
	}

	private void SetSorting(ListEmployeeSorting sorting)
	{
		this.m_currentSorting = sorting;
	}

	private Document2 GetDocument()
	{
		return MainForm.GetCurrentDocument();
	}

	/// <summary>void PopulateList(RosterGroup group)</summary>
	public void PopulateList(RosterGroup group)
	{
		this.lvwEmployees.BeginUpdate();
		this.lvwEmployees.Items.Clear();

		#region Validation

		if (group == null) {
			this.lvwEmployees.EndUpdate();
			this.HideEmptyNotice();
			return;
		}

		#endregion

		/* Enumerate the group's entries */
		foreach (WorkspaceSession session in group.GetEntries()) {

			/* Apply the search filter */
			string filter = this.txtSearch.Text.Trim().ToLower();
			if (filter == string.Empty
				|| session.GetOwnerName().ToLower().Contains(filter)
				|| session.GetOwner().GetFirstName().ToLower().Contains(filter)
				|| session.GetOwner().GetLastName().ToLower().Contains(filter)) {

				/* Describe the position */
				string positionName = this.GetDocument().GetSettings().GetPositionNames()[session.GetOwner().GetPositionNumber()];
				string position;
				if (!string.IsNullOrEmpty(positionName))
					position = session.GetOwner().GetPositionNumber().ToString() + ResourceStrings.Get(2000305254) + positionName;
				else
					position = session.GetOwner().GetPositionNumber().ToString();

				float totalHours = PayCalculator.CalculateTotalHours(session, group);
				string[] columns = new string[] {
					session.GetOwnerName(),
					session.GetOwnerLayout().GetSecondaryText(),
					position,
					string.Empty,
					totalHours.ToString(ResourceStrings.Get(2000306033), AppConfig.GetUiCulture())
				};

				/* Add the item */
				ListViewItem item = new ListViewItem(columns, session.GetOwner().IsActive() ? 0 : 1);
				item.ForeColor = session.GetOwnerLayout().GetColor();
				item.Tag = session;
				this.lvwEmployees.Items.Add(item);
			}
		}

		/* Apply a default sorter */
		if (this.lvwEmployees.ListViewItemSorter == null) {
			this.lvwEmployees.ListViewItemSorter = new EntryComparer(this.GetSorting(), this.lvwEmployees.Sorting == SortOrder.Ascending || this.lvwEmployees.Sorting == SortOrder.None);
			this.lvwEmployees.Sort();
		}

		if (this.lvwEmployees.Items.Count > 0)
			this.HideEmptyNotice();
		else
			this.UpdateEmptyNotice();

		this.lvwEmployees.EndUpdate();
	}

	/// <summary>void ClearList()</summary>
	public void ClearList()
	{
		this.lvwEmployees.Items.Clear();
		this.UpdateEmptyNotice();
	}

	private void UpdateEmptyNotice()
	{

		/* Show the notice when the current group has no entries */
		if (this.GetDocument() != null
			&& this.GetDocument().GetCurrentGroup() != null
			&& this.GetDocument().GetCurrentGroup().GetEntries().Length == 0) {
			this.Controls.Add(this.noPreviewViewer);
			this.noPreviewViewer.Location = new Point(5, 55);
			this.noPreviewViewer.BringToFront();
			return;
		}

		this.HideEmptyNotice();
	}

	private void HideEmptyNotice()
	{
		this.Controls.Remove(this.noPreviewViewer);
	}

	private void ClearSearch(object sender, global::System.EventArgs e)
	{
		this.txtSearch.Text = string.Empty;
	}

	private WorkspaceSession GetSelectedSession()
	{
		WorkspaceSession valAcct = null;
		if (this.lvwEmployees.SelectedIndices.Count > 0) {

			/* Get the entry */
			valAcct = this.lvwEmployees.SelectedItems[0].Tag as WorkspaceSession;
		}
		return valAcct;
	}

	/// <summary>void AssignTimeBlock(object sender, EventArgs e)</summary>
	private void AssignTimeBlock(object sender, global::System.EventArgs e)
	{

		/* Is an item selected? */
		if (this.lvwEmployees.SelectedItems.Count > 0) {

			/* Convert the menu-item */
			global::System.Windows.Forms.ToolStripMenuItem mItem = sender as global::System.Windows.Forms.ToolStripMenuItem;

			/* Grab the entry */
			WorkspaceSession acct = (WorkspaceSession)this.lvwEmployees.SelectedItems[0].Tag;

			/* List all panels */
			List<ItemListPanel> panels = MainForm.GetInstance().GetSelection().GetPanels();
			ItemSource changes = new ItemSource(LocalizedText.GetTextUnflagged(ResourceStrings.Get(2000318029), new string[] { acct.GetOwnerName(), mItem.Text }));
			foreach (ItemListPanel panel in panels) {

				// Select the item
				SelectionState2.SelectItem(this.lvwEmployees.SelectedItems[0]);
				bool isValid = false;
				if (panel.GetWorkspace().GetTimeBlock().GetPrimaryText() == mItem.Text && SelectionState2.ValidateDayAssignment(panel, out isValid) == string.Empty) {

					/* Add the assignment */
					AssignmentCommand cmd = panel.BuildDropCommand(true);
					if (cmd != null)
						changes.ProcessFirst(cmd);
				}
			}

			/* Anything to execute? */
			if (changes.ItemCount() > 0) {
				CommandHistory.GetInstance().Execute(changes);
			}
		}
	} // void AssignTimeBlock(object sender, EventArgs e)


	/// <summary>void ViewAppointments(object sender, EventArgs e)</summary>
	private void ViewAppointments(object sender, global::System.EventArgs e)
	{

		/* Get the selected entry */
		WorkspaceSession acct = this.GetSelectedSession();
		if (acct != null) {

			/* Open appointments */
			WorkflowActions.ExecuteEmployeeOperation(acct, OpenTarget.PROP_APPOINTMENTS);
		}
	} // void ViewAppointments(object sender, EventArgs e)


	/// <summary>void ApplyShiftChange(object sender, EventArgs e)</summary>
	private void ApplyShiftChange(object sender, global::System.EventArgs e)
	{

		/* Is an item selected? */
		WorkspaceSession web = this.GetSelectedSession();
		if (web != null) {

			/* Change the shifts of the selected employee */
			ShiftChangeOperation cmd = new ShiftChangeOperation(web, true);
			CommandHistory.GetInstance().Execute(cmd);
		}
	} // void ApplyShiftChange(object sender, EventArgs e)


	/// <summary>void ToggleEmployeeState(object sender, EventArgs e)</summary>
	private void ToggleEmployeeState(object sender, global::System.EventArgs e)
	{

		/* Get the selected entry */
		WorkspaceSession acct = this.GetSelectedSession();
		if (acct != null) {

			/* Toggle the state */
			ToggleStateCommand cmd = new ToggleStateCommand(acct, !acct.IsLocked());
			CommandHistory.GetInstance().Execute(cmd);
		}
	} // void ToggleEmployeeState(object sender, EventArgs e)


	/// <summary>void PopulateTimeBlockMenu(object sender, EventArgs e)</summary>
	private void PopulateTimeBlockMenu(object sender, global::System.EventArgs e)
	{

		/* Clear the menu */
		this.toolStripMenuItem1.DropDownItems.Clear();

		/* Get time-block listing */
		TimeBlock[] blocks = MainForm.GetCurrentDocument().GetTimeBlocks();

		/* Enumerate time blocks */
		List<TimeBlock> sortedBlocks = blocks.OrderBy(block => block.GetPrimaryText()).ToList();
		foreach (TimeBlock block in sortedBlocks) {

			/* Construct a tool-strip item */
			global::System.Windows.Forms.ToolStripMenuItem item = new global::System.Windows.Forms.ToolStripMenuItem(block.GetPrimaryText());
			item.Click += this.AssignTimeBlock;

			/* Add the item */
			this.toolStripMenuItem1.DropDownItems.Add(item);
		}
	} // void PopulateTimeBlockMenu(object sender, EventArgs e)


	/// <summary>void OnMenuOpening(object sender, CancelEventArgs e)</summary>
	private void OnMenuOpening(object sender, global::System.ComponentModel.CancelEventArgs e)
	{
		global::System.Drawing.Point mousePosition = this.lvwEmployees.PointToClient(global::System.Windows.Forms.Cursor.Position);
		ListViewItem item = this.lvwEmployees.GetItemAt(mousePosition.X, mousePosition.Y);

		// Cancel the menu if no item was clicked
		if (item == null || this.GetSelectedSession() == null)
			e.Cancel = true;
		else {

			/* Get the entry */
			WorkspaceSession acct = this.GetSelectedSession();

			/* Update the menu */
			if (acct.IsLocked() == false) {
				this.copyAppointmentMenuItem.Text = this.FormatLabel(ResourceStrings.Get(2000292533), new string[0]);
				this.copyAppointmentMenuItem.Image = ImageResources.ResourceBitmap01();
			} else {
				this.copyAppointmentMenuItem.Text = this.FormatLabel(ResourceStrings.Get(2000292519), new string[0]);
				this.copyAppointmentMenuItem.Image = ImageResources.ResourceBitmap52();
			}
		}
	}

	/// <summary>void SortByColumn(object sender, ColumnClickEventArgs e)</summary>
	private void SortByColumn(object sender, global::System.Windows.Forms.ColumnClickEventArgs e)
	{

		/* Ignore the state column */
		if (e.Column == this.ViewState.Index)
			return;

		/* Set default sorting */
		this.SetSorting(ListEmployeeSorting.BY_USERNAME);

		/* Determine which column was selected */
		if (e.Column == this.colNote.Index) {

			this.SetSorting(ListEmployeeSorting.BY_NOTE);

		} else if (e.Column == this.colPositions.Index) {

			this.SetSorting(ListEmployeeSorting.BY_POSITION);

		} else if (e.Column == this.colTotalHours.Index) {

			this.SetSorting(ListEmployeeSorting.BY_TOTALHOURS);

		}

		bool isAscending = false;

		// Declare order
		if (this.lvwEmployees.Sorting == SortOrder.Ascending || this.lvwEmployees.Sorting == SortOrder.None) {
			this.lvwEmployees.Sorting = SortOrder.Descending;

			// Descending order
			isAscending = false;
		} else {
			this.lvwEmployees.Sorting = SortOrder.Ascending;

			// Ascending order
			isAscending = true;
		}

		/* Update the item sorter */
		this.lvwEmployees.ListViewItemSorter = new EntryComparer(this.GetSorting(), isAscending);
	}
	#endregion

	#region EntryComparer

	private sealed class EntryComparer : System.Collections.IComparer {

		private ListEmployeeSorting m_sorting;
		private bool m_ascending;

		public EntryComparer(ListEmployeeSorting sorting, bool ascending)
		{
			this.m_sorting = sorting;
			this.m_ascending = ascending;
		}

		public int Compare(object x, object y)
		{
			ListViewItem itemX = (ListViewItem)x;
			ListViewItem itemY = (ListViewItem)y;
			WorkspaceSession sessionX = (WorkspaceSession)itemX.Tag;
			WorkspaceSession sessionY = (WorkspaceSession)itemY.Tag;
			int result = 0;

			if (this.m_sorting == ListEmployeeSorting.BY_USERNAME) {
				result = sessionX.GetOwnerName().CompareTo(sessionY.GetOwnerName());
			} else if (this.m_sorting == ListEmployeeSorting.BY_NOTE) {
				result = sessionX.GetOwnerLayout() > sessionY.GetOwnerLayout() ? -1 : 1;
			} else if (this.m_sorting == ListEmployeeSorting.BY_POSITION) {
				result = sessionX.GetOwner().GetPositionNumber().CompareTo(sessionY.GetOwner().GetPositionNumber());
			} else if (this.m_sorting == ListEmployeeSorting.BY_TOTALHOURS) {
				float hoursX = Convert.ToSingle(itemX.SubItems[4].Text, AppConfig.GetUiCulture());
				float hoursY = Convert.ToSingle(itemY.SubItems[4].Text, AppConfig.GetUiCulture());
				result = hoursX.CompareTo(hoursY);
			}

			if (!this.m_ascending)
				return result * -1;
			return result;
		}
	}

	#endregion

};
