/*
 * A host dialog that lists ComboItem entries in a CheckedListBox, each pre-checked from IsChecked.
 * An optional select-all box checks or unchecks every entry. OK is enabled only while at least one
 * entry is checked. The initial state comes from the items passed in, and the ItemCheck handler
 * keeps it current. Callers read the result as checked values or checked entries.
 */
namespace SOLMERENRoster
{
    using SOLMERENRoster.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    internal sealed class SelectionDialog<T0> : ValidatingUserControl
    {
        private System.ComponentModel.IContainer components;
        private Label promptLabel;
        private CheckedListBox itemsListBox;
        private CheckBox selectAllCheckBox;

        public SelectionDialog(ComboItem<T0>[] items, string prompt, bool showSelectAll)
        {
            this.InitializeComponent();
            this.AddItems(items);
            this.promptLabel.Text = prompt;
            base.SetHostText(prompt);
            base.GetHelpButton().Visible = false;
            Button okButton = base.GetOkButton();
            // Sets the starting OK state, because ItemCheck does not fire for items added already
            // checked.
            okButton.Enabled = Enumerable.Any<ComboItem<T0>>(items, item => item.IsChecked());
            this.selectAllCheckBox.Visible = showSelectAll;
        }

        public List<T0> GetCheckedValues()
        {
            List<T0> list = new List<T0>();
            // The list only ever receives ComboItem<T0> objects through AddItems, so the as cast
            // yields the item.
            foreach (object item in this.itemsListBox.CheckedItems)
            {
                list.Add((item as ComboItem<T0>).GetValue());
            }
            return list;
        }

        public List<ComboItem<T0>> GetCheckedEntries()
        {
            List<ComboItem<T0>> list = new List<ComboItem<T0>>();
            foreach (object item in this.itemsListBox.CheckedItems)
            {
                list.Add(item as ComboItem<T0>);
            }
            return list;
        }

        private void AddItems(ComboItem<T0>[] items)
        {
            foreach (ComboItem<T0> item in items)
            {
                this.itemsListBox.Items.Add(item, item.IsChecked());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ItemCheck fires before CheckedItems updates. OK therefore stays enabled when the item
        /// becomes checked or when more than one was checked before. For example, unchecking one of
        /// two leaves Count at 2 and OK enabled, while unchecking the only one leaves Count at 1
        /// and disables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.itemsListBox = new CheckedListBox();
            this.selectAllCheckBox = new CheckBox();
            base.SuspendLayout();
            this.promptLabel.AutoSize = true;
            this.promptLabel.BackColor = Color.Transparent;
            this.promptLabel.Location = new Point(0x19, 0x13);
            this.promptLabel.Name = Strings.Get(607467708);
            this.promptLabel.Size = new Size(190, 13);
            this.promptLabel.TabIndex = 10;
            this.promptLabel.Text = Strings.Get(607452523);
            this.itemsListBox.CheckOnClick = true;
            this.itemsListBox.FormattingEnabled = true;
            this.itemsListBox.Location = new Point(28, 0x40);
            this.itemsListBox.Name = Strings.Get(607440578);
            this.itemsListBox.Size = new Size(0xbb, 0xd6);
            this.itemsListBox.TabIndex = 11;
            this.itemsListBox.ItemCheck += delegate (object sender, ItemCheckEventArgs e) {
                this.GetOkButton().Enabled = (e.NewValue == CheckState.Checked) || (this.itemsListBox.CheckedItems.Count > 1);
            };
            this.selectAllCheckBox.AutoSize = true;
            this.selectAllCheckBox.Location = new Point(0x1f, 0x29);
            this.selectAllCheckBox.Name = Strings.Get(607440625);
            this.selectAllCheckBox.Size = new Size(70, 0x11);
            this.selectAllCheckBox.TabIndex = 12;
            this.selectAllCheckBox.Text = Strings.Get(607440614);
            this.selectAllCheckBox.UseVisualStyleBackColor = true;
            this.selectAllCheckBox.CheckedChanged += delegate (object sender, EventArgs e) {
                for (int i = 0; i < this.itemsListBox.Items.Count; i++)
                {
                    this.itemsListBox.SetItemChecked(i, this.selectAllCheckBox.Checked);
                }
            };
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.selectAllCheckBox);
            this.Controls.Add(this.itemsListBox);
            this.Controls.Add(this.promptLabel);
            this.Name = Strings.Get(607437077);
            this.Padding = new Padding(0, 0, 15, 0);
            this.Size = new Size(0xe9, 0x119);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
