/*
 * Edits a set of eight bar and tab colors, using bordered labels as clickable swatches whose
 * BackColor holds each color. ApplyColorSet loads a palette into the swatches, GetColorSet reads
 * them back, and a click lets the user pick a new color through the shared ColorDialog. Each
 * change that alters a color raises the color-changed callback with the full current palette.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;

internal sealed class ColorPickerPanel : UserControl
{
	private IContainer components;
	private Label barBackgroundLabel;
	private ColorDialog colorDialog;
	private Label barHighlight2Label;
	private Label barHighlight1Label;
	private Label tabHighlightLabel;
	private Label tabTitleLabel;
	private Label mainBackgroundLabel;
	private Label darkBackgroundLabel;
	private Label cbpmBarText;
	private Label cpmbBackground;
	private Label cpmbDarkBackground;
	private Label cbpmMainBackground;
	private Label cbpmTabTitle;
	private Label cbpmTabHighlight;
	private Label cbpmBarHighlight1;
	private Label cbpmBarHighlight2;
	private Label cbpmBarBackground;
	private GroupBox groupBoxMain2;
	/// <summary>
	/// Holds the combined delegate of every registered color-changed listener; null when none are
	/// registered.
	/// </summary>
	private ColorChangedHandler cbpmChanged;

	public ColorPickerPanel()
	{
		InitializeComponent();
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null )
			components.Dispose();
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	private void InitializeComponent()
	{
		this.barBackgroundLabel = new Label();
		this.colorDialog = new ColorDialog();
		this.barHighlight2Label = new Label();
		this.barHighlight1Label = new Label();
		this.tabHighlightLabel = new Label();
		this.tabTitleLabel = new Label();
		this.mainBackgroundLabel = new Label();
		this.darkBackgroundLabel = new Label();
		this.cbpmBarText = new Label();
		this.cpmbBackground = new Label();
		this.cpmbDarkBackground = new Label();
		this.cbpmMainBackground = new Label();
		this.cbpmTabTitle = new Label();
		this.cbpmTabHighlight = new Label();
		this.cbpmBarHighlight1 = new Label();
		this.cbpmBarHighlight2 = new Label();
		this.cbpmBarBackground = new Label();
		this.groupBoxMain2 = new GroupBox();
		this.groupBoxMain2.SuspendLayout();
		this.SuspendLayout();
		// 
		// barBackgroundLabel
		// 
		this.barBackgroundLabel.Anchor = AnchorStyles.Left;
		this.barBackgroundLabel.AutoSize = true;
		this.barBackgroundLabel.Location = new Point( 6, 46 );
		this.barBackgroundLabel.Name = "barBackgroundLabel";
		this.barBackgroundLabel.Size = new Size( 30, 13 );
		this.barBackgroundLabel.TabIndex = 0;
		this.barBackgroundLabel.Text = "Bar background:";
		// 
		// barHighlight2Label
		// 
		this.barHighlight2Label.Anchor = AnchorStyles.Left;
		this.barHighlight2Label.AutoSize = true;
		this.barHighlight2Label.Location = new Point( 6, 20 );
		this.barHighlight2Label.Name = "barHighlight2Label";
		this.barHighlight2Label.Size = new Size( 26, 13 );
		this.barHighlight2Label.TabIndex = 1;
		this.barHighlight2Label.Text = "Bar highlight 2:";
		// 
		// barHighlight1Label
		// 
		this.barHighlight1Label.Anchor = AnchorStyles.Left;
		this.barHighlight1Label.AutoSize = true;
		this.barHighlight1Label.Location = new Point( 6, 72 );
		this.barHighlight1Label.Name = "barHighlight1Label";
		this.barHighlight1Label.Size = new Size( 87, 13 );
		this.barHighlight1Label.TabIndex = 2;
		this.barHighlight1Label.Text = "Bar highlight 1:";
		// 
		// tabHighlightLabel
		// 
		this.tabHighlightLabel.Anchor = AnchorStyles.Left;
		this.tabHighlightLabel.AutoSize = true;
		this.tabHighlightLabel.Location = new Point( 6, 97 );
		this.tabHighlightLabel.Name = "tabHighlightLabel";
		this.tabHighlightLabel.Size = new Size( 116, 13 );
		this.tabHighlightLabel.TabIndex = 3;
		this.tabHighlightLabel.Text = "Tab highlight:";
		// 
		// tabTitleLabel
		// 
		this.tabTitleLabel.Anchor = AnchorStyles.Right;
		this.tabTitleLabel.AutoSize = true;
		this.tabTitleLabel.Location = new Point( 172, 19 );
		this.tabTitleLabel.Name = "tabTitleLabel";
		this.tabTitleLabel.Size = new Size( 113, 13 );
		this.tabTitleLabel.TabIndex = 4;
		this.tabTitleLabel.Text = "Tab title:";
		// 
		// mainBackgroundLabel
		// 
		this.mainBackgroundLabel.Anchor = AnchorStyles.Right;
		this.mainBackgroundLabel.AutoSize = true;
		this.mainBackgroundLabel.Location = new Point( 172, 46 );
		this.mainBackgroundLabel.Name = "mainBackgroundLabel";
		this.mainBackgroundLabel.Size = new Size( 90, 13 );
		this.mainBackgroundLabel.TabIndex = 5;
		this.mainBackgroundLabel.Text = "Main background:";
		// 
		// darkBackgroundLabel
		// 
		this.darkBackgroundLabel.Anchor = AnchorStyles.Right;
		this.darkBackgroundLabel.AutoSize = true;
		this.darkBackgroundLabel.Location = new Point( 172, 71 );
		this.darkBackgroundLabel.Name = "darkBackgroundLabel";
		this.darkBackgroundLabel.Size = new Size( 107, 13 );
		this.darkBackgroundLabel.TabIndex = 6;
		this.darkBackgroundLabel.Text = "Dark background:";
		// 
		// cbpmBarText
		// 
		this.cbpmBarText.Anchor = AnchorStyles.Right;
		this.cbpmBarText.AutoSize = true;
		this.cbpmBarText.Location = new Point( 172, 97 );
		this.cbpmBarText.Name = "cpmbDayBackgroundLabel";
		this.cbpmBarText.Size = new Size( 126, 13 );
		this.cbpmBarText.TabIndex = 7;
		this.cbpmBarText.Text = "Left display background";
		// 
		// cpmbBackground
		// 
		this.cpmbBackground.Anchor = AnchorStyles.Right;
		this.cpmbBackground.BorderStyle = BorderStyle.FixedSingle;
		this.cpmbBackground.Location = new Point( 316, 97 );
		this.cpmbBackground.Name = "cpmbDayBackground";
		this.cpmbBackground.Size = new Size( 20, 15 );
		this.cpmbBackground.TabIndex = 7;
		this.cpmbBackground.Text = "...";
		this.cpmbBackground.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cpmbDarkBackground
		// 
		this.cpmbDarkBackground.Anchor = AnchorStyles.Right;
		this.cpmbDarkBackground.BorderStyle = BorderStyle.FixedSingle;
		this.cpmbDarkBackground.Location = new Point( 316, 72 );
		this.cpmbDarkBackground.Name = "cpmbDarkBackground";
		this.cpmbDarkBackground.Size = new Size( 20, 15 );
		this.cpmbDarkBackground.TabIndex = 6;
		this.cpmbDarkBackground.Text = "...";
		this.cpmbDarkBackground.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmMainBackground
		// 
		this.cbpmMainBackground.Anchor = AnchorStyles.Right;
		this.cbpmMainBackground.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmMainBackground.Location = new Point( 316, 46 );
		this.cbpmMainBackground.Name = "cbpmDarkBackground";
		this.cbpmMainBackground.Size = new Size( 20, 15 );
		this.cbpmMainBackground.TabIndex = 5;
		this.cbpmMainBackground.Text = "...";
		this.cbpmMainBackground.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmTabTitle
		// 
		this.cbpmTabTitle.Anchor = AnchorStyles.Right;
		this.cbpmTabTitle.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmTabTitle.Location = new Point( 316, 20 );
		this.cbpmTabTitle.Name = "cbpmDayTitle";
		this.cbpmTabTitle.Size = new Size( 20, 15 );
		this.cbpmTabTitle.TabIndex = 4;
		this.cbpmTabTitle.Text = "...";
		this.cbpmTabTitle.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmTabHighlight
		// 
		this.cbpmTabHighlight.Anchor = AnchorStyles.Left;
		this.cbpmTabHighlight.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmTabHighlight.Location = new Point( 132, 97 );
		this.cbpmTabHighlight.Name = "cbpmDateBackground";
		this.cbpmTabHighlight.Size = new Size( 20, 15 );
		this.cbpmTabHighlight.TabIndex = 3;
		this.cbpmTabHighlight.Text = "...";
		this.cbpmTabHighlight.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmBarHighlight1
		// 
		this.cbpmBarHighlight1.Anchor = AnchorStyles.Left;
		this.cbpmBarHighlight1.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmBarHighlight1.Location = new Point( 132, 71 );
		this.cbpmBarHighlight1.Name = "cpmbDateTitle";
		this.cbpmBarHighlight1.Size = new Size( 20, 15 );
		this.cbpmBarHighlight1.TabIndex = 2;
		this.cbpmBarHighlight1.Text = "...";
		this.cbpmBarHighlight1.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmBarHighlight2
		// 
		this.cbpmBarHighlight2.Anchor = AnchorStyles.Left;
		this.cbpmBarHighlight2.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmBarHighlight2.Location = new Point( 132, 19 );
		this.cbpmBarHighlight2.Name = "cpmbMonthBackground";
		this.cbpmBarHighlight2.Size = new Size( 20, 15 );
		this.cbpmBarHighlight2.TabIndex = 0;
		this.cbpmBarHighlight2.Text = "...";
		this.cbpmBarHighlight2.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// cbpmBarBackground
		// 
		this.cbpmBarBackground.Anchor = AnchorStyles.Left;
		this.cbpmBarBackground.BorderStyle = BorderStyle.FixedSingle;
		this.cbpmBarBackground.Location = new Point( 132, 45 );
		this.cbpmBarBackground.Name = "cpmbMonthTitle";
		this.cbpmBarBackground.Size = new Size( 20, 15 );
		this.cbpmBarBackground.TabIndex = 1;
		this.cbpmBarBackground.Text = "...";
		this.cbpmBarBackground.Click += new EventHandler( this.ColorBar_ControlClick );
		// 
		// groupBoxMain2
		// 
		this.groupBoxMain2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.groupBoxMain2.Controls.Add( this.cpmbBackground );
		this.groupBoxMain2.Controls.Add( this.barBackgroundLabel );
		this.groupBoxMain2.Controls.Add( this.cpmbDarkBackground );
		this.groupBoxMain2.Controls.Add( this.barHighlight2Label );
		this.groupBoxMain2.Controls.Add( this.cbpmMainBackground );
		this.groupBoxMain2.Controls.Add( this.barHighlight1Label );
		this.groupBoxMain2.Controls.Add( this.cbpmTabTitle );
		this.groupBoxMain2.Controls.Add( this.tabHighlightLabel );
		this.groupBoxMain2.Controls.Add( this.cbpmTabHighlight );
		this.groupBoxMain2.Controls.Add( this.tabTitleLabel );
		this.groupBoxMain2.Controls.Add( this.cbpmBarHighlight1 );
		this.groupBoxMain2.Controls.Add( this.mainBackgroundLabel );
		this.groupBoxMain2.Controls.Add( this.cbpmBarHighlight2 );
		this.groupBoxMain2.Controls.Add( this.darkBackgroundLabel );
		this.groupBoxMain2.Controls.Add( this.cbpmBarBackground );
		this.groupBoxMain2.Controls.Add( this.cbpmBarText );
		this.groupBoxMain2.Location = new Point( 3, 0 );
		this.groupBoxMain2.Name = "groupBoxMain2";
		this.groupBoxMain2.Size = new Size( 355, 123 );
		this.groupBoxMain2.TabIndex = 0;
		this.groupBoxMain2.TabStop = false;
		this.groupBoxMain2.Text = "Bar colors";
		// 
		// BarColor
		// 
		this.AutoScaleDimensions = new SizeF( 6F, 13F );
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add( this.groupBoxMain2 );
		this.MinimumSize = new Size( 370, 0 );
		this.Name = "BarColor";
		this.Size = new Size( 370, 130 );
		this.groupBoxMain2.ResumeLayout( false );
		this.groupBoxMain2.PerformLayout();
		this.ResumeLayout( false );
	}
	#endregion

	/// <summary>
	/// Adds a color changed event handler.
	/// </summary>
	public void AddColorChangedListener( ColorChangedHandler value )
	{
		// A lock-free add: the combined delegate is built from a snapshot and stored only if the
		// field still holds that snapshot. Otherwise the loop retries with the value
		// CompareExchange returned, so concurrent adds are not lost.
		ColorChangedHandler current = cbpmChanged;
		ColorChangedHandler oldHandler;
		do
		{
			oldHandler = current;
			ColorChangedHandler newHandler = (ColorChangedHandler)Delegate.Combine( oldHandler, value );
			current = Interlocked.CompareExchange<ColorChangedHandler>( ref cbpmChanged, newHandler, oldHandler );
		}
		while( current != oldHandler );
	}

	/// <summary>
	/// Removes a color changed event handler.
	/// </summary>
	public void RemoveColorChangedListener( ColorChangedHandler value )
	{
		ColorChangedHandler current = cbpmChanged;
		ColorChangedHandler oldHandler;
		do
		{
			oldHandler = current;
			// Same compare-and-swap loop as the add. Delegate.Remove leaves the delegate unchanged
			// when the handler was never added.
			ColorChangedHandler newHandler = (ColorChangedHandler)Delegate.Remove( oldHandler, value );
			current = Interlocked.CompareExchange<ColorChangedHandler>( ref cbpmChanged, newHandler, oldHandler );
		}
		while( current != oldHandler );
	}

	/// <summary>
	/// Listeners are notified even when the palette matches the colors already shown.
	/// </summary>
	public void ApplyColorSet( ColorPalette palette )
	{
		this.cpmbDarkBackground.BackColor = palette.GetDarkBackground();
		this.cbpmBarBackground.BackColor = palette.GetBarBackground();
		this.cbpmBarHighlight2.BackColor = palette.GetBarHighlight2();
		this.cbpmBarHighlight1.BackColor = palette.GetBarHighlight1();
		this.cbpmTabTitle.BackColor = palette.GetTabTitle();
		this.cbpmMainBackground.BackColor = palette.GetMainBackground();
		this.cpmbBackground.BackColor = palette.GetBackgroundMain();
		this.cbpmTabHighlight.BackColor = palette.GetTabHighlight();
		RaiseColorChanged( palette );
	}

	public ColorPalette GetColorSet()
	{
		// The label holding "Left display background" is text only; just the eight bordered
		// swatches feed the palette.
		ColorPalette palette = new ColorPalette();
		palette.SetDarkBackground( this.cpmbDarkBackground.BackColor );
		palette.SetBarBackground( this.cbpmBarBackground.BackColor );
		palette.SetBarHighlight2( this.cbpmBarHighlight2.BackColor );
		palette.SetBarHighlight1( this.cbpmBarHighlight1.BackColor );
		palette.SetTabTitle( this.cbpmTabTitle.BackColor );
		palette.SetMainBackground( this.cbpmMainBackground.BackColor );
		palette.SetBackgroundMain( this.cpmbBackground.BackColor );
		palette.SetTabHighlight( this.cbpmTabHighlight.BackColor );
		return palette;
	}

	/// <summary>
	/// Shared click handler for all eight swatches; the clicked label is found through sender.
	/// </summary>
	private void ColorBar_ControlClick( object sender, EventArgs e )
	{
		Label c = sender as Label;
		if( c == null )
			return;
		if( colorDialog.ShowDialog() == DialogResult.OK )
		{
			// Picking the same color again, or cancelling, raises no event.
			if( colorDialog.Color != c.BackColor )
			{
				c.BackColor = colorDialog.Color;
				RaiseColorChanged( GetColorSet() );
			}
		}
	}

	/// <summary>
	/// Passes the palette straight to every listener; nothing happens when the field is null.
	/// </summary>
	protected void RaiseColorChanged( ColorPalette palette )
	{
		if( cbpmChanged != null )
			cbpmChanged( palette );
	}

} //Class End
