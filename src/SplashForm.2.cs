/*
 * Shows a borderless, centred splash window with rounded corners on its own background thread,
 * with the build, time and assembly version in its title label. Other threads do not touch the
 * form; they set static flags through RequestClose or RequestSendToBack, and a 50 ms timer on the
 * splash thread reads those flags and then closes the form or sends it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

internal sealed class SplashForm : Form {

    private System.ComponentModel.IContainer components;

    private AlignedLabel titleLabel;
    private AlignedLabel versionLabel;
    private static SplashForm infoForms;
    private static bool tryingClose;
    private System.Windows.Forms.Timer closerTimer;
    private static bool testimg;

    public SplashForm() {
        // This call is required by the Windows Form Designer.
        InitializeComponent();
        // Clips the window to a rounded rectangle 10 pixels smaller than the form in each
        // direction, with 20-pixel corner ellipses.
        Region = Region.FromHrgn(NativeMethods.CreateRoundRectRgn(0, 0, Width - 10, Height - 10, 20, 20));

        // Put the version number in the title label.
        titleLabel.Text = string.Format(Libraries.WorkingInfo, Libraries.Build, Libraries.Time,
            Assembly.GetExecutingAssembly().GetName().Version.ToString());

        // Set tick timer.
        closerTimer = new System.Windows.Forms.Timer();
        closerTimer.Tick += delegate {
            if (tryingClose) {
                Close();
                closerTimer.Stop();
                closerTimer.Dispose();
            } else if (testimg) {
                testimg = true;
                SendToBack();
            }
        };
        closerTimer.Interval = 50;

        // Start the timer.
        closerTimer.Enabled = true;
        BringToFront();

        // Activate the form when shown so that it gains focus.
        Shown += delegate { Activate(); };
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        versionLabel = new AlignedLabel();
        titleLabel = new AlignedLabel();

        // Suspend these layout operations.
        SuspendLayout();

        // This is the version label.
        versionLabel.BackColor = SystemColors.Control;
        versionLabel.Cursor = Cursors.Default;
        versionLabel.Font = new Font(Libraries.ArialName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        versionLabel.ForeColor = Color.Black;
        versionLabel.SetImage(null);
        versionLabel.SetImageAlign(ContentAlignment.MiddleRight);
        versionLabel.SetUseMnemonic(false);
        versionLabel.Location = new Point(38, 363);
        versionLabel.Name = "versionLabel";
        versionLabel.Size = new Size(200, 16);
        versionLabel.TabIndex = 1;
        versionLabel.Text = "versionLabel";
        versionLabel.SetTextAlign(ContentAlignment.TopLeft);

        // This is the title lable.
        titleLabel.BackColor = SystemColors.Control;
        titleLabel.Cursor = Cursors.Default;
        titleLabel.Font = new Font(Libraries.ArialName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        titleLabel.ForeColor = Color.Black;
        titleLabel.SetImage(null);
        titleLabel.SetImageAlign(ContentAlignment.MiddleRight);
        titleLabel.SetUseMnemonic(false);
        titleLabel.Location = new Point(38, 341);
        titleLabel.Name = "titleLabel";
        titleLabel.Size = new Size(275, 16);
        titleLabel.TabIndex = 0;
        titleLabel.Text = "label1";
        titleLabel.SetTextAlign(ContentAlignment.TopLeft);

        // Set up the settings for this form.
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackgroundImage = Resources2.LoadBitmap60();
        BackgroundImageLayout = ImageLayout.Stretch;
        ClientSize = new Size(530, 400);

        // Add the controls to this form and display them.
        Controls.Add(versionLabel);
        Controls.Add(titleLabel);
        FormBorderStyle = FormBorderStyle.None;
        Name = "InfoForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;

        // Resume the form layout.
        ResumeLayout(false);
    }

    public static void RequestSendToBack() {
        testimg = true;
    }

    public static void RequestClose() {
        tryingClose = true;
    }

    public static void ShowSplash() {
        // A background thread does not keep the process alive, and Application.Run gives the
        // splash its own message loop on that thread.
        Thread newThread = new Thread(DialogThread) {
            IsBackground = true,
        };
        newThread.Start();
    }

    private static void DialogThread() {
        infoForms = new SplashForm();
        Application.Run(infoForms);
    }
}
