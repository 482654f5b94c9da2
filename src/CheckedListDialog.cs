/*
 * Shows a titled checklist of SelectableItem values, with an optional select-all box, inside a
 * ValidatedUserControl. Each item starts checked or unchecked according to its own IsSelected. The
 * OK button is enabled only while at least one item is checked. The constructor calls
 * InitializeComponent first, so the controls exist before items and text are set. Callers read the
 * outcome through GetCheckedValues or GetCheckedItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

//list form used to select things
internal sealed class CheckedListDialog<T0> : ValidatedUserControl
{
    private System.ComponentModel.IContainer components = null;
    private Label titleLabel;
    private CheckedListBox itemsList;
    private CheckBox selectAllCheckBox;

    public CheckedListDialog(SelectableItem<T0>[] items, string title, bool showSelectAll)
    {
        InitializeComponent();
        MinimumSize = new Size(270, 0);
        AddItems(items);
        titleLabel.Text = title;
        MasterFormTitle = title;
        GetHelpButton().Visible = false;
        Button b = GetOkButton();
        // The OK button starts enabled only if some item is already selected; an empty array gives
        // false, so OK stays disabled.
        b.Enabled = items.Any(IsItemSelected);
        selectAllCheckBox.Visible = showSelectAll;
        selectAllCheckBox.Text = FormatMessage("string_topbar_select_all", new string[0]);
    }

    //returns the values of all checked items
    public List<T0> GetCheckedValues()
    {
        List<T0> results = new List<T0>();
        foreach (SelectableItem<T0> item in itemsList.CheckedItems)
        {
            results.Add(item.GetValue());
        }
        return results;
    }
    public List<SelectableItem<T0>> GetCheckedItems()
    {
        List<SelectableItem<T0>> results = new List<SelectableItem<T0>>();
        foreach (SelectableItem<T0> item in itemsList.CheckedItems)
        {
            results.Add(item);
        }
        return results;
    }


    //adds items to the list
    private void AddItems(SelectableItem<T0>[] staff_data)
    {
        foreach (SelectableItem<T0> s in staff_data)
        {
            // The second argument sets the item's initial checked state from IsSelected.
            itemsList.Items.Add(s, s.IsSelected());
        }
    }
    //checks/unchecks all items when "select all" checkbox is clicked
    private void SelectAllCheckedChanged(object sender, EventArgs e)
    {
        for (var index = 0; index < itemsList.Items.Count; index++)
        {
            // SetItemChecked raises ItemCheck for every item, so the OK button state follows the
            // select-all change.
            itemsList.SetItemChecked(index, selectAllCheckBox.Checked);
        }
    }
    //enables the ok button while at least one item stays checked
    private void ItemsListItemCheck(object sender, ItemCheckEventArgs e)
    {
        // ItemCheck fires before CheckedItems is updated, so the count still includes the item
        // being toggled. With two items checked, unchecking one gives Count 2, so OK stays
        // enabled; unchecking the last gives Count 1, so it is disabled.
        GetOkButton().Enabled = e.NewValue == CheckState.Checked || itemsList.CheckedItems.Count > 1;
    }
    //Clean up any resources being used.
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
        titleLabel = new Label();
        itemsList = new CheckedListBox();
        selectAllCheckBox = new CheckBox();
        SuspendLayout();
        titleLabel.AutoSize = true;
        titleLabel.BackColor = Color.Transparent;
        titleLabel.Location = new Point(25, 19);
        titleLabel.Name = "titleLabel";
        titleLabel.Size = new Size(190, 13);
        titleLabel.TabIndex = 10;
        titleLabel.Text = string.Empty;
        itemsList.CheckOnClick = true;
        itemsList.FormattingEnabled = true;
        itemsList.Location = new Point(28, 64);
        itemsList.Name = "itemsList";
        itemsList.Size = new Size(187, 214);
        itemsList.TabIndex = 11;
        itemsList.ItemCheck += new ItemCheckEventHandler(ItemsListItemCheck);
        selectAllCheckBox.AutoSize = true;
        selectAllCheckBox.Location = new Point(31, 41);
        selectAllCheckBox.Name = "selectAllCheckBox";
        selectAllCheckBox.Size = new Size(69, 17);
        selectAllCheckBox.TabIndex = 12;
        selectAllCheckBox.Text = string.Empty;
        selectAllCheckBox.UseVisualStyleBackColor = true;
        selectAllCheckBox.CheckedChanged += new EventHandler(SelectAllCheckedChanged);
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(selectAllCheckBox);
        Controls.Add(itemsList);
        Controls.Add(titleLabel);
        MasterFormTitle = string.Empty;
        Name = "CheckedListDialog";
        Padding = new Padding(0, 0, 15, 0);
        Size = new Size(233, 281);
        ResumeLayout(false);
        PerformLayout();
    }
    private static bool IsItemSelected(SelectableItem<T0> n)
    {
        return n.IsSelected();
    }
}
