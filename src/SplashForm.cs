/*
 * A borderless splash window that runs on its own background thread with its own message loop.
 * Other threads steer it only through static flags that a 50 ms timer polls: RequestClose closes
 * it and SetKeepBehind sends it to the back. ShowSplash blocks the caller until the form has been
 * shown.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed class SplashForm : Form
{
	private System.ComponentModel.IContainer components;
	private InfoLabel lblCompanyName;
	private InfoLabel lblSlogan;
	private InfoLabel lblTrial;
	private InfoLabel lblTrialDays;

	#region Singleton

	private static SplashForm instance = null;
	private static bool closeWindow = false;

	#endregion

	private System.Windows.Forms.Timer timer;
	private static bool wakeWindow = false;
	private static readonly ManualResetEvent shown = new ManualResetEvent(false);

	public SplashForm()
	{
		InitializeComponent();
		// Clips the window to a rounded rectangle 10 pixels smaller than the form in each
		// direction, with 20-pixel corner ellipses.
		Region = Region.FromHrgn(GDI32.CreateRoundRectRgn(0, 0, Width - 10, Height - 10, 20, 20));
		lblCompanyName.Text = string.Format(Strings.LoginCompanyName, Application.ProductVersion, Application.CompanyName);
		timer = new System.Windows.Forms.Timer();
		timer.Tick += Timer_Tick;
		timer.Interval = 50;
		timer.Enabled = true;
		string customer;
		// Debug mode follows whether the credentials loaded. If they did, the customer value fills
		// the trial-days label; otherwise both trial labels are hidden.
		AppConfig.SetDebugMode(CredentialStore.TryLoadCredentials(out customer));
		if (AppConfig.GetDebugMode())
		{
			lblTrialDays.Text = customer;
		}
		else
		{
			lblTrialDays.Visible = lblTrial.Visible = false;
		}
		BringToFront();
		Shown += SplashForm_Shown;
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

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
		this.lblSlogan = new InfoLabel();
		this.lblCompanyName = new InfoLabel();
		this.lblTrial = new InfoLabel();
		this.lblTrialDays = new InfoLabel();
		this.SuspendLayout();
		// 
		// lblSlogan
		// 
		resources.ApplyResources(this.lblSlogan, "lblSlogan");
		this.lblSlogan.BackColor = System.Drawing.SystemColors.Control;
		this.lblSlogan.Cursor = System.Windows.Forms.Cursors.Default;
		this.lblSlogan.ForeColor = System.Drawing.Color.Black;
		this.lblSlogan.SetImageList(null);
		this.lblSlogan.SetImageAlign(System.Drawing.ContentAlignment.MiddleRight);
		this.lblSlogan.SetUseMnemonic(false);
		this.lblSlogan.Name = "lblSlogan";
		this.lblSlogan.SetTextAlignment(System.Drawing.ContentAlignment.TopLeft);
		// 
		// lblCompanyName
		// 
		resources.ApplyResources(this.lblCompanyName, "lblCompanyName");
		this.lblCompanyName.BackColor = System.Drawing.SystemColors.Control;
		this.lblCompanyName.Cursor = System.Windows.Forms.Cursors.Default;
		this.lblCompanyName.ForeColor = System.Drawing.Color.Black;
		this.lblCompanyName.SetImageList(null);
		this.lblCompanyName.SetImageAlign(System.Drawing.ContentAlignment.MiddleRight);
		this.lblCompanyName.SetUseMnemonic(false);
		this.lblCompanyName.Name = "lblCompanyName";
		this.lblCompanyName.SetTextAlignment(System.Drawing.ContentAlignment.TopLeft);
		// 
		// lblTrial
		// 
		resources.ApplyResources(this.lblTrial, "lblTrial");
		this.lblTrial.BackColor = System.Drawing.SystemColors.Control;
		this.lblTrial.Cursor = System.Windows.Forms.Cursors.Default;
		this.lblTrial.ForeColor = System.Drawing.Color.Black;
		this.lblTrial.SetImageList(null);
		this.lblTrial.SetImageAlign(System.Drawing.ContentAlignment.MiddleRight);
		this.lblTrial.SetUseMnemonic(false);
		this.lblTrial.Name = "lblTrial";
		this.lblTrial.SetTextAlignment(System.Drawing.ContentAlignment.TopLeft);
		// 
		// lblTrialDays
		// 
		resources.ApplyResources(this.lblTrialDays, "lblTrialDays");
		this.lblTrialDays.BackColor = System.Drawing.SystemColors.Control;
		this.lblTrialDays.Cursor = System.Windows.Forms.Cursors.Default;
		this.lblTrialDays.ForeColor = System.Drawing.Color.Black;
		this.lblTrialDays.SetImageList(null);
		this.lblTrialDays.SetImageAlign(System.Drawing.ContentAlignment.MiddleRight);
		this.lblTrialDays.SetUseMnemonic(false);
		this.lblTrialDays.Name = "lblTrialDays";
		this.lblTrialDays.SetTextAlignment(System.Drawing.ContentAlignment.TopLeft);
		// 
		// LoginDialog
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackgroundImage = ImageResources.ResourceBitmap65();
		this.Controls.Add(this.lblTrialDays);
		this.Controls.Add(this.lblTrial);
		this.Controls.Add(this.lblSlogan);
		this.Controls.Add(this.lblCompanyName);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "LoginDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.ResumeLayout(false);

	}
	#endregion

	public static void SetKeepBehind()
	{
		SplashForm.wakeWindow = true;
	}

	public static void RequestClose()
	{
		SplashForm.closeWindow = true;
	}

	public static void ShowSplash()
	{
		Thread thread = new Thread(ThreadStart);
		thread.IsBackground = true;
		thread.Start();
		// Under Mono, text drawing (libgdiplus, pango) is not safe on two threads at once: the
		// caller makes its windows once the splash has made and shown its own.
		shown.WaitOne();
	}

	private void SplashForm_Shown(object sender, System.EventArgs e)
	{
		Activate();
		// Releases the thread that is waiting in ShowSplash.
		shown.Set();
	}

	static void ThreadStart()
	{
		instance = new SplashForm();
		Application.Run(instance);
	}

	private void Timer_Tick(object sender, System.EventArgs e)
	{
		if (SplashForm.closeWindow)
		{
			// Closing the form ends Application.Run in ThreadStart, which lets the splash thread
			// finish.
			Close();
			timer.Stop();
			timer.Dispose();
		}
		else
		{
			if (SplashForm.wakeWindow)
			{
				SplashForm.wakeWindow = true;
				SendToBack();
			}
		}
	}
}
