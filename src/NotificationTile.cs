/*
 * A fixed 285 by 60 tile that shows a RecentItem's text and time over a gradient panel, and
 * reports a click on any of its parts. The constructor fills the two value labels and stores the
 * item in Tag. The panel and all four labels send Click to OnPartClick, which passes that Tag to
 * every handler registered through AddClicked. AddClicked and RemoveClicked update the shared
 * delegate field with a compare-and-swap loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class NotificationTile : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Label lblText1;

    private System.Windows.Forms.Label lblValue1;

    private System.Windows.Forms.Label lblText2;

    private System.Windows.Forms.Label lblValue2;

    private GradientPanel pnlGradient;

    private ClickHandler _clicked;

    public NotificationTile(RecentItem lineItem)
    {
        InitializeComponent();

        //values we'll just display
        lblValue2.Text = lineItem.flz();
        // Only the time part of the DateTime is shown, using the current thread culture's short
        // time pattern.
        lblValue1.Text = lineItem.fmf().ToShortTimeString();

        //define the click event handling
        this.Tag = lineItem;
        // These calls run after InitializeComponent, so they replace the designer's SteelBlue to
        // White colours.
        pnlGradient.SetLocked(false);
        pnlGradient.SetGradientStart(Color.Linen);
        pnlGradient.SetGradientEnd(Color.PaleGoldenrod);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.pnlGradient = new GradientPanel();
        this.lblText1 = new System.Windows.Forms.Label();
        this.lblValue1 = new System.Windows.Forms.Label();
        this.lblText2 = new System.Windows.Forms.Label();
        this.lblValue2 = new System.Windows.Forms.Label();
        this.pnlGradient.SuspendLayout();
        this.SuspendLayout();
        //
        //pnlGradient
        //
        this.pnlGradient.SetGradientAngle(90);
        this.pnlGradient.SetGradientStart(Color.SteelBlue);
        this.pnlGradient.SetGradientEnd(Color.White);
        this.pnlGradient.Controls.Add((System.Windows.Forms.Control)lblText1);
        this.pnlGradient.Controls.Add((System.Windows.Forms.Control)lblValue1);
        this.pnlGradient.Controls.Add((System.Windows.Forms.Control)lblText2);
        this.pnlGradient.Controls.Add((System.Windows.Forms.Control)lblValue2);
        this.pnlGradient.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlGradient.Location = new Point(0, 0);
        this.pnlGradient.SetFixedHeight(-1);
        this.pnlGradient.Name = Strings.atg(607456093);
        this.pnlGradient.Size = new Size(285, 60);
        this.pnlGradient.TabIndex = 4;
        this.pnlGradient.SetLocked(false);
        this.pnlGradient.Click += new System.EventHandler(this.OnPartClick);
        //
        //lblText1
        //
        this.lblText1.AutoSize = true;
        this.lblText1.BackColor = Color.Transparent;
        this.lblText1.Font = new Font(Strings.atg(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblText1.Location = new Point(3, 35);
        this.lblText1.Name = Strings.atg(607474566);
        this.lblText1.Size = new Size(52, 13);
        this.lblText1.TabIndex = 1;
        this.lblText1.Text = Strings.atg(607456064);
        this.lblText1.Click += new System.EventHandler(this.OnPartClick);
        //
        //lblValue1
        //
        this.lblValue1.AutoSize = true;
        this.lblValue1.BackColor = Color.Transparent;
        this.lblValue1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lblValue1.Location = new Point(55, 35);
        this.lblValue1.Name = Strings.atg(607464183);
        this.lblValue1.Size = new Size(44, 13);
        this.lblValue1.TabIndex = 3;
        this.lblValue1.Text = Strings.atg(607456064);
        this.lblValue1.Click += new System.EventHandler(this.OnPartClick);
        //
        //lblText2
        //
        this.lblText2.AutoSize = true;
        this.lblText2.BackColor = Color.Transparent;
        this.lblText2.Font = new Font(Strings.atg(607476494), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblText2.Location = new Point(3, 6);
        this.lblText2.Name = Strings.atg(607476523);
        this.lblText2.Size = new Size(54, 13);
        this.lblText2.TabIndex = 0;
        this.lblText2.Text = Strings.atg(607456113);
        this.lblText2.Click += new System.EventHandler(this.OnPartClick);
        //
        //lblValue2
        //
        this.lblValue2.AutoEllipsis = true;
        this.lblValue2.BackColor = Color.Transparent;
        this.lblValue2.Location = new Point(55, 6);
        this.lblValue2.Name = Strings.atg(607456098);
        this.lblValue2.Size = new Size(216, 13);
        this.lblValue2.TabIndex = 2;
        this.lblValue2.Text = Strings.atg(607456113);
        this.lblValue2.Click += new System.EventHandler(this.OnPartClick);
        //
        //NotificationTile
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add((System.Windows.Forms.Control)this.pnlGradient);
        this.Cursor = System.Windows.Forms.Cursors.Hand;
        this.MaximumSize = new Size(285, 60);
        this.MinimumSize = new Size(285, 60);
        this.Name = Strings.atg(607456145);
        this.Size = new Size(285, 60);
        this.pnlGradient.ResumeLayout(false);
        this.pnlGradient.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion Component Designer generated code

    public void AddClicked(ClickHandler a)
    {
        ClickHandler hxlOld;
        ClickHandler hxlCurr = this._clicked;

        // The loop retries until no other thread has replaced _clicked between the read and
        // CompareExchange, so concurrent adds are not lost.
        do
        {
            hxlOld = hxlCurr;
            ClickHandler hxlNew = (ClickHandler)System.Delegate.Combine(hxlOld, a);
            hxlCurr = System.Threading.Interlocked.CompareExchange(ref this._clicked, hxlNew, hxlOld);
        } while (hxlCurr != hxlOld);
    }

    public void RemoveClicked(ClickHandler a)
    {
        ClickHandler hxlOld;
        ClickHandler hxlCurr = this._clicked;

        // This is the same lock-free loop as AddClicked; Delegate.Remove leaves the list unchanged
        // if the handler is absent and gives null once the last handler is gone.
        do
        {
            hxlOld = hxlCurr;
            ClickHandler hxlNew = (ClickHandler)System.Delegate.Remove(hxlOld, a);
            hxlCurr = System.Threading.Interlocked.CompareExchange(
                ref this._clicked, hxlNew, hxlOld);
        } while (hxlCurr != hxlOld);
    }

    private void OnPartClick(object sender,
                 System.EventArgs e)
    {
        // Nothing happens when no handler is registered; a Tag of another type reaches the
        // handlers as null.
        if (this._clicked != null)
        {
            this._clicked(this.Tag as RecentItem);
        }
    }
}
