/*
 * Builds a panel of value editors, one for each entry in the registry's type map, split into two
 * columns by whether the entry is shown in the count desk. Any edit sets a shared changed flag.
 * When the host closes with OK and that flag is set, the dirty editors' values and enabled states
 * are gathered into one command run through the command history, and the session is marked as
 * having a changed layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


internal sealed class SettingsForm : ValidatingUserControl
{
    /// <summary>
    /// Set by the value-changed handler that each editor gets in InitializeColumnPanel;
    /// OnHostClosing saves only when it is true.
    /// </summary>
    private bool _changed;

    private void InitializeColumnPanel()
    {
        const int TOP = 30;
        const int MARGIN = 5;
        const int INITIAL_Y2 = 380;

        int count1 = 0, count2 = 0;

        DisplayOptions column = null;
        ValueEditorControl picker = null;
        foreach (KeyValuePair<Type, DisplayOptions> pair in Registry.GetTypeInfoMap())
        {
            column = pair.Value;
            picker = new ValueEditorControl(column, GetSession());

            if (column.ShowInCountDesk())
            {
                // Rows start at 30, just below the 29-pixel header panel, and step by the editor
                // height plus a 2-pixel gap; with 20-pixel editors the third one lands at y = 30 +
                // 2 × 22 = 74. Each column keeps its own count, so both columns start at the top.
                picker.Location = new Point(MARGIN, TOP + count1 * (picker.Height + 2));
                count1++;
            }
            else
            {
                // INITIAL_Y2 is used here as the horizontal position of the second column.
                picker.Location = new Point(INITIAL_Y2, TOP + count2 * (picker.Height + 2));
                count2++;
            }

            picker.AddValueChanged((a, e) =>
                {
                    _changed = true;    // mark as changed
                });
            picker.SetTooltip(GetToolTipComponent());

            _panelColumns.Controls.Add(picker);
        }
    }

    protected override void OnHostClosing(FormClosingEventArgs e)
    {
        base.OnHostClosing(e);

        if (GetDialogResult() == DialogResult.OK)
        {
            if (_changed)
            {
                SaveState();
                GetSession().SetLayoutChanged(true);
            }
        }
    }

    private bool SaveState()
    {
        var dictNewCol = new Dictionary<DisplayOptions, Descriptor>();

        foreach (Control item in _panelColumns.Controls)
        {
            var col = item as ValueEditorControl;
            if (col == null) continue;

            if (col.IsDirty())
            {
                // Dictionary.Add throws if two editors return the same item, so each item must
                // appear only once in the panel.
                dictNewCol.Add(col.GetItem(),
                    new Descriptor((float)col.GetValue(), col.IsEnabled()));
            }
        }

        var newState = new ItemPropertyWriter(dictNewCol, GetSession());
        CommandHistory.GetInstance().ExecuteCommand(newState);
        return true;
    }

    //------------------------------------------------------------------------

    #region Component Designer

    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lblInclude = new System.Windows.Forms.Label();
        this.lblColumn = new System.Windows.Forms.Label();
        this._panelColumns = new System.Windows.Forms.Panel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.lblWidth = new System.Windows.Forms.Label();
        this.lblColumnOrder = new System.Windows.Forms.Label();
        this.lblPageFactor = new System.Windows.Forms.Label();
        this.lblMaxWidth = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // lblInclude
        // 
        this.lblInclude.AutoSize = true;
        this.lblInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblInclude.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblInclude.Location = new System.Drawing.Point(26, 9);
        this.lblInclude.Name = "lblInclude";
        this.lblInclude.Size = new System.Drawing.Size(128, 13);
        this.lblInclude.TabIndex = 0;
        this.lblInclude.Text = "Included in Count Desk";
        // 
        // lblColumn
        // 
        this.lblColumn.AutoSize = true;
        this.lblColumn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblColumn.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblColumn.Location = new System.Drawing.Point(403, 9);
        this.lblColumn.Name = "lblColumn";
        this.lblColumn.Size = new System.Drawing.Size(100, 13);
        this.lblColumn.TabIndex = 1;
        this.lblColumn.Text = "Patient Columns";
        // 
        // _panelColumns
        // 
        this._panelColumns.AutoSize = true;
        this._panelColumns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this._panelColumns.BackColor = System.Drawing.Color.Transparent;
        this._panelColumns.Dock = System.Windows.Forms.DockStyle.Fill;
        this._panelColumns.Location = new System.Drawing.Point(0, 0);
        this._panelColumns.Name = "_panelColumns";
        this._panelColumns.Size = new System.Drawing.Size(785, 300);
        this._panelColumns.TabIndex = 3;
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.Transparent;
        this.panel1.Controls.Add(this.lblWidth);
        this.panel1.Controls.Add(this.lblColumnOrder);
        this.panel1.Controls.Add(this.lblPageFactor);
        this.panel1.Controls.Add(this.lblMaxWidth);
        this.panel1.Controls.Add(this.lblInclude);
        this.panel1.Controls.Add(this.lblColumn);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(785, 29);
        this.panel1.TabIndex = 4;
        // 
        // lblWidth
        // 
        this.lblWidth.AutoSize = true;
        this.lblWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblWidth.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblWidth.Location = new System.Drawing.Point(340, 9);
        this.lblWidth.Name = "lblWidth";
        this.lblWidth.Size = new System.Drawing.Size(47, 13);
        this.lblWidth.TabIndex = 5;
        this.lblWidth.Text = "Width";
        // 
        // lblColumnOrder
        // 
        this.lblColumnOrder.AutoSize = true;
        this.lblColumnOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblColumnOrder.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblColumnOrder.Location = new System.Drawing.Point(718, 9);
        this.lblColumnOrder.Name = "lblColumnOrder";
        this.lblColumnOrder.Size = new System.Drawing.Size(47, 13);
        this.lblColumnOrder.TabIndex = 4;
        this.lblColumnOrder.Text = "Width";
        // 
        // lblPageFactor
        // 
        this.lblPageFactor.AutoSize = true;
        this.lblPageFactor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblPageFactor.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblPageFactor.Location = new System.Drawing.Point(284, 9);
        this.lblPageFactor.Name = "lblPageFactor";
        this.lblPageFactor.Size = new System.Drawing.Size(47, 13);
        this.lblPageFactor.TabIndex = 3;
        this.lblPageFactor.Text = "Factor";
        // 
        // lblMaxWidth
        // 
        this.lblMaxWidth.AutoSize = true;
        this.lblMaxWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMaxWidth.ForeColor = System.Drawing.Color.RoyalBlue;
        this.lblMaxWidth.Location = new System.Drawing.Point(657, 9);
        this.lblMaxWidth.Name = "lblMaxWidth";
        this.lblMaxWidth.Size = new System.Drawing.Size(47, 13);
        this.lblMaxWidth.TabIndex = 2;
        this.lblMaxWidth.Text = "Factor";
        // 
        // EditLayoutFrame
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.Controls.Add(this._panelColumns);
        this.MinimumSize = new System.Drawing.Size(800, 300);
        this.Name = "EditLayoutFrame";
        this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
        this.Size = new System.Drawing.Size(800, 300);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.Label lblInclude;
    private System.Windows.Forms.Label lblColumn;
    private System.Windows.Forms.Panel _panelColumns;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lblMaxWidth;
    private System.Windows.Forms.Label lblPageFactor;
    private System.Windows.Forms.Label lblColumnOrder;
    private System.Windows.Forms.Label lblWidth;

    #endregion // Component Designer
}
