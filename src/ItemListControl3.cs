/*
 * Lists the staff entries of a folder in an owner-drawn details view, and turns menu, click,
 * double-click and drag actions on the selected row into edit, delete, lock, catalog and add
 * commands. LoadItems fills the rows in the order kept in sortColumn and stores each StaffRoster
 * in its row's Tag. The menu handlers, the lock-cell painter and the comparer all read the entry
 * back from that Tag. A link label covers the list while the selected catalog entry has no
 * bookmarks, and selection changes update the preview window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemListControl3 : UserControl
{
    System.ComponentModel.IContainer components;
    ColumnHeader nameColumn;
    ColumnHeader availabilityColumn;
    ColumnHeader numberColumn;
    ContextMenuStrip contextMenu;
    ToolStripMenuItem scheduleMenuItem;
    ToolStripMenuItem detailsMenuItem;
    ToolStripSeparator separator1;
    ToolStripMenuItem addToMenuItem;
    ToolStripMenuItem catalogMenuItem;
    ToolStripSeparator separator2;
    ToolStripMenuItem deleteMenuItem;
    OwnerDrawListView listView;
    ToolStripMenuItem lockMenuItem;
    ColumnHeader lockColumn;
    LinkLabel emptyLink;
    SortColumn sortColumn;
    public ItemListControl3()
    {
        this.InitializeComponent();
        this.SetSortColumn(SortColumn.Name);
        // Image order matters: rows use index 0 or 1, and index 2 is both the lock column's header
        // icon and the icon painted for locked rows.
        ImageList imageList = new ImageList();
        imageList.Images.Add(Resources2.LoadBitmap64());
        imageList.Images.Add(Resources2.LoadBitmap67());
        imageList.Images.Add(Resources2.LoadBitmap01());
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        this.listView.SmallImageList = imageList;
        // Header icons are drawn from the list kept by SetSmallImages, not from SmallImageList, so
        // both are set.
        this.listView.SetSmallImages(imageList);
        this.listView.Columns[3].ImageIndex = 2;
        this.listView.Columns[3].Text = string.Empty;
        // Replaces the GradientHeader | Flat flags set in InitializeComponent and switches on
        // CustomItems.
        this.listView.SetDrawFlags(ListViewStyle.GradientHeader | ListViewStyle.CustomItems);
        this.listView.DrawSubItem += new DrawListViewSubItemEventHandler(this.OnDrawSubItem);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the menu and wires the list events. Opening cancels the menu unless the cursor is
    /// over a row and a row is selected, then switches the lock item's text and icon by the entry's
    /// lock state. The add-to submenu is rebuilt on each opening from the document's active links.
    /// Clicking a link adds the selected entry to each selected list whose frt().har() text matches
    /// and whose folder-drop message is empty, and gathers the commands in one ChangeLog. A column
    /// click other than on the lock column flips the sort, starting with descending. A drag that
    /// ends with no effect closes the current selection.
    /// </summary>
    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.contextMenu = new ContextMenuStrip(this.components);
        this.scheduleMenuItem = new ToolStripMenuItem();
        this.detailsMenuItem = new ToolStripMenuItem();
        this.separator1 = new ToolStripSeparator();
        this.lockMenuItem = new ToolStripMenuItem();
        this.addToMenuItem = new ToolStripMenuItem();
        this.catalogMenuItem = new ToolStripMenuItem();
        this.separator2 = new ToolStripSeparator();
        this.deleteMenuItem = new ToolStripMenuItem();
        this.listView = new OwnerDrawListView();
        this.nameColumn = new ColumnHeader();
        this.availabilityColumn = new ColumnHeader();
        this.numberColumn = new ColumnHeader();
        this.lockColumn = new ColumnHeader();
        this.emptyLink = new LinkLabel();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();

        this.contextMenu.Items.AddRange(new ToolStripItem[] { 
            this.scheduleMenuItem,
            this.detailsMenuItem,
            this.separator1,
            this.lockMenuItem,
            this.addToMenuItem,
            this.catalogMenuItem,
            this.separator2,
            this.deleteMenuItem});
        this.contextMenu.Name = Strings.atg(607477353);
        this.contextMenu.Size = new Size(276, 170);
        this.contextMenu.Opening += (object sender, System.ComponentModel.CancelEventArgs e) =>
        {
            Point clientPoint = this.listView.PointToClient(Cursor.Position);
            if (this.listView.GetItemAt(clientPoint.X, clientPoint.Y) == null || this.GetSelectedEmployee() == null)
            {
                e.Cancel = true;
                return;
            }
            StaffRoster employee = this.GetSelectedEmployee();
            if (!employee.GetIsLocked())
            {
                this.lockMenuItem.Text = Strings.atg(607518424);
                this.lockMenuItem.Image = Resources2.LoadBitmap01();
                return;
            }
            this.lockMenuItem.Text = Strings.atg(607518381);
            this.lockMenuItem.Image = Resources2.LoadBitmap48();
        };
        this.scheduleMenuItem.Image = Resources2.LoadBitmap09();
        this.scheduleMenuItem.Name = Strings.atg(607469514);
        this.scheduleMenuItem.Size = new Size(275, 22);
        this.scheduleMenuItem.Text = Strings.atg(607469493);
        this.scheduleMenuItem.Click += (object sender, EventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
                DeleteConfirmation.EditEmployeeWith(employee, ItemAction2.Schedule);
        };
        this.detailsMenuItem.Image = Resources2.LoadBitmap19();
        this.detailsMenuItem.Name = Strings.atg(607469561);
        this.detailsMenuItem.Size = new Size(275, 22);
        this.detailsMenuItem.Text = Strings.atg(607469443);
        this.detailsMenuItem.Click += (object sender, EventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
                DeleteConfirmation.EditEmployeeWith(employee, ItemAction2.Details);
        };

        this.separator1.Name = Strings.atg(607469539);
        this.separator1.Size = new Size(272, 6);

        this.lockMenuItem.Name = Strings.atg(607469065);
        this.lockMenuItem.Size = new Size(275, 22);
        this.lockMenuItem.Text = Strings.atg(607518424);
        this.lockMenuItem.Click += this.OnLockMenuItemClick;

        this.addToMenuItem.Image = Resources2.LoadBitmap68();
        this.addToMenuItem.Name = Strings.atg(607469114);
        this.addToMenuItem.Size = new Size(275, 22);
        this.addToMenuItem.Text = Strings.atg(607469101);
        this.addToMenuItem.DropDownOpening += (object sender, EventArgs e) =>
        {
            this.addToMenuItem.DropDownItems.Clear();
            ToolStripMenuItem tsmi;
            foreach (ScheduleEntry entry in MainForm.GetCurrentDocument().GetActiveLinks())
            {
                tsmi = new ToolStripMenuItem(entry.har());
                tsmi.Click += (object itemSender, EventArgs itemArgs) =>
                {
                    ToolStripMenuItem clickedItem = itemSender as ToolStripMenuItem;
                    if (this.listView.SelectedItems.Count > 0)
                    {
                        StaffRoster employee = (StaffRoster)this.listView.SelectedItems[0].Tag;
                        List<ItemListControl> lists = MainForm.GetInstance().GetDocumentSelection().fja();
                        ChangeLog changeLog = new ChangeLog(string.Format(Strings.atg(607465791), employee.GetEmployeeName(), clickedItem.Text));
                        foreach (ItemListControl list in lists)
                        {
                            SelectionState.SelectListItem(this.listView.SelectedItems[0]);
                            if (list.GetItemList().frt().har() == clickedItem.Text && SelectionState.GetFolderDropMessage(list) == string.Empty)
                            {
                                AddItemCommand addCommand = list.TryAddItem(true);
                                if (addCommand != null)
                                    changeLog.__n883fa5789d885744a928712a(addCommand);
                            }
                        }
                        if (changeLog.__nae09e5fb324c04149f940990() > 0)
                            CommandHistory.GetInstance().ExecuteCommand(changeLog);
                    }
                };
                this.addToMenuItem.DropDownItems.Add(tsmi);
            }
        };

        this.catalogMenuItem.Name = Strings.atg(607469142);
        this.catalogMenuItem.Size = new Size(275, 22);
        this.catalogMenuItem.Text = Strings.atg(607469183);
        this.catalogMenuItem.Click += (object sender, EventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
            {
                CatalogListItem catalogItem = new CatalogListItem(employee);
                CommandHistory.GetInstance().ExecuteCommand(catalogItem);
            }
        };

        this.separator2.Name = Strings.atg(607469154);
        this.separator2.Size = new Size(272, 6);

        this.deleteMenuItem.Image = Resources2.LoadBitmap66();
        this.deleteMenuItem.Name = Strings.atg(607469192);
        this.deleteMenuItem.ShortcutKeys = Keys.Delete;
        this.deleteMenuItem.Size = new Size(275, 22);
        this.deleteMenuItem.Text = Strings.atg(607469232);
        this.deleteMenuItem.Click += (object sender, EventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
                DeleteConfirmation.ConfirmDeleteEmployee(employee);
        };

        this.listView.SetAutoSizeSuppressed(false);
        this.listView.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.availabilityColumn, this.numberColumn, this.lockColumn });
        this.listView.ContextMenuStrip = this.contextMenu;
        this.listView.Cursor = Cursors.Default;
        this.listView.Dock = DockStyle.Fill;
        this.listView.SetDrawFlags(ListViewStyle.GradientHeader | ListViewStyle.Flat);
        this.listView.FullRowSelect = true;
        this.listView.SetSmallImages(null);
        this.listView.Location = new Point(0, 0);
        this.listView.MultiSelect = false;
        this.listView.Name = Strings.atg(607476504);
        this.listView.OwnerDraw = true;
        this.listView.Size = new Size(179, 150);
        this.listView.TabIndex = 0;
        this.listView.UseCompatibleStateImageBehavior = false;
        this.listView.View = View.Details;
        this.listView.ColumnClick += new ColumnClickEventHandler((object sender, ColumnClickEventArgs e) =>
        {
            if (e.Column == 3)
                return;
            this.SetSortColumn(SortColumn.Name);
            if (e.Column == 1)
            {
                this.SetSortColumn(SortColumn.Availability);
            }
            else if (e.Column == 2)
            {
                this.SetSortColumn(SortColumn.Number);
            }
            bool acOrder = false;
            if (this.listView.Sorting == SortOrder.Ascending || this.listView.Sorting == SortOrder.None)
            {
                this.listView.Sorting = SortOrder.Descending;
                acOrder = false;
            }
            else
            {
                this.listView.Sorting = SortOrder.Ascending;
                acOrder = true;
            }
            this.listView.ListViewItemSorter = new ItemColumnComparer(e.Column, acOrder);
        });
        this.listView.ItemDrag += new ItemDragEventHandler((object sender, ItemDragEventArgs e) =>
        {
            PreviewManager.HidePreview();
            SelectionState.SelectListItem(this.listView.SelectedItems[0]);
            DragDropEffects dde = this.DoDragDrop((ListViewItem)e.Item, DragDropEffects.All);
            if (dde == DragDropEffects.None)
                SelectionState.CloseCurrent();
        });
        this.listView.SelectedIndexChanged += new EventHandler((object sender, EventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
            {
                ItemListOps.SetSelectedProject(employee);
                PreviewManager.ShowPreview(employee);
            }
        });
        this.listView.MouseClick += new MouseEventHandler((object sender, MouseEventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
                PreviewManager.ShowPreview(employee);
        });
        this.listView.MouseDoubleClick += new MouseEventHandler((object sender, MouseEventArgs e) =>
        {
            StaffRoster employee = this.GetSelectedEmployee();
            if (employee != null)
                DeleteConfirmation.EditEmployeeWith(employee, ItemAction2.Open);
        });

        this.nameColumn.Text = Strings.atg(607507077);
        this.nameColumn.Width = 68;
        this.availabilityColumn.Text = Strings.atg(607505397);
        this.availabilityColumn.Width = 54;
        this.numberColumn.Text = Strings.atg(607469268);
        this.numberColumn.Width = 40;
        this.lockColumn.Text = Strings.atg(607469248);
        this.lockColumn.Width = 15;
        this.emptyLink.BackColor = this.listView.BackColor;
        this.emptyLink.Image = Resources2.LoadBitmap65();
        this.emptyLink.ImageAlign = ContentAlignment.MiddleRight;
        this.emptyLink.Location = new Point(0, 0);
        this.emptyLink.Name = Strings.atg(607469298);
        this.emptyLink.Size = new Size(90, 20);
        this.emptyLink.TabIndex = 0;
        this.emptyLink.TabStop = true;
        this.emptyLink.Text = Strings.atg(607469285);
        this.emptyLink.TextAlign = ContentAlignment.MiddleLeft;
        this.emptyLink.MouseClick += this.OnEmptyLinkMouseClick;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.listView);
        this.Name = Strings.atg(607465738);
        this.Size = new Size(179, 150);
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    SortColumn GetSortColumn()
    {
        return this.sortColumn;
    }

    void SetSortColumn(SortColumn value)
    {
        this.sortColumn = value;
    }

    EntityCatalog GetCatalog()
    {
        return MainForm.GetCurrentDocument();
    }

    /// <summary>
    /// Rebuilds every row between BeginUpdate and EndUpdate, so the list repaints once. A null
    /// folder leaves the list empty and removes the link.
    /// </summary>
    public void LoadItems(Folder folder)
    {
        this.listView.BeginUpdate();
        this.listView.Items.Clear();
        if (folder == null)
        {
            this.listView.EndUpdate();
            this.HideEmptyLink();
        }
        else
        {
            string lookupName;
            string numberText;
            SortColumn currentSort = this.GetSortColumn();
            switch (currentSort)
            {
                case SortColumn.Name:
                    folder.SortBookmarks(new Comparison<StaffRoster>(EntryComparers.ifb));
                    break;
                case SortColumn.Number:
                    folder.SortBookmarks(new Comparison<StaffRoster>(EntryComparers.ifd));
                    break;
                case SortColumn.Availability:
                    folder.SortBookmarks(new Comparison<StaffRoster>(EntryComparers.ifc));
                    break;
            }
            string[] columns;
            foreach (StaffRoster employee in folder.Bookmarks())
            {
                lookupName = this.GetCatalog().GetContext().byl()[employee.GetEmployee().ghw()];
                // A non-empty lookup name is appended after the number and a separator string;
                // with none, the column shows the number alone.
                numberText = (!string.IsNullOrEmpty(lookupName) ? (employee.GetEmployee().ghw() + Strings.atg(607480158) + lookupName) : employee.GetEmployee().ghw().ToString());
                columns = new string[] { employee.GetEmployeeName(), employee.GetAvailability().hat(), numberText, string.Empty };
                ListViewItem item = new ListViewItem(columns, employee.GetEmployee().ghs() ? 0 : 1);
                item.ForeColor = employee.GetAvailability().cqh();
                item.Tag = employee;
                this.listView.Items.Add(item);
            }
            if (this.listView.Items.Count > 0)
                this.HideEmptyLink();
            else
                this.ShowEmptyLink();
            this.listView.EndUpdate();
        }
    }

    public void ClearItems()
    {
        this.listView.Items.Clear();
        this.ShowEmptyLink();
    }

    /// <summary>
    /// Opens a LoadingScope dialog for the selected entry and, after it closes, removes the link if
    /// the entry now has bookmarks. Without a selected entry the link is simply removed.
    /// </summary>
    private void OnEmptyLinkMouseClick(object sender, MouseEventArgs e)
    {
        if (this.GetCatalog().GetSelectedEntry() != null)
        {
            using (LoadingScope dialog = new LoadingScope(true))
            {
                dialog.ShowHostDialog();
                if (this.GetCatalog().GetSelectedEntry().Bookmarks().Length > 0)
                    this.HideEmptyLink();
            }
        }
        else
        {
            this.HideEmptyLink();
        }
    }

    void ShowEmptyLink()
    {
        // The link is added at (5, 25) above the list only for a selected entry with zero
        // bookmarks; any other state removes it.
        if (this.GetCatalog() != null && this.GetCatalog().GetSelectedEntry() != null && this.GetCatalog().GetSelectedEntry().Bookmarks().Length == 0)
        {
            this.Controls.Add(this.emptyLink);
            this.emptyLink.Location = new Point(5, 25);
            this.emptyLink.BringToFront();
        }
        else
        {
            this.HideEmptyLink();
        }
    }

    void HideEmptyLink()
    {
        this.Controls.Remove(this.emptyLink);
    }

    /// <summary>
    /// Null when nothing is selected or the row's Tag isn't a StaffRoster; MultiSelect is off, so
    /// the first selected row is the only one.
    /// </summary>
    StaffRoster GetSelectedEmployee()
    {
        StaffRoster employee = null;
        if (this.listView.SelectedIndices.Count > 0)
        {
            employee = (this.listView.SelectedItems[0].Tag as StaffRoster);
        }
        return employee;
    }

    void OnDrawSubItem(object sender, DrawListViewSubItemEventArgs e)
    {
        StaffRoster tag;
        // Only the lock cell of a locked entry is drawn by hand: background, highlight when
        // selected, then image 2 inset 3 pixels. Every other cell uses default drawing.
        if (e.ColumnIndex == 3)
        {
            tag = (e.Item.Tag as StaffRoster);
            if (tag != null && tag.GetIsLocked())
            {
                Image assessment = this.listView.SmallImageList.Images[2];
                e.DrawDefault = false;
                e.DrawBackground();
                if ((e.ItemState & ListViewItemStates.Selected) != 0)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                e.Graphics.DrawImage(assessment, e.SubItem.Bounds.Location.X + 3, e.SubItem.Bounds.Location.Y);
                return;
            }
        }
        e.DrawDefault = true;
    }

    void OnLockMenuItemClick(object sender, EventArgs e)
    {
        StaffRoster tag = this.GetSelectedEmployee();
        if (tag != null)
        {
            ItemStateCommand evtEmployee = new ItemStateCommand(tag, !tag.GetIsLocked());
            CommandHistory.GetInstance().ExecuteCommand(evtEmployee);
        }
    }

    sealed class ItemColumnComparer : System.Collections.IComparer
    {
        int column;
        bool ascending;
        public ItemColumnComparer(int column, bool ascending)
        {
            this.column = column;
            this.ascending = ascending;
        }

        /// <summary>
        /// Column 0 compares names, column 2 compares ghw() values, column 1 puts the greater
        /// availability first, and any other column compares equal. Descending negates the result:
        /// "Ann" against "Bob" gives -1 ascending and 1 descending, so Bob comes first.
        /// </summary>
        public int Compare(object x, object y)
        {
            StaffRoster employee = (x as ListViewItem).Tag as StaffRoster;
            StaffRoster other = (y as ListViewItem).Tag as StaffRoster;
            int num = 0;
            if (column == 0)
            {
                num = employee.GetEmployeeName().CompareTo(other.GetEmployeeName());
            }
            else if (column == 1)
            {
                num = (employee.GetAvailability() > other.GetAvailability() ? -1 : 1);
            }
            else if (column == 2)
            {
                num = employee.GetEmployee().ghw().CompareTo(other.GetEmployee().ghw());
            }
            if (!this.ascending)
                return num * -1;
            return num;
        }
    }
}
