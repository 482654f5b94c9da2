/*
 * A password dialog control that works in three modes: Verify shows only the old-password field,
 * New shows only the new and confirm fields, and Change shows all three with relabelled captions.
 * Per-field rules live in ValidateControlCore. When the window closes with OK, IsValidInputs first
 * runs the form-level validation. Then, unless in New mode, it encrypts the typed old password and
 * compares it with the stored encrypted value. Callers read the result through GetNewPassword,
 * which returns the encrypted new text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed partial class ChangePasswordForm : ValidatedUserControl
{
	#region Fields

	private PasswordMode _mode;
	private string _encryptedPassword;

	#endregion

	#region Constructor

	public ChangePasswordForm(PasswordMode mode, string encryptedPassword)
	{
		InitializeComponent();

		// All three boxes accept at most 10 characters, and ValidateControlCore requires at least
		// 6, so an accepted new password has 6 to 10 characters.
		txtConfirmPassword.MaxLength = txtOldPassword.MaxLength = txtNewPassword.MaxLength = 10;

		this._mode = mode;
		this._encryptedPassword = encryptedPassword;

		if(mode == PasswordMode.Verify)
		{
			this.newPasswordPanel.Visible = false;
		}
		else if(mode == PasswordMode.New)
		{
			this.oldPasswordPanel.Visible = false;
			// With the old-password panel hidden, the new-password panel moves to the top so no
			// empty gap is left above it.
			this.newPasswordPanel.Location = new Point(0, 10);
		}
		else if(mode == PasswordMode.Change)
		{
			this.lblOldPassword.Text = FormatMessage(SOLMERENRoster.Properties.Resources.EmployeeLeaveModifierFormSupervisorCaption, new string[0]);
			this.lblNewPassword.Text = FormatMessage(SOLMERENRoster.Properties.Resources.EmployeeLeaveModifierFormSupervisorIdentity, new string[0]);
		}

		SetFocusOnField();

		GetHelpButton().Visible = false;

		// Registers the three boxes in the base class's validated-control list;
		// ValidateControlCore's checks compare the sender against these same boxes.
		GetValidatedControls().AddRange(new Control[] { txtNewPassword, txtConfirmPassword, txtOldPassword });
	}

	#endregion

	#region Form - Events

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	protected override void OnWindowClosing(FormClosingEventArgs e)
	{
		base.OnWindowClosing(e);

		// Only an OK close is validated, and setting e.Cancel keeps the window open; any other
		// close skips every check.
		if (GetDialogResult() == DialogResult.OK)
		{
			if (!IsValidInputs())
			{
				e.Cancel = true;
			}
		}
	}

	#endregion

	#region ChangePasswordForm - Miscellaneous

	/// <summary>
	/// Check whether the entered passwords are valid.
	/// </summary>
	/// <returns></returns>
	private bool IsValidInputs()
	{
		bool isValid = IsFormValid();

		if (isValid)
		{
			// The typed old password is encrypted with the same EncryptDefault as GetNewPassword,
			// so it can be compared with _encryptedPassword as text.
			if (_mode != PasswordMode.New && SecretStore.EncryptDefault(txtOldPassword.Text) != _encryptedPassword)
			{
				GetWindow().ShowErrorMessage(SOLMERENRoster.Properties.Resources.IdentityErrorMessage);

				isValid = false;
				// This early return skips the clearing below, so after a wrong old password the
				// three fields keep their text.
				return isValid;
			}
		}

		if (!isValid)
		{
			// Any other failure empties all three fields and moves focus back to the first visible
			// field.
			txtNewPassword.Text = txtConfirmPassword.Text = txtOldPassword.Text = string.Empty;

			SetFocusOnField();
		}

		return isValid;
	}

	protected override bool ValidateControlCore(Control sender, out string errorReason)
	{
		string reasonBag = string.Empty;
		string[] fieldsWhichNeedSpecialValidation = null;

		errorReason = string.Empty;

		// In Verify mode no rule applies and the method returns true. Otherwise the checks run in
		// order and only the first match reports, so an empty new password gives only the
		// empty-field message.
		if (this._mode != PasswordMode.Verify)
		{
			if (sender == txtNewPassword && txtNewPassword.Text == string.Empty)
			{
				reasonBag = SOLMERENRoster.Properties.Resources.EmployeeLeaveModifierFormNewPasswordEmptyErrorMessage;
			}
			else if (sender == txtNewPassword && (txtNewPassword.Text.Contains(ResourceStrings.Get(2000292852)) || txtNewPassword.Text.Contains(ResourceStrings.Get(2000393097))))
			{
				// Rejects a new password that contains either of two resource-defined substrings.
				reasonBag = ResourceStrings.Get(2000393137);
			}
			else if (sender == txtConfirmPassword && txtNewPassword.Text != txtConfirmPassword.Text)
			{
				reasonBag = SOLMERENRoster.Properties.Resources.EmployeeLeaveModifierFormOldPasswordMatchErrorMessage;
				// The two label captions are passed as format arguments, so the message names the
				// fields as they are shown.
				fieldsWhichNeedSpecialValidation = new[] { lblNewPassword.Text, lblConfirmPassword.Text };
			}
			else if (sender == txtNewPassword && txtNewPassword.Text.Length < 6)
			{
				reasonBag = SOLMERENRoster.Properties.Resources.MinimumLengthRequirementErrorMessage;
				// For example, "abc" has length 3, which is less than 6, so the minimum-length
				// message is formatted with "6".
				fieldsWhichNeedSpecialValidation = new[] { 6.ToString() };
			}
			else if (sender == txtNewPassword && GetNewPassword() == _encryptedPassword)
			{
				// Because both values are encrypted, equality means the new password is the same
				// as the stored one.
				reasonBag = SOLMERENRoster.Properties.Resources.EmployeeLeaveModifierFormPasswordIdenticalErrorMessage;
			}
		}
		
		if(reasonBag != string.Empty)
		{
			// The arguments are null unless a branch set them, and the resource text is formatted
			// into errorReason.
			errorReason = LocalizedText.GetText(reasonBag, fieldsWhichNeedSpecialValidation);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Set initial focus on the active text field.
	/// </summary>
	private void SetFocusOnField()
	{
		// New mode has no old-password field, so focus goes to the new-password box; Verify and
		// Change start at the old password.
		if (_mode == PasswordMode.New)
		{
			txtNewPassword.Select();
			txtNewPassword.Focus();
		}
		else
		{
			txtOldPassword.Select();
			txtOldPassword.Focus();
		}
	}

	/// <summary>
	/// Encrypt the new password entered.
	/// </summary>
	/// <returns></returns>
	public string GetNewPassword()
	{
		return SecretStore.EncryptDefault(txtNewPassword.Text);
	}

	#endregion
}
