/*
 * A checked list of the document's time blocks, sorted by primary text, in which the user chooses
 * the selected blocks. The selection starts from the roster view's current blocks, or from all
 * blocks when the view returns null. Each change, from a list item or from the select-all box,
 * publishes the selection as an ItemHolder on the IMessageChannel and updates the count label and
 * the select-all box. The updatingList and updatingSelectAll flags keep code that updates one
 * control from running the other control's handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class ItemSelectionForm : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;

    private CheckedListBox groupsList;
    private Label selectionLabel;
    private CheckBox selectAllCheckBox;

    private Document2 document;

    private List<TimeBlock> selectedBlocks;

    private bool updatingList;
    private bool updatingSelectAll;

    public ItemSelectionForm(Document2 source)
    {
        InitializeComponent();
        HiddenLayout.Place(this);

        document = source;

        TimeBlock[] current = MainForm.GetInstance().GetRosterView().GetSelectedBlocks();

        // The array is copied into a new list, so edits made here leave the roster view's array
        // untouched.
        selectedBlocks = current != null ? new List<TimeBlock>(current) : new List<TimeBlock>(source.GetTimeBlocks());

        RefreshItems();
    }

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemSelectionForm));
        this.groupsList = new System.Windows.Forms.CheckedListBox();
        this.selectionLabel = new System.Windows.Forms.Label();
        this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        this.groupsList.CheckOnClick = true;
        this.groupsList.FormattingEnabled = true;
        resources.ApplyResources(this.groupsList, ResourceStrings.GetString(2000393621));
        this.groupsList.Name = ResourceStrings.GetString(2000393621);
        this.groupsList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(OnGroupItemCheck);
        resources.ApplyResources(this.selectionLabel, ResourceStrings.GetString(2000393608));
        this.selectionLabel.Name = ResourceStrings.GetString(2000393608);
        resources.ApplyResources(this.selectAllCheckBox, ResourceStrings.GetString(2000393659));
        this.selectAllCheckBox.Name = ResourceStrings.GetString(2000393659);
        this.selectAllCheckBox.UseVisualStyleBackColor = true;
        this.selectAllCheckBox.CheckedChanged += new System.EventHandler(OnSelectAllChanged);
        resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.selectAllCheckBox);
        this.Controls.Add(this.selectionLabel);
        this.Controls.Add(this.groupsList);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = ResourceStrings.GetString(2000393646);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    public void RefreshItems()
    {
        // Blocks the document no longer contains are dropped first. For example, if 5 are selected
        // and one has been removed from the document, 4 remain, so the count can never exceed the
        // total.
        List<TimeBlock> missing = selectedBlocks.Where(IsMissing).ToList();

        missing.ForEach(block => selectedBlocks.Remove(block));

        // While the list is rebuilt with check states, the flag keeps OnGroupItemCheck from
        // treating the rebuild as a user change.
        updatingList = true;
        groupsList.Items.Clear();

        TimeBlock[] blocks = document.GetTimeBlocks();

        foreach (TimeBlock block in blocks.OrderBy(GetBlockText))
        {
            groupsList.Items.Add(new SelectableItem<TimeBlock>(block, block.GetPrimaryText()), selectedBlocks.Contains(block));
        }

        updatingList = false;
        selectionLabel.Text = string.Format(ResourceStrings.GetString(2000393669), selectedBlocks.Count, document.GetTimeBlocks().Length);

        updatingSelectAll = true;
        // Select-all shows as checked only when every block is selected: 3 of 4 shows unchecked,
        // and 0 of 0 shows checked.
        selectAllCheckBox.Checked = selectedBlocks.Count == document.GetTimeBlocks().Length;
        updatingSelectAll = false;
    }

    private void OnGroupItemCheck(object sender, ItemCheckEventArgs e)
    {
        if (updatingList)
        {
            return;
        }

        TimeBlock block = (groupsList.Items[e.Index] as SelectableItem<TimeBlock>).GetValue();

        // ItemCheck is raised before the state changes, so the new state is read from NewValue
        // rather than from the list. The Contains checks stop a block from being added twice.
        if (e.NewValue == CheckState.Checked & !selectedBlocks.Contains(block))
        {
            selectedBlocks.Add(block);
        }
        else if (e.NewValue == CheckState.Unchecked & selectedBlocks.Contains(block))
        {
            selectedBlocks.Remove(block);
        }

        IMessageChannel bus = ServiceLocator.GetService().Resolve<IMessageChannel>();
        ItemHolder holder = new ItemHolder();
        holder.SetItems(selectedBlocks.ToArray());
        bus.Dispatch<ItemHolder>(holder);

        selectionLabel.Text = string.Format(ResourceStrings.GetString(2000393669), selectedBlocks.Count, document.GetTimeBlocks().Length);

        updatingSelectAll = true;
        selectAllCheckBox.Checked = selectedBlocks.Count == document.GetTimeBlocks().Length;
        updatingSelectAll = false;
    }

    private void OnSelectAllChanged(object sender, EventArgs e)
    {
        if (updatingSelectAll)
        {
            return;
        }

        // Unchecking clears the selection and checking selects every block; RefreshItems then
        // redraws the list, label and count before the selection is published.
        updatingList = true;

        selectedBlocks.Clear();

        if (selectAllCheckBox.Checked)
        {
            selectedBlocks.AddRange(document.GetTimeBlocks());
        }

        RefreshItems();

        IMessageChannel bus = ServiceLocator.GetService().Resolve<IMessageChannel>();
        ItemHolder holder = new ItemHolder();
        holder.SetItems(selectedBlocks.ToArray());
        bus.Dispatch<ItemHolder>(holder);

        updatingList = false;
    }

    private bool IsMissing(TimeBlock block)
    {
        return !document.GetTimeBlocks().Contains(block);
    }

    private static string GetBlockText(TimeBlock block)
    {
        return block.GetPrimaryText();
    }
}
