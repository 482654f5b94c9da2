/*
 * Link-style panel that lets the user choose how widely a change applies to its subject. Clicking
 * the link opens a context menu whose items are rebuilt from the subject's type, either Booking2
 * or WorkspaceSession, on the first opening after ResetToDefault. Choosing an item stores its Tag
 * as the selection, shows its text on the link and raises the selection-changed handlers. The
 * selection starts as Instance and returns to it on reset.
 */
using System;
using System.Windows.Forms;

internal sealed class FilterLinkPanel : TextFormatPanel {
    /// <summary>
    /// Handlers are added and removed through the lock-free pair below and invoked from the menu's
    /// ItemClicked handler.
    /// </summary>
    private EventHandler selectionChanged;
    /// <summary>
    /// Starts false and is set only by ResetToDefault, so the menu stays empty until a reset has
    /// happened.
    /// </summary>
    private bool reloadRequired;
    private System.ComponentModel.IContainer components;
    private ContextMenuStrip cMenuStrip;
    private System.Windows.Forms.LinkLabel lnklblMain;
    private DataRepository subject;
    private ChangeHandle selection;

    public FilterLinkPanel() {
        this.InitializeComponent();
        this.SetSelection(ChangeHandle.Instance);
        // Shows the menu at the current screen cursor position, not anchored to the link.
        this.lnklblMain.LinkClicked += (object sender, LinkLabelLinkClickedEventArgs e) => { 
            cMenuStrip.Show(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
        };
    }

    /// <summary>
    /// Compare-and-swap loop: it combines against the delegate last read and retries when another
    /// thread replaced the field in between, so a concurrent subscription is not lost.
    /// </summary>
    public void AddSelectionChanged(EventHandler value) {
        EventHandler h;
        EventHandler value_2 = this.selectionChanged;
        do {
            h = value_2;
            EventHandler combined = (EventHandler) System.Delegate.Combine(h, value);
            value_2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, combined, h);
        } while (value_2 != h);
    }

    /// <summary>
    /// Same retry loop using Delegate.Remove; removing a handler that was never added leaves the
    /// list unchanged.
    /// </summary>
    public void RemoveSelectionChanged(EventHandler value) {
        EventHandler h;
        EventHandler value_2 = this.selectionChanged;
        do {
            h = value_2;
            EventHandler removed = (EventHandler) System.Delegate.Remove(h, value);
            value_2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.selectionChanged, removed, h);
        } while (value_2 != h);
    }

    public DataRepository GetSubject() {
        return this.subject;
    }

    public void SetSubject(DataRepository value) {
        this.subject = value;
    }

    public ChangeHandle GetSelection() {
        return this.selection;
    }

    private void SetSelection(ChangeHandle value) {
        this.selection = value;
    }

    /// <summary>
    /// The tooltip text depends only on whether the subject is a WorkspaceSession; any other
    /// subject, including null, gets the second text.
    /// </summary>
    public void ApplyToolTip(ToolTip tt) {
        if (this.GetSubject() is WorkspaceSession) {
            tt.SetToolTip((Control) this, this.FormatValue(ResourceStrings.GetString(2000319772), new string[0]));
        } else {
            tt.SetToolTip((Control) this, this.FormatValue(ResourceStrings.GetString(2000319759), new string[0]));
        }
    }

    /// <summary>
    /// Call after changing the subject. It flags the menu for rebuilding, resets the link text and
    /// puts the selection back to Instance without raising selectionChanged.
    /// </summary>
    public void ResetToDefault() {
        this.reloadRequired = true;
        this.lnklblMain.Text = this.FormatLabel(this.GetSubject() is WorkspaceSession ? ResourceStrings.GetString(2000319784) : ResourceStrings.GetString(2000319806), new string[0]);
        this.SetSelection(ChangeHandle.Instance);
    }

    /// <summary>
    /// Clears the menu, then adds five items for a Booking2 or four for a WorkspaceSession.
    /// Booking2 gets Instance, Type with the style name, All, Date with the available-on text and
    /// DayOfWeek with the day text. WorkspaceSession gets Instance, Position with the layout name,
    /// Status chosen by IsFullTime, and All. Any other subject leaves the menu empty.
    /// </summary>
    private void rebuildInterface() {
        System.Windows.Forms.ToolStripMenuItem itemInstance = default, itemType = default, itemAll = default, itemDate = default;
        this.cMenuStrip.Items.Clear();
        if (this.GetSubject() is Booking2) {
            Booking2 current = this.GetSubject() as Booking2;
            string[] typeArgs = new string[1];
            typeArgs[0] = current.GetStyle().GetName();
            string tsmiHeader0 = this.FormatLabel(ResourceStrings.GetString(2000319834), typeArgs);
            itemInstance = new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319806), new string[0]));
            itemInstance.Tag = ChangeHandle.Instance;
            this.cMenuStrip.Items.Add(itemInstance);
            itemType = new System.Windows.Forms.ToolStripMenuItem(tsmiHeader0);
            itemType.Tag = ChangeHandle.Type;
            this.cMenuStrip.Items.Add(itemType);
            itemAll = new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319812), new string[0]));
            itemAll.Tag = ChangeHandle.All;
            this.cMenuStrip.Items.Add(itemAll);
            string[] dateArgs = new string[1];
            dateArgs[0] = current.GetSchedule().GetAvailableOn();
            itemDate = new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319862), dateArgs));
            itemDate.Tag = ChangeHandle.Date;
            this.cMenuStrip.Items.Add(itemDate);
            string[] dayArgs = new string[1];
            dayArgs[0] = current.GetSchedule().GetDayInformation();
            itemDate = new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319840), dayArgs));
            itemDate.Tag = ChangeHandle.DayOfWeek;
            this.cMenuStrip.Items.Add(itemDate);
            return;
        }
        if (this.GetSubject() is WorkspaceSession) {
            WorkspaceSession session = this.GetSubject() as WorkspaceSession;
            string[] positionArgs = new string[1];
            positionArgs[0] = session.GetOwnerLayout().GetName();
            string tsmiEmployee0 = this.FormatLabel(ResourceStrings.GetString(2000319634), positionArgs);
            string tsmiEmployee1 = this.FormatLabel(session.IsFullTime() ? ResourceStrings.GetString(2000319630) : ResourceStrings.GetString(2000319644), new string[0]);
            this.cMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319784), new string[0])) {
                Tag = ChangeHandle.Instance
            });
            this.cMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem(tsmiEmployee0) {
                Tag = ChangeHandle.Position
            });
            this.cMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem(tsmiEmployee1) {
                Tag = ChangeHandle.Status
            });
            this.cMenuStrip.Items.Add(new System.Windows.Forms.ToolStripMenuItem(this.FormatLabel(ResourceStrings.GetString(2000319672), new string[0])) {
                Tag = ChangeHandle.All
            });
        }
    }

    /// <summary>
    /// Rebuilds only when flagged, so later openings reuse the same items until the next
    /// ResetToDefault.
    /// </summary>
    private void cMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
        if (this.reloadRequired) {
            this.rebuildInterface();
            this.reloadRequired = false;
            e.Cancel = false;
        }
    }

    /// <summary>
    /// The context menu is created inside components, so disposing the container disposes it too.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The ItemClicked handler casts the clicked item's Tag to ChangeHandle, so every menu item
    /// needs one.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.cMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.lnklblMain = new System.Windows.Forms.LinkLabel();
        this.SuspendLayout();
        this.cMenuStrip.Name = ResourceStrings.GetString(2000319658);
        this.cMenuStrip.Size = new System.Drawing.Size(61, 4);
        this.cMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.cMenuStrip_Opening);
        this.cMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler((object sender, ToolStripItemClickedEventArgs e) => {
            this.SetSelection((ChangeHandle)e.ClickedItem.Tag);
            this.lnklblMain.Text = e.ClickedItem.Text;
            if (this.selectionChanged != null) {
                this.selectionChanged.Invoke(this, System.EventArgs.Empty);
            }
        });
        this.lnklblMain.Location = new System.Drawing.Point(3, 0);
        this.lnklblMain.Name = ResourceStrings.GetString(2000319682);
        this.lnklblMain.Size = new System.Drawing.Size(170, 40);
        this.lnklblMain.TabIndex = 1;
        this.lnklblMain.TabStop = true;
        this.lnklblMain.Text = ResourceStrings.GetString(2000292361);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lnklblMain);
        this.Name = ResourceStrings.GetString(2000319693);
        this.Size = new System.Drawing.Size(170, 40);
        this.ResumeLayout(false);
    }
}
