using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemListControl : UserControl {
	private IContainer components;
	private ContextMenuStrip contextMenuStrip1;
	private ToolStripMenuItem lockUnlockToolStripMenuItem;
	private ToolStripMenuItem deleteToolStripMenuItem;
	private ToolStripMenuItem shiftSummaryToolStripMenuItem;
	private ToolStripMenuItem printShiftToolStripMenuItem;
	private ToolStripMenuItem changeColorToolStripMenuItem;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripMenuItem editShiftToolStripMenuItem;
	private ToolStripMenuItem sortToolStripMenuItem;
	private ToolStripMenuItem sortByNameToolStripMenuItem1;
	private ToolStripMenuItem sortByEntryTimeToolStripMenuItem;
	private ToolStripMenuItem sortByQualificationToolStripMenuItem;
	private ToolStripMenuItem importShiftLockingAddToolStripMenuItem;
	private ToolStripMenuItem deleteShiftLockingAddToolStripMenuItem;
	private TrackedItem shiftFrame1;
	private Label shiftSummaryLabel;
	private bool resizeEnabled;
	private System.Drawing.Size originalSize;
	private bool keepSizeWhenMouseLeaves;
	private bool prevSizeRestored;
	private int originalControlWidth;
	private static DataValue nameOrder;
	private System.Drawing.Color colorBeforePopup;
	private int scrollOffset;

	static ItemListControl() {
		SetSortMode(DataValue.Time);
	}

	private System.Drawing.Color mouseMoveColor = System.Drawing.Color.Red;

	public ItemListControl(TrackedItem frame) {
		InitializeComponent();
		shiftFrame1 = frame;
		setColorBeforePopup(System.Drawing.Color.RoyalBlue);
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (this.components != null)) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.lockUnlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.importShiftLockingAddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.deleteShiftLockingAddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.shiftSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.editShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.changeColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.printShiftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.sortByNameToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		this.sortByEntryTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.sortByQualificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.contextMenuStrip1.SuspendLayout();
		this.SuspendLayout();
		// 
		// contextMenuStrip1
		// 
		this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lockUnlockToolStripMenuItem,
            this.importShiftLockingAddToolStripMenuItem,
            this.deleteShiftLockingAddToolStripMenuItem,
            this.shiftSummaryToolStripMenuItem,
            this.toolStripSeparator1,
            this.editShiftToolStripMenuItem,
            this.changeColorToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.printShiftToolStripMenuItem,
            this.sortToolStripMenuItem});
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new System.Drawing.Size(203, 236);
		this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
		// 
		// lockUnlockToolStripMenuItem
		// 
		this.lockUnlockToolStripMenuItem.Image = Resources2.LoadBitmap01();
		this.lockUnlockToolStripMenuItem.Name = "lockUnlockToolStripMenuItem";
		this.lockUnlockToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control;
		this.lockUnlockToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.lockUnlockToolStripMenuItem.Text = "Lock Shift";
		this.lockUnlockToolStripMenuItem.Click += new System.EventHandler((sender, e) => {
			FlagChangeCommand commandLocking = new FlagChangeCommand(shiftFrame1, !shiftFrame1.IsSelected());
			CommandHistory.GetInstance().ExecuteCommand(commandLocking);
		});
		// 
		// importShiftLockingAddToolStripMenuItem
		// 
		this.importShiftLockingAddToolStripMenuItem.Image = Resources2.LoadBitmap62();
		this.importShiftLockingAddToolStripMenuItem.Name = "importShiftLockingAddToolStripMenuItem";
		this.importShiftLockingAddToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.importShiftLockingAddToolStripMenuItem.Text = "Import Shift";
		this.importShiftLockingAddToolStripMenuItem.Click += new System.EventHandler(this.Add_Click);

		this.deleteShiftLockingAddToolStripMenuItem.Image = Resources2.LoadBitmap09();
		this.deleteShiftLockingAddToolStripMenuItem.Name = "deleteShiftLockingAddToolStripMenuItem";
		this.deleteShiftLockingAddToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.deleteShiftLockingAddToolStripMenuItem.Text = "Remove Shift";
		this.deleteShiftLockingAddToolStripMenuItem.Click += new System.EventHandler(this.Add_Click);

		this.shiftSummaryToolStripMenuItem.Image = Resources2.LoadBitmap46();
		this.shiftSummaryToolStripMenuItem.Name = "shiftSummaryToolStripMenuItem";
		this.shiftSummaryToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.shiftSummaryToolStripMenuItem.Text = "Shift Summary";
		this.shiftSummaryToolStripMenuItem.Click += new System.EventHandler(this.Add_Click);

		// 
		// toolStripSeparator1
		// 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(199, 6);
		// 
		// editShiftToolStripMenuItem
		// 
		this.editShiftToolStripMenuItem.Name = "editShiftToolStripMenuItem";
		this.editShiftToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
		this.editShiftToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.editShiftToolStripMenuItem.Text = "Add/Edit Staff";
		this.editShiftToolStripMenuItem.Click += new System.EventHandler(this.editShiftToolStripMenuItem_Click);
		// 
		// changeColorToolStripMenuItem
		// 
		this.changeColorToolStripMenuItem.Name = "changeColorToolStripMenuItem";
		this.changeColorToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.changeColorToolStripMenuItem.Text = "Change Color";
		this.changeColorToolStripMenuItem.Click += new System.EventHandler((sender, e) => {
			BatchRunner command = new BatchRunner(GetItemList());
			CommandHistory.GetInstance().ExecuteCommand(command);
		});
		// 
		// deleteToolStripMenuItem
		// 
		this.deleteToolStripMenuItem.Image = Resources2.LoadBitmap30();
		this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
		this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
		this.deleteToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.deleteToolStripMenuItem.Text = "Delete Shift";
		this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
		// 
		// toolStripSeparator2
		// 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(199, 6);
		// 
		// printShiftToolStripMenuItem
		// 
		this.printShiftToolStripMenuItem.Image = Resources2.LoadBitmap28();
		this.printShiftToolStripMenuItem.Name = "printShiftToolStripMenuItem";
		this.printShiftToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.printShiftToolStripMenuItem.Text = "Print Shift Square";
		this.printShiftToolStripMenuItem.Click += new System.EventHandler(this.printShiftToolStripMenuItem_Click);
		// 
		// sortToolStripMenuItem
		// 
		this.sortToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sortByNameToolStripMenuItem1,
            this.sortByEntryTimeToolStripMenuItem,
            this.sortByQualificationToolStripMenuItem});
		this.sortToolStripMenuItem.Name = "sortToolStripMenuItem";
		this.sortToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
		this.sortToolStripMenuItem.Text = "Sort";
		// 
		// sortByNameToolStripMenuItem
		// 
		this.sortByNameToolStripMenuItem1.Name = "sortByNameToolStripMenuItem1";
		this.sortByNameToolStripMenuItem1.Size = new System.Drawing.Size(135, 22);
		this.sortByNameToolStripMenuItem1.Text = "By Name";
		this.sortByNameToolStripMenuItem1.Click += new System.EventHandler(this.sortBy_Click);
		// 
		// sortByEntryTimeToolStripMenuItem
		// 
		this.sortByEntryTimeToolStripMenuItem.Name = "sortByEntryTimeToolStripMenuItem";
		this.sortByEntryTimeToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
		this.sortByEntryTimeToolStripMenuItem.Text = "By Time";
		this.sortByEntryTimeToolStripMenuItem.Click += new System.EventHandler(this.sortBy_Click);
		// 
		// sortByQualificationToolStripMenuItem
		// 
		this.sortByQualificationToolStripMenuItem.Name = "sortByQualificationToolStripMenuItem";
		this.sortByQualificationToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
		this.sortByQualificationToolStripMenuItem.Text = "By Qualification";
		this.sortByQualificationToolStripMenuItem.Click += new System.EventHandler(this.sortBy_Click);
		// 
		// ShiftEntriesShowControl
		// 
		this.AllowDrop = true;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.Color.RoyalBlue;
		this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.ContextMenuStrip = this.contextMenuStrip1;
		this.Name = "ShiftEntriesShowControl";
		this.Size = new System.Drawing.Size(50, 242);
		this.DragDrop += new System.Windows.Forms.DragEventHandler((sender, e) => {
			SelectionState.SafeInvoke(new System.Action(() => {
				TryAddItem(false);
			}));
		});
		this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ShiftEntriesShowControl_DragEnter);
		this.DragLeave += new System.EventHandler((sender, e) => {
			this.BackColor = GetBackground();
			string message = String.Empty;

			StaffRoster person = SelectionState.ResolveCurrentItem();
			if (person != null)
				message = "Selected: " + person.GetEmployeeName();
			MainForm.GetInstance().GetStatusMessage().Text = message;

			Collapse();
		});
		this.DoubleClick += new System.EventHandler(this.ShiftEntriesShowControl_DoubleClick);
		this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ShiftEntriesShowControl_MouseClick);
		this.MouseEnter += new System.EventHandler(this.ItemListControl_MouseEnter);
		this.MouseLeave += new System.EventHandler(this.ItemListControl_MouseLeave);
		this.contextMenuStrip1.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	public static DataValue GetSortMode() {
		return nameOrder;
	}

	public static void SetSortMode(DataValue nameOrder) {
		ItemListControl.nameOrder = nameOrder;
	}

	public System.Drawing.Color GetBackground() {
		return this.colorBeforePopup;
	}

	private void setColorBeforePopup(System.Drawing.Color colorBeforePopup) {
		this.colorBeforePopup = colorBeforePopup;
	}

	public int GetScrollOffset() {
		return this.scrollOffset;
	}

	public void SetScrollOffset(int scrollOffset) {
		this.scrollOffset = scrollOffset;
	}


	public TrackedItem GetItemList() {
		return this.shiftFrame1;
	}

	public bool IsReadOnly() {
		return shiftFrame1.IsSelected();
	}
	

	public void RebuildItemViews() {
		SuspendLayout();
		
		ControlExtensions.ClearAndDisposeControls(Controls);

		// A non-zero originalSize means the control is currently expanded, so the collapsed size
		// is restored before the layout is measured against Height.
		if (originalSize.Width != 0)
			Size = originalSize;

		int dy = 20;
		int my = 10;
		// Each staff row takes dy (20) plus a gap hh, with my (10) as the top margin. For example,
		// a height of 242 with 4 staff gives 242 - 80 - 10 = 152, and 152 / 5 = 30 per gap. The +1
		// in the divisor keeps the gap below the last row and keeps the division safe when there
		// are no staff.
		int visibleHeights = this.Height - shiftFrame1.Children().Count * dy - my;
		int hh = visibleHeights / (shiftFrame1.Children().Count + 1);
		// When the rows no longer fit at the current height, the gap is clamped to 5 and the
		// control is marked as able to grow on Expand.
		if (hh < 5) {
			hh = 5;
			resizeEnabled = true;
		}

		// The sort reorders the shift's own child list in place, so the order persists beyond this
		// view.
		switch (GetSortMode()) {
			case DataValue.Name:
				shiftFrame1.Children().Sort(EntryComparers.GetInstanceNameOrder);
				break;
			case DataValue.Level:
				shiftFrame1.Children().Sort(EntryComparers.GetInstanceLevelOrder);
				break;
			case DataValue.Time:
				shiftFrame1.Children().Sort(EntryComparers.GetInstanceTimeOrder(shiftFrame1));
				break;
			default:
				shiftFrame1.Children().Sort(EntryComparers.GetInstanceNameOrder);
				break;
		}


		int count = 0;

		int maxWidth = this.Width;

		using (Graphics graphics = Graphics.FromHwnd(this.Handle)) {

			foreach (StaffRoster entry1 in shiftFrame1.Children()) {
				// Row y = top margin + rows already placed * 20 + (count + 1) gaps, so the first
				// row also sits one gap below the margin.
				DropTargetLabel entryLabel = new DropTargetLabel(0, my + count * dy + (count + 1) * hh, entry1);

				entryLabel.Size = new System.Drawing.Size(this.Size.Width, entryLabel.Size.Height);

				this.Controls.Add(entryLabel);
				count++;

				System.Drawing.SizeF sz = graphics.MeasureString(entry1.GetEmployeeName(), this.Font);

				float w1 = sz.Width;
				if (w1 > maxWidth)
					maxWidth = (int) w1;
			}

			shiftSummaryLabel = new System.Windows.Forms.Label();
			shiftSummaryLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			shiftSummaryLabel.Text = String.Format("{0} ({1} staff)", shiftFrame1.Label(), shiftFrame1.Children().Count);
			shiftSummaryLabel.Size = new System.Drawing.Size(this.Width, 15);
			shiftSummaryLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			shiftSummaryLabel.Location = new System.Drawing.Point(0, 0);
			shiftSummaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			shiftSummaryLabel.BackColor = System.Drawing.Color.Ivory;
			shiftSummaryLabel.DoubleClick += new System.EventHandler(this.ShiftEntriesShowControl_DoubleClick);
			shiftSummaryLabel.MouseLeave += new System.EventHandler((sender, e) => {
				Collapse();
			});
			shiftSummaryLabel.Click += new System.EventHandler(this.Summary_Click);

			float w = graphics.MeasureString(shiftSummaryLabel.Text, this.Font).Width;

			if (w > maxWidth)
				maxWidth = (int) w;
		}

		// Growing sideways is enabled only when a name or the summary is more than 10 pixels wider
		// than the control, so small overruns stay clipped.
		if (maxWidth > (this.Width + 10))
			resizeEnabled = true;

		this.originalControlWidth = maxWidth;

		// shiftSummaryLabel is created inside the using block above, so it is never null here.
		if (IsReadOnly())
			shiftSummaryLabel.Image = Resources2.LoadBitmap01();

		Controls.Add(shiftSummaryLabel);

		setColorBeforePopup(shiftFrame1.GetDisplayColor());

		this.BackColor = GetBackground();

		ResumeLayout();

		// After a rebuild the next Expand is allowed to record a fresh originalSize.
		keepSizeWhenMouseLeaves = false;
	}

	private void ShiftEntriesShowControl_DoubleClick(object sender, EventArgs e) {
		ApplyExpanded(true);

		DeleteConfirmation.EditShiftWith(shiftFrame1, NavigationTarget.Staff);
	}

	private void ItemListControl_MouseEnter(object sender, EventArgs e) {
		MainForm.GetInstance().GetStatusMessage().Text = String.Empty;
	}

	private void ItemListControl_MouseLeave(object sender, EventArgs e) {
		Collapse();

		MainForm.GetInstance().GetStatusMessage().Text = String.Empty;
	}

	private void ShiftEntriesShowControl_MouseClick(object sender, MouseEventArgs e) {
		MainForm.GetInstance().GetDocumentSelection().RemoveShadowPanel();

		ItemListOps.SetSelectedConfiguration(GetItemList());

		Expand();

		this.shiftSummaryLabel.Focus();
	}


	public void Expand() {
		if (keepSizeWhenMouseLeaves || !resizeEnabled)
			return;

		// Expand records originalSize only from the collapsed state. Otherwise it just pins the
		// current size so that MouseLeave does not collapse it.
		if (originalSize.Width == 0 || this.Size == originalSize) {
			int defHeight = 20;
			int my = 5;

			// The expanded height allows 25 pixels per staff row plus one for the summary. For
			// example, 9 staff give 250, and the control never shrinks below its current height.
			int vh = (shiftFrame1.Children().Count + 1) * (defHeight + my);

			int newWidth = (originalControlWidth > this.Width) ? originalControlWidth : this.Width;

			if (vh < this.Height)
				vh = this.Height;

			bool resizable = (vh > this.Height) || (originalControlWidth > Width);

			// This must be stored before Size changes, because ApplyExpanded restores it and then
			// zeroes it to mark the control as collapsed.
			originalSize = this.Size;

			keepSizeWhenMouseLeaves = true;

			if (resizable)
				this.Size = new System.Drawing.Size(newWidth, vh);
		} else {
			keepSizeWhenMouseLeaves = true;
		}
	}

	public void Collapse() {
		ApplyExpanded(false);
	}

	public void ApplyExpanded(bool keepOldSize) {
		if (!keepSizeWhenMouseLeaves)
			return;

		// A forced restore collapses the control at once. Otherwise it collapses only once the
		// cursor has really left the bounds, since MouseLeave also fires when moving onto child
		// labels.
		if (keepOldSize || ((!ClientRectangle.Contains(PointToClient(System.Windows.Forms.Cursor.Position))) && (originalSize.Width != 0))) {
			if (prevSizeRestored)
				return;

			keepSizeWhenMouseLeaves = false;

			SuspendLayout();

			this.Size = originalSize;

			originalSize = new System.Drawing.Size(0, 0);

			ResumeLayout(true);
		}
	}


	private void ShiftEntriesShowControl_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
		SelectionState.SafeInvoke(new System.Action(() => {
			StaffRoster activePerson = SelectionState.ResolveCurrentItem();
			string strErr = SelectionState.GetFolderDropMessage(this);

			if (strErr != string.Empty) {
				e.Effect = System.Windows.Forms.DragDropEffects.None;
				this.BackColor = mouseMoveColor;

				if (activePerson != null)
					MainForm.GetInstance().GetStatusMessage().Text = String.Format("Cannot assign staff \"{0}\" to {1}: {2}", activePerson.GetEmployeeName(), shiftFrame1.Label(), strErr);
			} else {
				Expand();

				e.Effect = System.Windows.Forms.DragDropEffects.Move;
				if (activePerson != null)
					MainForm.GetInstance().GetStatusMessage().Text = String.Format("Assigning staff \"{0}\" to {1}...", activePerson.GetEmployeeName(), shiftFrame1.Label());
			}
		}));
	}

	public void OnItemDropped(DropTargetLabel target) {
		ItemListControl copySourceUI = SelectionState.GetSelectedFolder();
		StaffRoster personOnCursor = SelectionState.ResolveCurrentItem();

		TimeRange[] ei = new TimeRange[2];

		bool failedDueToUnmetRequriedQualification;

		// ei[1] receives the time range for the dragged person on this shift, and ei[0] the range
		// for the target row's person on the source shift. Both are passed together to
		// RelationshipPair.
		if (AcceptAssignment(personOnCursor, SelectionState.GetFolderIdentity(), out ei[1], out failedDueToUnmetRequriedQualification)) {

			// if it is copy operation, check the validity of the copy target
			if (copySourceUI != null && !copySourceUI.AcceptAssignment(target.GetRoster(), shiftFrame1, out ei[0], out failedDueToUnmetRequriedQualification)) {
				SelectionState.CloseCurrent();
				target.ApplyHighlight();
				this.Collapse();

				return;
			}

			TrackedItem sourceItem = copySourceUI != null ? copySourceUI.GetItemList() : null;

			RelationshipPair command = new RelationshipPair(
				shiftFrame1,
				sourceItem,
				target.GetRoster(),
				personOnCursor,
				ei
			);

			CommandHistory.GetInstance().ExecuteCommand(command);
		}

		SelectionState.CloseCurrent();
		target.ApplyHighlight();
		this.Collapse();
	}


	private bool AcceptAssignment(StaffRoster activePerson, TrackedItem sourceFrame, out TimeRange postEditInfo, out bool failedDueToUnmetRequriedQualification) {
		return AppointmentPlanner.TryPlanAppointment(activePerson, shiftFrame1, sourceFrame, out postEditInfo, out failedDueToUnmetRequriedQualification);
	}

	public AddItemCommand TryAddItem(bool fAcceptableForTrade) {
		StaffRoster person = SelectionState.ResolveCurrentItem();
		// A person already on this shift is ignored, so a repeated drop adds nothing.
		if (person == null || shiftFrame1.ContainsChild(person))
			return null;

		TimeRange ei;

		bool reduceIcon;
		if (!AcceptAssignment(person, SelectionState.GetFolderIdentity(), out ei, out reduceIcon)) {
			SelectionState.CloseCurrent();
			Collapse();
			return null;
		}

		TrackedItem sourceFrame = SelectionState.GetFolderIdentity();

		AddItemCommand addUserCommand = new AddItemCommand(GetItemList(), sourceFrame, person, ei);

		// When the flag is true, the command is built but not executed, and the caller is left to
		// run it together with other steps.
		if (!fAcceptableForTrade) {
			CommandHistory.GetInstance().ExecuteCommand(addUserCommand);

			// The toast is skipped when the planner flags an unmet required qualification.
			if (!reduceIcon) {
				TimeRange assignedRange = person.GetConflicts().IfFindControlFromFrame(shiftFrame1);
				string message = String.Format("{0} now assigned to \"{1}\" ({2} - {3})",
					person.GetEmployeeName(), shiftFrame1.Label(), assignedRange.FormatStart(), assignedRange.FormatEnd());

				ShowUIMessage(message);
			}
			SelectionState.CloseCurrent();
			this.BackColor = GetBackground();

			Collapse();
		}
		return addUserCommand;
	}

	private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
		if (!IsReadOnly()) {
			lockUnlockToolStripMenuItem.Text = "Lock Shift";
			lockUnlockToolStripMenuItem.Image = Resources2.LoadBitmap01();
		} else {
			lockUnlockToolStripMenuItem.Text = "Unlock Shift";
			lockUnlockToolStripMenuItem.Image = Resources2.LoadBitmap48();
		}

		changeColorToolStripMenuItem.Enabled = !IsReadOnly();
		deleteToolStripMenuItem.Enabled = !IsReadOnly();
		editShiftToolStripMenuItem.Enabled = !IsReadOnly();

		// A shift outside the current schedule gets every menu item disabled, which overrides the
		// lock-based enabling above.
		if (!DeleteConfirmation.IsShiftInCurrentSchedule(shiftFrame1)) {
			foreach (ToolStripItem item in this.contextMenuStrip1.Items) {
				item.Enabled = false;
			}
		}
	}

	private void sortBy_Click(object sender, System.EventArgs e) {
		DataValue sortOrder = DataValue.Time;
		if (sender == sortByNameToolStripMenuItem1)
			sortOrder = DataValue.Name;
		else if (sender == sortByEntryTimeToolStripMenuItem)
			sortOrder = DataValue.Time;
		else if (sender == sortByQualificationToolStripMenuItem)
			sortOrder = DataValue.Level;

		// The old sort mode is captured before the change so that SetValueCommand can undo it.
		SetValueCommand interf = new SetValueCommand(GetSortMode(), sortOrder);
		CommandHistory.GetInstance().ExecuteCommand(interf);
	}


	private void Summary_Click(object sender, System.EventArgs e) {
		// A null MouseEventArgs is safe here because the click handler does not read e.
		ShiftEntriesShowControl_MouseClick(sender, null);
	}

	private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
		if (!GetItemList().IsSelected() && DeleteConfirmation.IsShiftInCurrentSchedule(GetItemList()))
			DeleteConfirmation.ConfirmDeleteShift(shiftFrame1);
	}

	private void editShiftToolStripMenuItem_Click(object sender, EventArgs e) {
		Appointment appointment = AppointmentPlanner.PickAvailableSlot(GetItemList());
		if (appointment != null) {
			AddItemCommand command = new AddItemCommand(GetItemList(), null, appointment.GetStaff(), appointment.GetTimeRange());
			CommandHistory.GetInstance().ExecuteCommand(command);
		}
	}

	private void printShiftToolStripMenuItem_Click(object sender, EventArgs e) {
		using (ColorDialog colorDialog = new ColorDialog()) {
			if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				ColorChangeCommand command = new ColorChangeCommand(shiftFrame1, colorDialog.Color);
				CommandHistory.GetInstance().ExecuteCommand(command);
			}
		}
	}


	private void Add_Click(object sender, EventArgs e) {
		if (sender == this.importShiftLockingAddToolStripMenuItem) {
			DeleteConfirmation.EditShiftWith(shiftFrame1, NavigationTarget.Import);
		} else if (sender == this.deleteShiftLockingAddToolStripMenuItem) {
			DeleteConfirmation.EditShiftWith(shiftFrame1, NavigationTarget.Staff);
		} else if (sender == this.shiftSummaryToolStripMenuItem) {
			DeleteConfirmation.EditShiftWith(shiftFrame1, NavigationTarget.Summary);
		}
	}

	public void ShowItemInfo(DropTargetLabel target) {
		ChangeRequest command = new ChangeRequest(shiftFrame1, target.GetRoster());
		CommandHistory.GetInstance().ExecuteCommand(command);
		SelectionState.CloseCurrent();
	}

	private void ShowUIMessage(string message) {
		Toast toast = new Toast(this.Parent.Parent, message, ItemKind.Info, 3000);
		Panel contentPanel = MainForm.GetInstance().GetDocumentSelection().GetContentPanel();
		// The position is converted into the grandparent's coordinates, where the toast is hosted.
		System.Drawing.Point location = this.Parent.Parent.PointToClient(this.Parent.PointToScreen(this.Location));
		int x = location.X;
		int y = location.Y;
		// The toast opens to the left of the control when there is more room on the left half of
		// the content panel.
		if (contentPanel.Width - x < x)
			x -= toast.Width;
		toast.Location = new System.Drawing.Point(x, y);
		toast.Show();
	}
}
