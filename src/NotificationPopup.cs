/*
 * Shows a borderless, topmost popup near the bottom-right of the primary screen's working area,
 * with the message color and icon chosen by MessageKind. The constructor builds the controls,
 * fills in the text and positions the form. The timer starts only from the Shown event, so its
 * 3000 ms countdown begins when the popup appears. The popup closes on the first tick, or earlier
 * on a click on the icon, border panel, gradient strip or message text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class NotificationPopup : Form
{
    private System.ComponentModel.IContainer components;

    private PictureBox picImage;
    
    private AutoHeightLabel lblDisplay;

    private GradientLabel panel1;

    private System.Windows.Forms.Timer tmrDisplay;

    private Panel pnlBorder;
    
    public NotificationPopup(string inStr, MessageKind intype, int duration)
    {
        InitializeComponent();

        this.lblDisplay.Text = inStr;
        this.Visible = false;

        this.label1.Text = "This message closes automatically.";

        Rectangle ptPrimary = Screen.PrimaryScreen.WorkingArea;

        // With a working area whose right edge is 1920 and bottom is 1040, and a 350 by 95 form,
        // this gives (1560, 925), which is 10 pixels in from the right and 20 above the bottom.
        this.Location = new Point(ptPrimary.Right - Width - 10, ptPrimary.Bottom - Height - 20);

        // A kind not listed here keeps the designer's ActiveCaption color and default icon.
        switch (intype)
        {
            case MessageKind.Error:
            {
                this.lblDisplay.ForeColor = Color.Red;
                this.picImage.Image = ImageResources.ResourceBitmap31();
                break;
            }

            case MessageKind.Information:
            {
                this.lblDisplay.ForeColor = Color.Orange;
                this.picImage.Image = ImageResources.ResourceBitmap39();
                break;
            }

            case MessageKind.Ok:
            {
                this.lblDisplay.ForeColor = Color.Green;
                this.picImage.Image = ImageResources.ResourceBitmap48();
                break;
            }

            case MessageKind.Text:
            {
                this.lblDisplay.ForeColor = Color.Black;
                this.picImage.Image = ImageResources.ResourceBitmap48();
                break;
            }
        }

        this.Shown += new EventHandler(this.Control_Shown);
    }

    private void picBox_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void Timer_Tick(object sender, EventArgs e)
    {
        this.tmrDisplay.Stop();
        this.tmrDisplay.Dispose();
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();

        this.picImage = new PictureBox();

        this.pnlBorder = new Panel();
        this.label1 = new Label();

        this.tmrDisplay = new System.Windows.Forms.Timer(this.components);

        this.panel1 = new GradientLabel();
        
        this.lblDisplay = new AutoHeightLabel();

        ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
        
        this.pnlBorder.SuspendLayout();
        SuspendLayout();
        
        this.picImage.Image = ImageResources.ResourceBitmap48();
        this.picImage.Location = new Point(11, 36);
        this.picImage.Name = "picImage";
        this.picImage.Size = new Size(16, 16);
        this.picImage.TabIndex = 3;
        this.picImage.TabStop = false;
        this.picImage.Click += new System.EventHandler(this.picBox_Click);

        pnlBorder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.pnlBorder.AutoSize = true;
        this.pnlBorder.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnlBorder.Controls.Add(this.label1);
        this.pnlBorder.Controls.Add(this.panel1);
        this.pnlBorder.Controls.Add(this.lblDisplay);
        this.pnlBorder.Controls.Add(this.picImage);
        this.pnlBorder.Location = new Point(0, 0);
        this.pnlBorder.MinimumSize = new Size(350, 95);
        this.pnlBorder.Name = "messageForm";
        this.pnlBorder.Padding = new Padding(0, 0, 0, 10);
        this.pnlBorder.Size = new Size(350, 95);
        this.pnlBorder.TabIndex = 4;
        this.pnlBorder.Click += new EventHandler(this.picBox_Click);

        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new Point(39, 21);
        this.label1.Name = "label1";
        this.label1.Size = new Size(41, 13);
        this.label1.TabIndex = 5;
        this.label1.Text = "label3";

        this.tmrDisplay.Interval = 3000;
        this.tmrDisplay.Tick += new EventHandler(this.Timer_Tick);

        this.panel1.SetAngle(90);
        this.panel1.SetStartColor(Color.Black);
        this.panel1.SetEndColor(Color.Silver);
        this.panel1.Dock = DockStyle.Top;
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(348, 10);
        this.panel1.TabIndex = 4;
        this.panel1.Click += new EventHandler(this.picBox_Click);

        this.lblDisplay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.lblDisplay.BackColor = Color.LemonChiffon;
        this.lblDisplay.ForeColor = SystemColors.ActiveCaption;
        this.lblDisplay.Location = new Point(39, 39);
        this.lblDisplay.Name = "label3";
        this.lblDisplay.Size = new Size(298, 13);
        this.lblDisplay.TabIndex = 2;
        this.lblDisplay.Text = "label3";
        this.lblDisplay.TextAlign = ContentAlignment.MiddleLeft;
        this.lblDisplay.Click += new EventHandler(this.picBox_Click);

        // 
        // MessageForm
        // 
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.BackColor = System.Drawing.Color.LemonChiffon;
        this.ClientSize = new System.Drawing.Size(350, 95);
        this.Controls.Add(this.pnlBorder);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MinimumSize = new System.Drawing.Size(350, 95);
        this.Name = "messageForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        this.Text = "messageForm";
        this.TopMost = true;

        ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
        this.pnlBorder.ResumeLayout(false);
        this.pnlBorder.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void Control_Shown(object sender, EventArgs e)
    {
        this.tmrDisplay.Start();
    }

    private Label label1;
}
