/*
 * A label that stands for one StaffRoster inside a parent ItemListControl, acting both as a drag
 * source and as a drop target for other such labels. Left-button movement starts a Move drag of
 * the label itself. Drag enter asks SelectionState whether the drop is allowed and shows the
 * answer as a red or green background and a status-bar message. A drop is handed to the parent's
 * OnItemDropped. Context-menu and double-click actions pass the roster to
 * DeleteConfirmation.EditEmployeeWith with different ItemAction2 values. Most handlers use
 * GetParentList without a null check, so the label must sit directly in an ItemListControl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;

internal sealed class DropTargetLabel : Label
{
	private IContainer components;

	private ContextMenuStrip contextMenu;

	private ToolStripMenuItem removeMenuItem;

	private ToolStripMenuItem selectMenuItem;

	private ToolStripMenuItem infoMenuItem;

	private ToolStripMenuItem tardyMenuItem;

	private ToolStripMenuItem editMenuItem;

	/// <summary>
	/// Stored only through the private SetHighlightColor and shown only when ApplyHighlight copies
	/// it to BackColor.
	/// </summary>
	private Color highlightColor;

	/// <summary>
	/// The roster this label represents. Every handler reads it through GetRoster, and it is
	/// assigned only through the private SetRoster.
	/// </summary>
	private StaffRoster roster;

	protected override void Dispose(bool disposing)
	{
		bool flag = disposing ? true : false;
		if (flag)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// DragLeave and DragDrop run through SelectionState.SafeInvoke, and DragEnter does the same
	/// inside its handler. Double-click re-expands the parent and opens the edit action with
	/// ItemAction2.Updated. The context menu is built after layout resumes.
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.ImageAlign = ContentAlignment.MiddleRight;
		this.Size = new Size(50, 20);
		this.TextAlign = ContentAlignment.MiddleCenter;
		this.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.AllowDrop = true;
		this.DragLeave += delegate(object sender, EventArgs e)
		{
			SelectionState.SafeInvoke(new Action(this.HandleDragLeave));
		};
		this.DragEnter += new DragEventHandler(this.HandleDragEnter);
		this.DragDrop += delegate(object sender, DragEventArgs e)
		{
			SelectionState.SafeInvoke(new Action(this.HandleDrop));
		};
		this.MouseMove += new MouseEventHandler(this.HandleMouseMove);
		this.MouseDown += new MouseEventHandler(this.HandleMouseDown);
		this.DoubleClick += delegate(object sender, EventArgs e)
		{
			this.GetParentList().ApplyExpanded(true);
			DeleteConfirmation.EditEmployeeWith(this.GetRoster(), ItemAction2.Updated);
		};
		this.MouseLeave += new EventHandler(this.HandleMouseLeave);
		this.ResumeLayout(false);
		this.PerformLayout();
		this.InitializeContextMenu();
	}

	private void InitializeContextMenu()
	{
		this.removeMenuItem = new ToolStripMenuItem(Strings.GetLabel(607469382));
		this.removeMenuItem.ShortcutKeys = Keys.Delete;
		// Delete is the shortcut, but the click calls the parent's ShowItemInfo. It does so only
		// when the roster is unlocked, the list is writable and the employee is listed.
		this.removeMenuItem.Click += delegate(object sender, EventArgs e)
		{
			bool flag = this.GetRoster().GetIsLocked() || this.GetParentList().IsReadOnly() || !DeleteConfirmation.IsEmployeeListed(this.GetRoster());
			if (!flag)
			{
				this.GetParentList().ShowItemInfo(this);
			}
		};
		this.editMenuItem = new ToolStripMenuItem(Strings.GetLabel(607469422));
		this.editMenuItem.ShortcutKeys = (Keys.E | Keys.Control);
		this.editMenuItem.Click += new EventHandler(this.HandleEditClick);
		this.selectMenuItem = new ToolStripMenuItem(Strings.GetLabel(607469443));
		this.selectMenuItem.Image = Resources2.LoadBitmap19();
		this.selectMenuItem.Click += new EventHandler(this.HandleActionClick);
		this.infoMenuItem = new ToolStripMenuItem(Strings.GetLabel(607469493));
		this.infoMenuItem.Click += new EventHandler(this.HandleActionClick);
		this.infoMenuItem.Image = Resources2.LoadBitmap09();
		this.tardyMenuItem = new ToolStripMenuItem(Strings.GetLabel(607469476));
		this.tardyMenuItem.Image = Resources2.LoadBitmap46();
		this.tardyMenuItem.Click += new EventHandler(this.HandleActionClick);
		this.contextMenu = new ContextMenuStrip();
		// Every item is re-enabled first so that states from an earlier opening don't carry over.
		// Edit and remove then follow the lock and read-only state. An unlisted employee finally
		// disables everything. For example, a locked but listed roster leaves select, tardy and
		// info enabled and edit and remove disabled.
		this.contextMenu.Opening += delegate(object sender, CancelEventArgs e)
		{
			foreach (ToolStripItem toolStripItem in this.contextMenu.Items)
			{
				toolStripItem.Enabled = true;
			}
			bool flag = this.GetRoster().GetIsLocked() || this.GetParentList().IsReadOnly();
			if (flag)
			{
				this.removeMenuItem.Enabled = (this.editMenuItem.Enabled = false);
			}
			else
			{
				this.removeMenuItem.Enabled = (this.editMenuItem.Enabled = true);
			}
			bool flag2 = !DeleteConfirmation.IsEmployeeListed(this.GetRoster());
			if (flag2)
			{
				foreach (ToolStripItem toolStripItem in this.contextMenu.Items)
				{
					toolStripItem.Enabled = false;
				}
			}
		};
		this.contextMenu.Closing += delegate(object sender, ToolStripDropDownClosingEventArgs e)
		{
			this.GetParentList().ApplyExpanded(true);
		};
		this.contextMenu.Items.AddRange(new ToolStripItem[]
		{
			this.selectMenuItem,
			this.tardyMenuItem,
			this.infoMenuItem,
			new ToolStripSeparator(),
			this.editMenuItem,
			this.removeMenuItem
		});
		this.contextMenu.Size = new Size(153, 48);
		this.ContextMenuStrip = this.contextMenu;
	}

	private ItemListControl GetParentList()
	{
		// Returns null when the parent is not an ItemListControl.
		return base.Parent as ItemListControl;
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		// Taking focus on mouse down lets OnPaint draw the focus rectangle. The result of Focus is
		// ignored.
		bool flag = this.Focus();
		base.OnMouseDown(e);
	}

	protected override void OnEnter(EventArgs e)
	{
		// Repainting on enter and leave adds or removes the focus rectangle.
		this.Invalidate();
		base.OnEnter(e);
	}

	protected override void OnLeave(EventArgs e)
	{
		this.Invalidate();
		base.OnLeave(e);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		bool focused = base.Focused;
		if (focused)
		{
			Rectangle clientRectangle = base.ClientRectangle;
			// Shrinks the rectangle by 2 pixels on every side, so a 50x20 label gets a 46x16
			// rectangle at offset 2,2.
			clientRectangle.Inflate(-2, -2);
			ControlPaint.DrawFocusRectangle(e.Graphics, clientRectangle);
		}
	}

	public Color GetHighlightColor()
	{
		return this.highlightColor;
	}

	private void SetHighlightColor(Color value)
	{
		this.highlightColor = value;
	}

	public StaffRoster GetRoster()
	{
		return this.roster;
	}

	private void SetRoster(StaffRoster value)
	{
		this.roster = value;
	}

	public void ApplyHighlight()
	{
		this.BackColor = this.GetHighlightColor();
	}

	private void HandleMouseLeave(object sender, EventArgs e)
	{
		ItemListControl list = this.GetParentList();
		bool flag = list != null;
		if (flag)
		{
			list.Collapse();
		}
	}

	private void HandleMouseDown(object sender, MouseEventArgs e)
	{
		// Runs for any mouse button and makes this roster the selected project.
		ItemListOps.SetSelectedProject(this.GetRoster());
	}

	private void HandleActionClick(object sender, EventArgs e)
	{
		// The sender picks the action: info gives InfoChanged, select gives
		// AssignmentSelectionOnlyAdded and tardy gives Tardy. Any other sender only re-expands the
		// list.
		this.GetParentList().ApplyExpanded(true);
		bool flag = sender == this.infoMenuItem;
		if (flag)
		{
			DeleteConfirmation.EditEmployeeWith(this.GetRoster(), ItemAction2.InfoChanged);
		}
		else
		{
			bool flag2 = sender == this.selectMenuItem;
			if (flag2)
			{
				DeleteConfirmation.EditEmployeeWith(this.GetRoster(), ItemAction2.AssignmentSelectionOnlyAdded);
			}
			else
			{
				bool flag3 = sender == this.tardyMenuItem;
				if (flag3)
				{
					DeleteConfirmation.EditEmployeeWith(this.GetRoster(), ItemAction2.Tardy);
				}
			}
		}
	}

	private void HandleEditClick(object sender, EventArgs e)
	{
		TrackedItem item = this.GetParentList().GetItemList();
		bool flag = DeleteConfirmation.IsEmployeeListed(this.GetRoster());
		// Nothing happens unless the employee is listed and the item's shift is in the current
		// schedule.
		if (flag)
		{
			bool flag2 = DeleteConfirmation.IsShiftInCurrentSchedule(item);
			if (flag2)
			{
				string text = string.Empty;
				// A selected item's warning takes precedence over the locked-roster warning. An
				// empty text means the edit may go ahead.
				bool flag3 = item.IsSelected();
				if (flag3)
				{
					text = Strings.GetLabel(607511575);
				}
				else
				{
					bool flag4 = this.GetRoster().GetIsLocked();
					if (flag4)
					{
						text = Strings.GetLabel(607511553);
					}
				}
				bool flag5 = text != string.Empty;
				if (flag5)
				{
					MessageDialogs.ShowFormattedWarning(text, new string[0]);
				}
				else
				{
					// The editor opens on the roster's conflict range for the item. On OK, the
					// chosen interval is applied as a ChangeRecord through CommandHistory rather
					// than written directly.
					TimeRange range = this.GetRoster().GetConflicts().GetRangeFor(item);
					using (SlotEditorForm editor = new SlotEditorForm(item, this.GetRoster(), range, item, true))
					{
						DialogResult dialogResult = editor.ShowHostDialog();
						bool flag6 = dialogResult == DialogResult.OK;
						if (flag6)
						{
							TimeRange selected = editor.SelectedInterval();
							ChangeRecord action = new ChangeRecord(this.GetRoster(), item, selected);
							CommandHistory.GetInstance().ExecuteCommand(action);
						}
					}
				}
			}
		}
	}

	private void HandleDragEnter(object sender, DragEventArgs e)
	{
		SelectionState.SafeInvoke(delegate
		{
			string text = SelectionState.GetNodeDropMessage(this);
			StaffRoster dragged = SelectionState.ResolveCurrentItem();
			// The second label depends on whether a folder is selected. It is lowercased in the
			// refusal message.
			string text2 = SelectionState.HasFolderSelected() ? Strings.GetLabel(607469323) : Strings.GetLabel(607469337);
			// A non-empty message from SelectionState means the drop is refused. The refusal shows
			// a red background and the reason, while acceptance shows Move and green. The status
			// text is written only when the dragged roster resolves.
			bool flag = text != string.Empty;
			if (flag)
			{
				e.Effect = DragDropEffects.None;
				bool flag2 = dragged != null;
				if (flag2)
				{
					MainForm.GetInstance().GetStatusMessage().Text = string.Format(Strings.GetLabel(607469312), new object[]
					{
						dragged.GetEmployeeName(),
						this.GetRoster().GetEmployeeName(),
						text,
						text2.ToLower()
					});
				}
				this.BackColor = Color.Red;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
				bool flag3 = dragged != null;
				if (flag3)
				{
					MainForm.GetInstance().GetStatusMessage().Text = string.Format(Strings.GetLabel(607469405), new object[]
					{
						dragged.GetEmployeeName(),
						this.GetRoster().GetEmployeeName(),
						text2
					});
				}
				this.BackColor = Color.Green;
			}
		});
	}

	private void HandleMouseMove(object sender, MouseEventArgs e)
	{
		// A drag starts only with the left button, an unlocked roster, a writable list and a
		// listed employee.
		bool flag = e.Button == MouseButtons.Left && !this.GetRoster().GetIsLocked() && !this.GetParentList().IsReadOnly() && DeleteConfirmation.IsEmployeeListed(this.GetRoster());
		if (flag)
		{
			SelectionState.SelectNode(this);
			// DoDragDrop blocks until the drag ends. A None result means nothing accepted the
			// drop, so the current selection is closed.
			DragDropEffects effect = base.DoDragDrop(this, DragDropEffects.Move | DragDropEffects.Scroll);
			bool flag2 = effect == DragDropEffects.None;
			if (flag2)
			{
				SelectionState.CloseCurrent();
			}
		}
	}

	private void HandleDrop()
	{
		this.GetParentList().OnItemDropped(this);
	}

	private void HandleDragLeave()
	{
		// Clears the red or green set during drag enter.
		this.BackColor = Color.Transparent;
		this.GetParentList().Collapse();
	}
}
