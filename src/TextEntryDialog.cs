/*
 * Hosts a single text box in a validated dialog and keeps the OK button enabled only while the box
 * holds text, so GetText returns a non-empty string whenever OK can be pressed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// A dialog that asks the user for a single line of text.
/// </summary>
internal sealed class TextEntryDialog : ValidatedUserControl
{
	private IContainer components;
	private TextBox textBox;

	public TextEntryDialog()
	{
		InitializeComponent();
		HiddenLayout.Place(this);
		textBox.TextChanged += new EventHandler(textBox_TextChanged);
		GetHelpButton().Visible = false;
		// OK starts disabled until the first text change enables it.
		GetOkButton().Enabled = false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(TextEntryDialog));
		textBox = new TextBox();
		SuspendLayout();
		resources.ApplyResources(textBox, ResourceStrings.GetString(2000321106));
		textBox.Name = ResourceStrings.GetString(2000321106);
		resources.ApplyResources(this, ResourceStrings.GetString(2000292391));
		AutoScaleMode = AutoScaleMode.Font;
		Controls.Add(textBox);
		Name = ResourceStrings.GetString(2000399690);
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Gets the entered text.
	/// </summary>
	public string GetText()
	{
		return textBox.Text;
	}

	private void textBox_TextChanged(object sender, EventArgs e)
	{
		GetOkButton().Enabled = !string.IsNullOrEmpty(textBox.Text);
	}
}
