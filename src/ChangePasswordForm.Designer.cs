using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed partial class ChangePasswordForm
{
	#region Generated Code

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label lblConfirmPassword;
	private System.Windows.Forms.Label lblNewPassword;
	private System.Windows.Forms.TextBox txtConfirmPassword;
	private System.Windows.Forms.TextBox txtNewPassword;
	private System.Windows.Forms.Label lblOldPassword;
	private System.Windows.Forms.TextBox txtOldPassword;
	private System.Windows.Forms.Panel oldPasswordPanel;
	private System.Windows.Forms.Panel newPasswordPanel;

	private void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
		this.lblConfirmPassword = new System.Windows.Forms.Label();
		this.lblNewPassword = new System.Windows.Forms.Label();
		this.txtConfirmPassword = new System.Windows.Forms.TextBox();
		this.txtNewPassword = new System.Windows.Forms.TextBox();
		this.lblOldPassword = new System.Windows.Forms.Label();
		this.txtOldPassword = new System.Windows.Forms.TextBox();
		this.oldPasswordPanel = new System.Windows.Forms.Panel();
		this.newPasswordPanel = new System.Windows.Forms.Panel();
		this.oldPasswordPanel.SuspendLayout();
		this.newPasswordPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblConfirmPassword
		// 
		resources.ApplyResources(this.lblConfirmPassword, "lblConfirmPassword");
		this.lblConfirmPassword.BackColor = System.Drawing.Color.Transparent;
		this.lblConfirmPassword.Name = "lblConfirmPassword";
		// 
		// lblNewPassword
		// 
		resources.ApplyResources(this.lblNewPassword, "lblNewPassword");
		this.lblNewPassword.BackColor = System.Drawing.Color.Transparent;
		this.lblNewPassword.Name = "lblNewPassword";
		// 
		// txtConfirmPassword
		// 
		resources.ApplyResources(this.txtConfirmPassword, "txtConfirmPassword");
		this.txtConfirmPassword.Name = "txtConfirmPassword";
		// 
		// txtNewPassword
		// 
		resources.ApplyResources(this.txtNewPassword, "txtNewPassword");
		this.txtNewPassword.Name = "txtNewPassword";
		// 
		// lblOldPassword
		// 
		resources.ApplyResources(this.lblOldPassword, "lblOldPassword");
		this.lblOldPassword.BackColor = System.Drawing.Color.Transparent;
		this.lblOldPassword.Name = "lblOldPassword";
		// 
		// txtOldPassword
		// 
		resources.ApplyResources(this.txtOldPassword, "txtOldPassword");
		this.txtOldPassword.Name = "txtOldPassword";
		// 
		// oldPasswordPanel
		// 
		this.oldPasswordPanel.BackColor = System.Drawing.Color.Transparent;
		this.oldPasswordPanel.Controls.Add(this.lblOldPassword);
		this.oldPasswordPanel.Controls.Add(this.txtOldPassword);
		resources.ApplyResources(this.oldPasswordPanel, "oldPasswordPanel");
		this.oldPasswordPanel.Name = "oldPasswordPanel";
		// 
		// newPasswordPanel
		// 
		this.newPasswordPanel.BackColor = System.Drawing.Color.Transparent;
		this.newPasswordPanel.Controls.Add(this.lblNewPassword);
		this.newPasswordPanel.Controls.Add(this.txtNewPassword);
		this.newPasswordPanel.Controls.Add(this.txtConfirmPassword);
		this.newPasswordPanel.Controls.Add(this.lblConfirmPassword);
		resources.ApplyResources(this.newPasswordPanel, "newPasswordPanel");
		this.newPasswordPanel.Name = "newPasswordPanel";
		// 
		// ChangePasswordForm
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.newPasswordPanel);
		this.Controls.Add(this.oldPasswordPanel);
		this.Name = "ChangePasswordForm";
		this.oldPasswordPanel.ResumeLayout(false);
		this.oldPasswordPanel.PerformLayout();
		this.newPasswordPanel.ResumeLayout(false);
		this.newPasswordPanel.PerformLayout();
		this.ResumeLayout(false);

	}
	
	#endregion
}
