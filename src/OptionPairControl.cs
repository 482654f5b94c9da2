/*
 * A control with two checkboxes side by side in a one-row table. A check change on either box is
 * forwarded to one subscriber list, managed by AddStateChanged and RemoveStateChanged. Callers
 * reach the boxes through GetFirstCheck and GetSecondCheck and can attach tooltips with
 * SetTooltips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class OptionPairControl : UserControl
{
    /// <summary>
    /// Combined subscriber delegate; null while nobody is subscribed.
    /// </summary>
    private EventHandler eventHandler;

    public void AddStateChanged(EventHandler handler)
    {
        // Lock-free add: take a snapshot of the field, combine, and swap only if the field still
        // holds the snapshot. If another thread changed it meanwhile, CompareExchange returns the
        // newer value and the loop retries with it.
        EventHandler eventHandler = this.eventHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            EventHandler value = (EventHandler)Delegate.Combine(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.eventHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public void RemoveStateChanged(EventHandler handler)
    {
        EventHandler eventHandler = this.eventHandler;
        EventHandler eventHandler2;
        do
        {
            eventHandler2 = eventHandler;
            // Delegate.Remove leaves the list unchanged when the handler is not in it, and yields
            // null when the last handler is removed.
            EventHandler value = (EventHandler)Delegate.Remove(eventHandler2, handler);
            eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.eventHandler, value, eventHandler2);
        }
        while (eventHandler != eventHandler2);
    }

    public CheckBox GetSecondCheck()
    {
        return this.checkBoxSecondOrder;
    }

    public CheckBox GetFirstCheck()
    {
        return this.checkBoxFirstOrder;
    }

    public void SetTooltips(ToolTip toolTip)
    {
        toolTip.SetToolTip(this.checkBoxSecondOrder, MessageFormatter.FormatAlternateFallbackMessage("Μερίδιο κεφαλαιοποίησης"));
        toolTip.SetToolTip(this.checkBoxFirstOrder, MessageFormatter.FormatAlternateFallbackMessage("Μερίδιο βελτίωσης"));
    }

    private void CheckBox_OnCheckChange(object sender, EventArgs e)
    {
        // The sender passed on is the checkbox that changed, not this control, so subscribers can
        // tell the two boxes apart.
        if (this.eventHandler != null)
            this.eventHandler.Invoke(sender, e);
    }

    public OptionPairControl()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.checkBoxSecondOrder = new System.Windows.Forms.CheckBox();
        this.checkBoxFirstOrder = new System.Windows.Forms.CheckBox();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.AutoSize = true;
        this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel1.Controls.Add(this.checkBoxSecondOrder, 1, 0);
        this.tableLayoutPanel1.Controls.Add(this.checkBoxFirstOrder, 0, 0);
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(92, 20);
        this.tableLayoutPanel1.TabIndex = 0;
        // 
        // checkBoxSecondOrder
        // 
        this.checkBoxSecondOrder.AutoSize = true;
        this.checkBoxSecondOrder.Location = new System.Drawing.Point(44, 3);
        this.checkBoxSecondOrder.Name = "checkBoxSecondOrder";
        this.checkBoxSecondOrder.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
        this.checkBoxSecondOrder.Size = new System.Drawing.Size(45, 14);
        this.checkBoxSecondOrder.TabIndex = 1;
        this.checkBoxSecondOrder.UseVisualStyleBackColor = true;
        this.checkBoxSecondOrder.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckChange);
        // 
        // checkBoxFirstOrder
        // 
        this.checkBoxFirstOrder.AutoSize = true;
        this.checkBoxFirstOrder.Location = new System.Drawing.Point(3, 3);
        this.checkBoxFirstOrder.Name = "checkBoxFirstOrder";
        this.checkBoxFirstOrder.Padding = new System.Windows.Forms.Padding(5, 0, 15, 0);
        this.checkBoxFirstOrder.Size = new System.Drawing.Size(35, 14);
        this.checkBoxFirstOrder.TabIndex = 0;
        this.checkBoxFirstOrder.UseVisualStyleBackColor = true;
        this.checkBoxFirstOrder.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckChange);
        // 
        // CheckBoxComboBox
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "CheckBoxComboBox";
        this.Size = new System.Drawing.Size(95, 23);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.CheckBox checkBoxSecondOrder;
    private System.Windows.Forms.CheckBox checkBoxFirstOrder;
}
