using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lists the items of one type of the configuration and deletes them. The owner fills the rows
/// through the loading handler and decides each deletion through the deleting handler; the change
/// it returns runs through the command history. (Version B's twin is ItemListEditor.)
/// </summary>
internal sealed class RecordListControl : UserControl
{
    private ListHandler loading;
    private ActionHandler deleting;
    private EventHandler changed;
    private Type sourceType;
    private OwnerDrawListView listView;
    private Button deleteButton;

    public RecordListControl()
    {
        listView = new OwnerDrawListView();
        listView.Dock = DockStyle.Fill;
        listView.View = View.Details;
        listView.FullRowSelect = true;
        listView.MultiSelect = false;
        listView.HideSelection = false;
        listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        listView.SelectedIndexChanged += (sender, e) => deleteButton.Enabled = listView.SelectedItems.Count > 0;
        // KeyUp, so holding Delete deletes at most one row per release.
        listView.KeyUp += (sender, e) =>
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelected();
            }
        };

        deleteButton = new Button();
        deleteButton.Image = ImageResources.ResourceBitmap31();
        deleteButton.Size = new Size(34, 23);
        deleteButton.Location = new Point(3, 0);
        deleteButton.Enabled = false;
        deleteButton.Click += (sender, e) => DeleteSelected();

        Panel buttonPanel = new Panel();
        buttonPanel.Dock = DockStyle.Right;
        buttonPanel.Width = 40;
        buttonPanel.Controls.Add(deleteButton);

        Controls.Add(listView);
        Controls.Add(buttonPanel);
    }

    public void AddLoadingHandler(ListHandler handler)
    {
        loading += handler;
    }

    public void AddDeletingHandler(ActionHandler handler)
    {
        deleting += handler;
    }

    /// <summary>Raised after a row has been deleted.</summary>
    public void AddChangedHandler(EventHandler handler)
    {
        changed += handler;
    }

    /// <summary>
    /// Replaces the columns and loads the rows at once, so the loading handler must be added
    /// first. The area name becomes the delete button's tool tip.
    /// </summary>
    public void ConfigureColumns(ColumnHeader[] columns, Type type, string areaName, ToolTip tooltip)
    {
        sourceType = type;
        tooltip.SetToolTip(deleteButton, areaName);
        listView.Columns.Clear();
        listView.Columns.AddRange(columns);
        ReloadItems();
    }

    /// <summary>
    /// Asks the loading handler for the rows again. The finally block keeps drawing from staying
    /// suspended if the handler throws.
    /// </summary>
    public void ReloadItems()
    {
        listView.BeginUpdate();
        listView.Items.Clear();
        try
        {
            ListItemsEventArgs e = new ListItemsEventArgs();
            e.SetSourceType(sourceType);
            loading(this, e);
            listView.Items.AddRange(e.GetItems().ToArray());
        }
        finally
        {
            listView.EndUpdate();
        }
        deleteButton.Enabled = listView.SelectedItems.Count > 0;
    }

    /// <summary>
    /// Nothing is deleted when the handler sets dirty or hands back no change.
    /// </summary>
    private void DeleteSelected()
    {
        if (listView.SelectedItems.Count == 0)
        {
            return;
        }
        ViewStateEventArgs e = new ViewStateEventArgs();
        e.SetHost(listView.SelectedItems[0].Tag as TextPair);
        if (deleting != null)
        {
            deleting(this, e);
        }
        if (e.IsDirty() || e.GetBinding() == null)
        {
            return;
        }
        CommandHistory.GetInstance().Execute(e.GetBinding());
        ReloadItems();
        if (changed != null)
        {
            changed(this, EventArgs.Empty);
        }
    }
}
