/*
 * Shows the session's records in a tabbed control, one list per kind of record: six ItemListEditor
 * lists and one ColumnListView. The constructor gives each editor its column headers and the
 * record type it holds. Editors call LoadItems to fill their rows and HandleAction when the user
 * acts on a row. HandleAction picks a handler from the row's runtime type, and that handler either
 * stores a command on the ActionContext or marks it cancelled, often after asking the user. While
 * WorkflowController.GetRunning() is true, only the schedule entry and tier tabs stay visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

[ChoiceItem(Severity.Error, "WIZ0002")]
internal sealed class ItemsTabForm : ValidatingUserControl
{
    private IContainer components;

    private TabPage tabPage4;

    private TabPage tabPage9;

    private ColumnListView columnListView1;

    private TabPage tabPage8;

    private ItemListEditor categoriesControl1;

    private TabPage tabPage6;

    private ItemListEditor accountsControl1;

    private TabPage tabPage5;

    private ItemListEditor categories2Control1;

    private TabPage tabPage2;

    private ItemListEditor tiersControl1;

    private TabPage tabPage10;

    private ItemListEditor scheduleEntriesControl1;

    private TabControl tabControl1;

    private ItemListEditor catalogItemsControl1;

    public ItemsTabForm()
    {
        this.InitializeComponent();
        // The host form's CancelButton is set to the OK button, so pressing Escape clicks OK. The
        // cancel button itself is hidden just below.
        this.GetHostForm().CancelButton = this.GetOkButton();
        this.SetHostText(Strings.Get(607438570));
        this.AutoSize = false;
        Button cancelButton = this.GetCancelButton();
        Button helpButton = this.GetHelpButton();
        // Both locals are false, so the help and cancel buttons are hidden, and the host form's
        // title-bar help button is turned off as well.
        bool visible = false;
        bool _ = false;
        helpButton.Visible = visible;
        cancelButton.Visible = _;
        this.GetHostForm().HelpButton = false;
        this.GetHostForm().WhenLoaded(true);
        // Every editor uses the same two header strings for its first two columns, matching the
        // Changed() and CDate() cells that LoadItems writes. Only the third header differs from
        // one editor to the next.
        ColumnHeader[] hourColumns = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 83 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 77 },
            new ColumnHeader() { Text = Strings.Get(607451151), Width = 89 }
        };
        this.scheduleEntriesControl1.Configure(hourColumns, typeof(ScheduleEntry), Strings.Get(607466289), this.GetToolTipComponent());
        ColumnHeader[] columnHeaderArray = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 97 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 68 },
            new ColumnHeader() { Text = Strings.Get(607495975), Width = 69 }
        };
        this.tiersControl1.Configure(columnHeaderArray, typeof(Tier), Strings.Get(607445773), this.GetToolTipComponent());
        ColumnHeader[] columnHeaderArray1 = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 105 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 75 },
            new ColumnHeader() { Text = Strings.Get(607435037) }
        };
        this.categories2Control1.Configure(columnHeaderArray1, typeof(Category2), Strings.Get(607452293), this.GetToolTipComponent());
        ColumnHeader[] columnHeaderArray2 = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 105 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 75 },
            new ColumnHeader() { Text = Strings.Get(607435017) }
        };
        this.accountsControl1.Configure(columnHeaderArray2, typeof(Account), Strings.Get(607445966), this.GetToolTipComponent());
        // Category and CatalogItem get only two headers, because LoadItems adds no third cell for
        // those types.
        ColumnHeader[] columnHeaderArray3 = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 120 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 75 }
        };
        this.categoriesControl1.Configure(columnHeaderArray3, typeof(Category), Strings.Get(607479121), this.GetToolTipComponent());
        // The column list view reads its records straight from the session. It does not go through
        // LoadItems.
        this.columnListView1.LoadRecords(this.GetSession());
        ColumnHeader[] columnHeaderArray4 = new ColumnHeader[] {
            new ColumnHeader() { Text = Strings.Get(607507077), Width = 105 },
            new ColumnHeader() { Text = Strings.Get(607476019), Width = 75 }
        };
        this.catalogItemsControl1.Configure(columnHeaderArray4, typeof(CatalogItem), Strings.Get(607435071), this.GetToolTipComponent());
        // Whenever the schedule entry list reports a change, the category list reloads its rows.
        this.scheduleEntriesControl1.AddChangedHandler(new EventHandler((object sender, EventArgs e) => this.categoriesControl1.RefreshItems()));
        // With the workflow running, the catalog item, column, category, account and
        // second-category tabs are removed. Only the schedule entry tab (tabPage10) and the tier
        // tab (tabPage2) remain.
        if (WorkflowController.GetRunning())
        {
            this.tabControl1.TabPages.Remove(this.tabPage5);
            this.tabControl1.TabPages.Remove(this.tabPage6);
            this.tabControl1.TabPages.Remove(this.tabPage8);
            this.tabControl1.TabPages.Remove(this.tabPage9);
            this.tabControl1.TabPages.Remove(this.tabPage4);
        }
    }

    /// <summary>
    /// Pending edits in the column list view are committed when the host form closes, so they are
    /// kept.
    /// </summary>
    protected override void OnHostClosing(FormClosingEventArgs a)
    {
        this.columnListView1.CommitEdits();
    }

    /// <summary>
    /// Builds the rows for whichever editor asked for them. The session collection is chosen by the
    /// requested type, and a type that matches none of the six cases ends in an empty list being
    /// passed to SetItems. Each row's cells are Changed() and CDate(), plus a third cell for four
    /// types. For example, an Account whose Status() is true gets Strings.Get(607466387) as its
    /// third cell.
    /// </summary>
    private void LoadItems(object sender, SelectionEventArgs e)
    {
        List<EntryItem> entryItems = new List<EntryItem>();
        List<ListViewItem> listViewItems = new List<ListViewItem>();
        if (e.GetItemType() == typeof(ScheduleEntry))
        {
            entryItems.AddRange(this.GetSession().GetScheduleEntries());
        }
        else if (e.GetItemType() == typeof(Tier))
        {
            entryItems.AddRange(this.GetSession().GetTiers());
        }
        else if (e.GetItemType() == typeof(Category2))
        {
            entryItems.AddRange(this.GetSession().GetCategories2());
        }
        else if (e.GetItemType() == typeof(Account))
        {
            entryItems.AddRange(this.GetSession().GetAccounts());
        }
        else if (e.GetItemType() == typeof(Category))
        {
            entryItems.AddRange(this.GetSession().GetCategories());
        }
        else if (e.GetItemType() == typeof(CatalogItem))
        {
            entryItems.AddRange(this.GetSession().GetCatalogItems());
        }
        foreach (EntryItem entryItem in entryItems)
        {
            List<string> strs = new List<string>();
            string[] strArrays = new string[] { entryItem.Changed(), entryItem.CDate() };
            strs.AddRange(strArrays);
            if (entryItem is ScheduleEntry)
            {
                strs.Add((entryItem as ScheduleEntry).GetTeacher().GetName());
            }
            else if (entryItem is Tier)
            {
                strs.Add((entryItem as Tier).GetRank().ToString());
            }
            else if (entryItem is Category2)
            {
                strs.Add((entryItem as Category2).GetValue().ToString());
            }
            else if (entryItem is Account)
            {
                strs.Add((entryItem as Account).Status() ? Strings.Get(607466387) : Strings.Get(607466395));
            }
            // The record is kept in Tag so that a later action on the row can reach it.
            ListViewItem listViewItem = new ListViewItem(strs.ToArray())
            {
                Tag = entryItem
            };
            listViewItems.Add(listViewItem);
        }
        e.SetItems(listViewItems);
    }

    /// <summary>
    /// Passes the action to one handler chosen by the selected item's runtime type, testing the
    /// types in order. An item of any other type leaves the context untouched.
    /// </summary>
    private void HandleAction(object sender, ActionContext e)
    {
        if (e.GetItem() is ScheduleEntry)
        {
            this.EditScheduleEntry(e);
            return;
        }
        if (e.GetItem() is Tier)
        {
            this.RemoveTier(e);
            return;
        }
        if (e.GetItem() is Category2)
        {
            this.DeleteCategory2(e);
            return;
        }
        if (e.GetItem() is Account)
        {
            this.DetachAccount(e);
            return;
        }
        if (e.GetItem() is Category)
        {
            this.EditCategory(e);
            return;
        }
        if (e.GetItem() is CatalogItem)
        {
            this.QueueCatalogItem(e);
        }
    }

    /// <summary>
    /// Runs up to three checks in sequence, and each one runs only if the earlier ones did not
    /// cancel. First, any references found by the AlertSource service are shown in a dialog, and
    /// Cancel there stops the edit. Next, if any tier lists the entry among its primary or
    /// secondary items, the user must answer Yes to go on. Only when nothing cancelled is an
    /// ArEditor stored as the command.
    /// </summary>
    private void EditScheduleEntry(ActionContext a)
    {
        ScheduleEntry entry = a.GetItem() as ScheduleEntry;
        DataTable references = ServiceLocator.GetService().Resolve<AlertSource>().FindReferences(entry, this.GetSession());
        if (references.Rows.Count > 0)
        {
            using (CommandListDialog dialog = new CommandListDialog(entry, references))
            {
                if (dialog.ShowHostDialog() == DialogResult.Cancel)
                {
                    a.SetCancelled(true);
                }
            }
        }
        if (!a.IsCancelled())
        {
            Tier[] tiers = this.GetSession().GetTiers();
            // Because Any is evaluated first, the confirmation appears only when some tier
            // actually refers to the entry.
            if (tiers.Any(tier => tier.GetSecondaryItems().Contains(entry) || tier.GetPrimaryItems().Contains(entry))
                && MessageDialogs.ConfirmFormatted(Strings.Get(607514574), new string[0]) != DialogResult.Yes)
            {
                a.SetCancelled(true);
            }
        }
        if (!a.IsCancelled())
        {
            a.SetCommand(new ArEditor(entry, this.GetSession()));
        }
    }

    /// <summary>
    /// Builds a RemoveReferencesCommand for the tier, or cancels. The session's default tier is
    /// always refused with a warning.
    /// </summary>
    private void RemoveTier(ActionContext a)
    {
        Tier tier = a.GetItem() as Tier;
        Tier replacement = null;
        if (tier == this.GetSession().GetDefaultTier())
        {
            MessageDialogs.ShowFormattedWarning(Strings.Get(607512197), new string[0]);
            a.SetCancelled(true);
        }
        else
        {
            ScheduleEntry[] entries = this.GetSession().GetScheduleEntries();
            // Asks for confirmation only when some schedule entry lists the tier in its conflicts
            // or slots. Any answer other than Yes cancels.
            if (entries.Any(entry => entry.GetConflicts().Contains(tier) || entry.GetSlots().Contains(tier))
                && MessageDialogs.ConfirmFormatted(Strings.Get(607514588), new string[0]) != DialogResult.Yes)
            {
                a.SetCancelled(true);
            }
            if (!a.IsCancelled())
            {
                CatalogItem2[] items = this.GetSession().GetCatalogItems2();
                // When some CatalogItem2 uses this tier, the dialog's selected tier becomes the
                // replacement. Otherwise the replacement stays null.
                if (items.Any(item => item.GetTier() == tier))
                {
                    using (CommandListDialog dialog = new CommandListDialog(tier))
                    {
                        if (dialog.ShowHostDialog() == DialogResult.Cancel)
                        {
                            a.SetCancelled(true);
                        }
                        else
                        {
                            replacement = dialog.GetSelected();
                        }
                    }
                }
            }
        }
        if (!a.IsCancelled())
        {
            a.SetCommand(new RemoveReferencesCommand(tier, replacement, this.GetSession()));
        }
    }

    /// <summary>
    /// Shows an OK/Cancel question, as the next three handlers also do. OK stores a DeleteOperation
    /// for the item; any other result cancels the action.
    /// </summary>
    private void DeleteCategory2(ActionContext a)
    {
        if (MessageDialogs.ShowQuestion(Strings.Get(607514544), MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK)
        {
            a.SetCommand(new DeleteOperation(a.GetItem() as Category2, this.GetSession()));
            return;
        }
        a.SetCancelled(true);
    }

    /// <summary>
    /// OK stores a DetachCommand for the account; any other answer cancels.
    /// </summary>
    private void DetachAccount(ActionContext a)
    {
        if (MessageDialogs.ShowQuestion(Strings.Get(607514530), MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK)
        {
            a.SetCommand(new DetachCommand(a.GetItem() as Account, this.GetSession()));
            return;
        }
        a.SetCancelled(true);
    }

    /// <summary>
    /// OK stores an ItEditor for the category; any other answer cancels.
    /// </summary>
    private void EditCategory(ActionContext a)
    {
        if (MessageDialogs.ShowQuestion(Strings.Get(607514616), MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK)
        {
            a.SetCommand(new ItEditor(a.GetItem() as Category, this.GetSession()));
            return;
        }
        a.SetCancelled(true);
    }

    /// <summary>
    /// OK stores a RosterTaskQueue for the catalog item; any other answer cancels.
    /// </summary>
    private void QueueCatalogItem(ActionContext a)
    {
        if (MessageDialogs.ShowQuestion(Strings.Get(607514602), MessageBoxButtons.OKCancel, new string[0]) == DialogResult.OK)
        {
            a.SetCommand(new RosterTaskQueue(a.GetItem() as CatalogItem, this.GetSession()));
            return;
        }
        a.SetCancelled(true);
    }

    /// <summary>
    /// The components container is disposed only on an explicit Dispose call, not from a finalizer,
    /// and only if it was created.
    /// </summary>
    protected override void Dispose(bool isDisposing)
    {
        if (isDisposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(isDisposing);
    }

    /// <summary>
    /// Places each list in its own tab page and subscribes every ItemListEditor to both
    /// HandleAction and LoadItems. Pages are added to the tab control with the schedule entries
    /// first, so that tab is the one selected at start. Layout is suspended until every control has
    /// been configured.
    /// </summary>
    private void InitializeComponent()
    {
        this.tabPage4 = new TabPage();
        this.catalogItemsControl1 = new ItemListEditor();
        this.tabPage9 = new TabPage();
        this.columnListView1 = new ColumnListView();
        this.tabPage8 = new TabPage();
        this.categoriesControl1 = new ItemListEditor();
        this.tabPage6 = new TabPage();
        this.accountsControl1 = new ItemListEditor();
        this.tabPage5 = new TabPage();
        this.categories2Control1 = new ItemListEditor();
        this.tabPage2 = new TabPage();
        this.tiersControl1 = new ItemListEditor();
        this.tabPage10 = new TabPage();
        this.scheduleEntriesControl1 = new ItemListEditor();
        this.tabControl1 = new TabControl();
        this.tabPage4.SuspendLayout();
        this.tabPage9.SuspendLayout();
        this.tabPage8.SuspendLayout();
        this.tabPage6.SuspendLayout();
        this.tabPage5.SuspendLayout();
        this.tabPage2.SuspendLayout();
        this.tabPage10.SuspendLayout();
        this.tabControl1.SuspendLayout();
        this.SuspendLayout();
        this.tabPage4.Controls.Add(this.catalogItemsControl1);
        this.tabPage4.Location = new System.Drawing.Point(4, 22);
        this.tabPage4.Name = Strings.Get(607446641);
        this.tabPage4.Padding = new Padding(3);
        this.tabPage4.Size = new System.Drawing.Size(417, 278);
        this.tabPage4.TabIndex = 6;
        this.tabPage4.Text = Strings.Get(607446626);
        this.tabPage4.UseVisualStyleBackColor = true;
        this.catalogItemsControl1.AutoSize = true;
        this.catalogItemsControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.catalogItemsControl1.BackColor = System.Drawing.Color.Transparent;
        this.catalogItemsControl1.SetStatus(Strings.Get(607435054));
        this.catalogItemsControl1.SetTitle(Strings.Get(607446626));
        this.catalogItemsControl1.Location = new System.Drawing.Point(0, 0);
        this.catalogItemsControl1.Name = Strings.Get(607435130);
        this.catalogItemsControl1.Size = new System.Drawing.Size(332, 248);
        this.catalogItemsControl1.TabIndex = 0;
        this.catalogItemsControl1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.catalogItemsControl1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabPage9.Controls.Add(this.columnListView1);
        this.tabPage9.Location = new System.Drawing.Point(4, 22);
        this.tabPage9.Name = Strings.Get(607435106);
        this.tabPage9.Padding = new Padding(3);
        this.tabPage9.Size = new System.Drawing.Size(417, 278);
        this.tabPage9.TabIndex = 4;
        this.tabPage9.Text = Strings.Get(607435159);
        this.tabPage9.UseVisualStyleBackColor = true;
        this.columnListView1.AutoSize = true;
        this.columnListView1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.columnListView1.Location = new System.Drawing.Point(2, 7);
        this.columnListView1.Name = Strings.Get(607435140);
        this.columnListView1.Size = new System.Drawing.Size(269, 241);
        this.columnListView1.TabIndex = 0;
        this.tabPage8.Controls.Add(this.categoriesControl1);
        this.tabPage8.Location = new System.Drawing.Point(4, 22);
        this.tabPage8.Name = Strings.Get(607435225);
        this.tabPage8.Padding = new Padding(3);
        this.tabPage8.Size = new System.Drawing.Size(417, 278);
        this.tabPage8.TabIndex = 3;
        this.tabPage8.Text = Strings.Get(607435215);
        this.tabPage8.UseVisualStyleBackColor = true;
        this.categoriesControl1.AutoSize = true;
        this.categoriesControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.categoriesControl1.BackColor = System.Drawing.Color.Transparent;
        this.categoriesControl1.SetStatus(Strings.Get(607435263));
        this.categoriesControl1.SetTitle(Strings.Get(607435215));
        this.categoriesControl1.Location = new System.Drawing.Point(0, 0);
        this.categoriesControl1.Name = Strings.Get(607434760);
        this.categoriesControl1.Size = new System.Drawing.Size(332, 248);
        this.categoriesControl1.TabIndex = 27;
        this.categoriesControl1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.categoriesControl1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabPage6.Controls.Add(this.accountsControl1);
        this.tabPage6.Location = new System.Drawing.Point(4, 22);
        this.tabPage6.Name = Strings.Get(607434805);
        this.tabPage6.Padding = new Padding(3);
        this.tabPage6.Size = new System.Drawing.Size(417, 278);
        this.tabPage6.TabIndex = 2;
        this.tabPage6.Text = Strings.Get(607446597);
        this.tabPage6.UseVisualStyleBackColor = true;
        this.accountsControl1.AutoSize = true;
        this.accountsControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.accountsControl1.BackColor = System.Drawing.Color.Transparent;
        this.accountsControl1.SetStatus(Strings.Get(607434842));
        this.accountsControl1.SetTitle(Strings.Get(607434857));
        this.accountsControl1.Location = new System.Drawing.Point(0, 0);
        this.accountsControl1.Name = Strings.Get(607434911);
        this.accountsControl1.Size = new System.Drawing.Size(332, 248);
        this.accountsControl1.TabIndex = 26;
        this.accountsControl1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.accountsControl1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabPage5.Controls.Add(this.categories2Control1);
        this.tabPage5.Location = new System.Drawing.Point(4, 22);
        this.tabPage5.Name = Strings.Get(607434939);
        this.tabPage5.Padding = new Padding(3);
        this.tabPage5.Size = new System.Drawing.Size(417, 278);
        this.tabPage5.TabIndex = 1;
        this.tabPage5.Text = Strings.Get(607479043);
        this.tabPage5.UseVisualStyleBackColor = true;
        this.categories2Control1.AutoSize = true;
        this.categories2Control1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.categories2Control1.BackColor = System.Drawing.Color.Transparent;
        this.categories2Control1.SetStatus(Strings.Get(607434926));
        this.categories2Control1.SetTitle(Strings.Get(607434995));
        this.categories2Control1.Location = new System.Drawing.Point(0, 0);
        this.categories2Control1.Name = Strings.Get(607434983);
        this.categories2Control1.Size = new System.Drawing.Size(332, 248);
        this.categories2Control1.TabIndex = 21;
        this.categories2Control1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.categories2Control1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabPage2.Controls.Add(this.tiersControl1);
        this.tabPage2.Location = new System.Drawing.Point(4, 22);
        this.tabPage2.Name = Strings.Get(607435521);
        this.tabPage2.Padding = new Padding(3);
        this.tabPage2.Size = new System.Drawing.Size(417, 278);
        this.tabPage2.TabIndex = 5;
        this.tabPage2.Text = Strings.Get(607435567);
        this.tabPage2.UseVisualStyleBackColor = true;
        this.tiersControl1.AutoSize = true;
        this.tiersControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.tiersControl1.BackColor = System.Drawing.Color.Transparent;
        this.tiersControl1.SetStatus(string.Empty);
        this.tiersControl1.SetTitle(Strings.Get(607435567));
        this.tiersControl1.Location = new System.Drawing.Point(0, 0);
        this.tiersControl1.Name = Strings.Get(607435606);
        this.tiersControl1.Size = new System.Drawing.Size(332, 248);
        this.tiersControl1.TabIndex = 18;
        this.tiersControl1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.tiersControl1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabPage10.Controls.Add(this.scheduleEntriesControl1);
        this.tabPage10.Location = new System.Drawing.Point(4, 22);
        this.tabPage10.Name = Strings.Get(607435627);
        this.tabPage10.Padding = new Padding(3);
        this.tabPage10.Size = new System.Drawing.Size(427, 278);
        this.tabPage10.TabIndex = 0;
        this.tabPage10.Text = Strings.Get(607435672);
        this.tabPage10.UseVisualStyleBackColor = true;
        this.scheduleEntriesControl1.AutoSize = true;
        this.scheduleEntriesControl1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.scheduleEntriesControl1.BackColor = System.Drawing.Color.Transparent;
        this.scheduleEntriesControl1.SetStatus(Strings.Get(607435662));
        this.scheduleEntriesControl1.SetTitle(Strings.Get(607435741));
        this.scheduleEntriesControl1.Location = new System.Drawing.Point(0, 0);
        this.scheduleEntriesControl1.Name = Strings.Get(607435715);
        this.scheduleEntriesControl1.Size = new System.Drawing.Size(332, 248);
        this.scheduleEntriesControl1.TabIndex = 16;
        this.scheduleEntriesControl1.AddActionHandler(new ActionHandler(this.HandleAction));
        this.scheduleEntriesControl1.AddLoadHandler(new ItemsLoader(this.LoadItems));
        this.tabControl1.Controls.Add(this.tabPage10);
        this.tabControl1.Controls.Add(this.tabPage2);
        this.tabControl1.Controls.Add(this.tabPage5);
        this.tabControl1.Controls.Add(this.tabPage6);
        this.tabControl1.Controls.Add(this.tabPage8);
        this.tabControl1.Controls.Add(this.tabPage9);
        this.tabControl1.Controls.Add(this.tabPage4);
        this.tabControl1.Dock = DockStyle.Top;
        this.tabControl1.Location = new System.Drawing.Point(0, 0);
        this.tabControl1.Name = Strings.Get(607435759);
        this.tabControl1.SelectedIndex = 0;
        this.tabControl1.Size = new System.Drawing.Size(435, 304);
        this.tabControl1.TabIndex = 0;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(this.tabControl1);
        this.MinimumSize = new System.Drawing.Size(450, 0);
        base.Name = Strings.Get(607435281);
        base.Padding = new Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(450, 304);
        this.tabPage4.ResumeLayout(false);
        this.tabPage4.PerformLayout();
        this.tabPage9.ResumeLayout(false);
        this.tabPage9.PerformLayout();
        this.tabPage8.ResumeLayout(false);
        this.tabPage8.PerformLayout();
        this.tabPage6.ResumeLayout(false);
        this.tabPage6.PerformLayout();
        this.tabPage5.ResumeLayout(false);
        this.tabPage5.PerformLayout();
        this.tabPage2.ResumeLayout(false);
        this.tabPage2.PerformLayout();
        this.tabPage10.ResumeLayout(false);
        this.tabPage10.PerformLayout();
        this.tabControl1.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
