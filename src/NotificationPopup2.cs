using System;
using System.Drawing;
using System.Windows.Forms;

sealed class NotificationPopup2 : UserControl
{
    private System.ComponentModel.IContainer components;
    private AutoHeightLabel label1;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.PictureBox pictureBox1;

    /// <summary>
    /// The tick hides the popup, which raises Dismissed through the visibility handler. Only after
    /// that does it dispose the timer and the control and detach it from its parent.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.label1 = new AutoHeightLabel();
        this.timer1 = new System.Windows.Forms.Timer(this.components);
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        this.timer1.Interval = 3000;
        this.timer1.Tick += delegate(object sender, EventArgs e)
        {
            this.timer1.Stop();

            this.Hide();
            this.timer1.Dispose();
 
            this.Parent = null;
            this.Dispose();
        };

        // pictureBox1
        this.pictureBox1.Image = ImageResources.ResourceBitmap48();
        this.pictureBox1.Location = new System.Drawing.Point(11, 13);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(16, 16);
        this.pictureBox1.TabIndex = 1;
        this.pictureBox1.TabStop = false;
        // label1
        this.label1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
        this.label1.BackColor = System.Drawing.Color.LemonChiffon;
        this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
        this.label1.Location = new System.Drawing.Point(38, 13);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(298, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Title";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // MessageWidget
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.BackColor = System.Drawing.Color.LemonChiffon;
        this.BorderStyle = BorderStyle.FixedSingle;
        this.Controls.Add(pictureBox1);
        this.Controls.Add(this.label1);
        this.MinimumSize = new System.Drawing.Size(350, 60);
        this.Name = "MessageWidget";
        this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
        this.Size = new System.Drawing.Size(350, 60);

        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// The popup stays hidden until the caller shows it, and showing it starts the countdown.
    /// </summary>
    public NotificationPopup2(Control parent, string message, MessageKind t_type, int interval)
	{
		InitializeComponent();

        this.label1.Text = message;

        // you hide me!
        this.Visible = false;

        // Replaces the designer's 3000 ms default. WinForms rejects values below 1.
        this.timer1.Interval = interval;

        // self vis listener
        this.VisibleChanged += delegate(object sender, EventArgs args)
        {
            if (((UserControl)sender).Visible)
                this.timer1.Start();
			else if (this.Dismissed != null)
				Dismissed(this, EventArgs.Empty);
        };

        this.Parent = parent;
        // Places the popup above the other controls of its new parent.
        this.BringToFront();

        // A click only hides the popup. The timer keeps running, so the later tick still disposes
        // it.
        this.MouseClick += delegate(object sender, MouseEventArgs args)
        {
            this.Hide();
        };

        this.label1.MouseClick += delegate(object sender, MouseEventArgs args)
        {
            this.Hide();
        };

        // Kinds other than these four keep the designer's default colour and icon.
        if (t_type == MessageKind.ERROR) 
		{
            this.label1.ForeColor = Color.Red;
            this.pictureBox1.Image = ImageResources.ResourceBitmap31();
        } 
		else if (t_type == MessageKind.WARNING) 
		{
            this.label1.ForeColor = Color.Orange;
            this.pictureBox1.Image = ImageResources.ResourceBitmap39();
        }
		else if (t_type == MessageKind.SUCCESS)
		{
            this.label1.ForeColor = Color.Green;
            this.pictureBox1.Image = ImageResources.ResourceBitmap48();
        } 
		else if (t_type == MessageKind.REGULAR)
		{
            this.label1.ForeColor = Color.Black;
            this.pictureBox1.Image = ImageResources.ResourceBitmap48();
        }
    }

    /// <summary>
    /// Очищает все используемые ресурсы.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    public event EventHandler Dismissed;
}
